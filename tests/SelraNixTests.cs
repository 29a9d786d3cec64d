using SelraNix;
using Xunit;

namespace Korya.Tests
{
    [Collection("Installed")]
    public class SelraNixTests
    {
        readonly TranslationEngineLocator.TranslationEngineLocator locator = new TranslationEngineLocator.TranslationEngineLocator();

        [Fact]
        public void LocatorListsRegisteredPairsSourcesAndTargets()
        {
            Assert.Equal(new[] { "English to ChineseS", "English to French", "English to Japanese", "Japanese to English" }, (string[])locator.AllLanguagePairs(false));
            Assert.Equal(new[] { "English", "Japanese" }, (string[])locator.AllSourceLanguages(false));
            Assert.Equal(new[] { "English", "Japanese", "ChineseS", "French" }, (string[])locator.AllTargetLanguages(false));
        }

        [Fact]
        public void LocatorFindsTheEngineOfAPair()
        {
            var names = (object[])locator.GetAllVersionIndependentFullNamesForLanguagePair("Japanese to English", false);
            Assert.Equal("korya2026 j to e translation engine", Assert.Single(names) as string, ignoreCase: true);
            Assert.Empty((object[])locator.GetAllVersionIndependentFullNamesForLanguagePair("French to English", false));
        }

        [Theory]
        [InlineData("English", "Japanese", "en", "ja", "K28EJTranslationEngine.TranslationEngine")]
        [InlineData("ChineseS", "Tagalog", "zh", "tl", "K28CsTlTranslationEngine.TranslationEngine")]
        [InlineData("English", "Hindi", "en", "hi", "K28EHTranslationEngine.TranslationEngine")]
        [InlineData("Klingon", "English", "", "en", "K28ETranslationEngine.TranslationEngine")]
        public void EngineCoreInfoGivesCodesAndProgID(string src, string trg, string from, string to, string progId)
        {
            var info = new EngineCoreInfo(src, trg);
            Assert.Equal(from, info.FromCode);
            Assert.Equal(to, info.ToCode);
            Assert.Equal(progId, info.getEngineProgID());
        }

        [Fact]
        public void UIStringsLabelsLanguagesAndPairs()
        {
            Assert.Equal("Chinese (Simplified)(&C)", UIStrings.GetLanguageStringMenu("ChineseS", 0, true));
            Assert.Equal(string.Empty, UIStrings.Get_UI_TranslationPair("English-Japanese"));
            // Every front end creates XlateHelper first; it sets the UI language from the locale.
            new SolviDex.XlateHelper();
            Assert.Equal(UILanguageHelper.GetUILanguageFromUserDefaultLCID() == UILanguage.English ? "From English to Japanese" : "EnglishからJapaneseへ",
                UIStrings.Get_UI_TranslationPair("English to Japanese"));
        }
    }
}
