using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using SelraNix;
using SelraNix.Interfaces;
using SelraNix.Utils;
using TranslationEngineLocator;
using Xunit;

namespace Korya.Tests
{
    /// <summary>
    /// xUnit runs tests of one collection one at a time, which matters because these tests share
    /// registry keys.
    /// </summary>
    [Collection("Installed")]
    public class SelraNixTests
    {
        readonly TranslationEngineLocator.TranslationEngineLocator locator = new TranslationEngineLocator.TranslationEngineLocator();

        [Fact]
        public void LocatorListsRegisteredPairsSourcesAndTargets()
        {
            // Assert.Equal compares arrays in order. The target order, which is not alphabetical,
            // is pinned as well.
            Assert.Equal(new[] { "English to ChineseS", "English to French", "English to Japanese", "Japanese to English" }, (string[])locator.AllLanguagePairs(false));
            Assert.Equal(new[] { "English", "Japanese" }, (string[])locator.AllSourceLanguages(false));
            Assert.Equal(new[] { "English", "Japanese", "ChineseS", "French" }, (string[])locator.AllTargetLanguages(false));
        }

        [Fact]
        public void LocatorFindsTheEngineOfAPair()
        {
            // The name comparison ignores case. An unregistered pair yields an empty array.
            var names = (object[])locator.GetAllVersionIndependentFullNamesForLanguagePair("Japanese to English", false);
            Assert.Equal("korya2026 j to e translation engine", Assert.Single(names) as string, ignoreCase: true);
            Assert.Empty((object[])locator.GetAllVersionIndependentFullNamesForLanguagePair("French to English", false));
        }

        [Fact]
        public void LanguagesComparerFindsEqualNamesEqual()
        {
            Assert.Equal(0, TranslationEngineLangsComparer.Instance.Compare("English", "English"));
            Assert.Equal(0, TranslationEngineLangsComparer.Instance.Compare("Japanese", "Japanese"));
        }

        [Fact]
        public void LocatorTakesTheHighestMajorVersionAsLatest()
        {
            // This call fills engineList before its contents are replaced through reflection.
            locator.AllTranslationEngines(false);
            var engines = (List<object>)typeof(TranslationEngineLocator.TranslationEngineLocator).GetField("engineList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(locator);
            engines.Clear();
            // The expected winner is 18.0 over 9.0. As strings "9.0" would sort higher, so major
            // versions must compare as numbers.
            foreach (string name in new[] { "Korya2026 E to J Translation Engine 18.0", "Korya2026 E to J Translation Engine 9.0" })
                engines.Add(new TranslationEngineSpecification(new TranslationEngineSpecInfo { fTopLevelName = name, fTranslationEngineProgID = "K28EJTranslationEngine.TranslationEngine" }));
            Assert.Equal("18.0", ((ITranslationEngineSpecification)locator.GetLatestForVersionIndependentFullName("Korya2026 E to J Translation Engine")).MajorVersionName);
        }

        [Fact]
        public void DataFoldersOfAnotherProductUseItsOwnUserRoot()
        {
            const string productKey = @"Software\DalleTia_Corp\KoryaV26";
            string userRoot = Path.Combine(Path.GetTempPath(), "KoryaV26-user");
            // The user key points at a temp folder and the machine key at a bare name. The path
            // must start with the user value.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(productKey + @"\ProductInfo"))
                key.SetValue("UserPathRoot", userRoot);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(productKey + @"\ProductInfo"))
                key.SetValue("UserPathRoot", "KoryaV26");
            try
            {
                Assert.True(DalleTiaDataUtils.CreateDataFolders(System.Environment.SpecialFolder.LocalApplicationData, "Dict", out string path, CNorvevelProductInformation.FolderType.eKorya26));
                Assert.StartsWith(userRoot, path);
            }
            finally
            {
                // Cleanup runs even when the assertions fail, so no key or folder is left behind
                // for the next run. The wildcard also matches userRoot itself.
                Registry.CurrentUser.DeleteSubKeyTree(productKey, false);
                Registry.LocalMachine.DeleteSubKeyTree(productKey, false);
                foreach (string dir in Directory.GetDirectories(Path.GetTempPath(), "KoryaV26-user*"))
                    Directory.Delete(dir, true);
            }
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
            // Only the "X to Y" form of a pair gets a label. The hyphenated form gives an empty
            // string.
            Assert.Equal(string.Empty, UIStrings.Get_UI_TranslationPair("English-Japanese"));
            // Every front end creates XlateHelper first; it sets the UI language from the locale.
            new SolviDex.XlateHelper();
            // The expected label depends on the locale of the machine running the test.
            Assert.Equal(UILanguageHelper.GetUILanguageFromUserDefaultLCID() == UILanguage.English ? "From English to Japanese" : "EnglishからJapaneseへ",
                UIStrings.Get_UI_TranslationPair("English to Japanese"));
        }
    }
}
