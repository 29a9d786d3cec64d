using System;
using System.IO;
using System.Linq;
using AddinCommonLibrary;
using Microsoft.Win32;
using SelraNix;
using SolviDex;
using Xunit;

namespace Korya.Tests
{
    /// <summary>
    /// XlateHelper (002) as CommonLibrary (006) uses it, over the shipped registry data.
    /// </summary>
    [Collection("Installed")]
    public class XlateHelperTests : IClassFixture<TranslationServerFixture>
    {
        private readonly XlateHelper helper = new XlateHelper();

        [Fact]
        public void ListsPairsSourcesTargetsAndTheirNames()
        {
            Assert.Equal(new[] { "English to ChineseS", "English to French", "English to Japanese", "Japanese to English" }, helper.GetAllLanguagePairs(true));
            Assert.Equal(new[] { "English", "Japanese" }, (Array)helper.GetAllSourceLanguages(ALLOWCROSSENGINE.ALLOW_CROSS_TRUE));
            Assert.Equal(new[] { "English", "Japanese", "ChineseS", "French" }, (Array)helper.GetAllTargetLanguages(ALLOWCROSSENGINE.ALLOW_CROSS_TRUE));
            Assert.Equal("Chinese (Simplified)", helper.GetUILanguageName("ChineseS", UILANGUAGETYPE.UILANGUAGE_LANGUAGE_ONLY, UILANGUAGESHORTCUT.UILANGUAGE_SHORTCUT_FALSE));
            Assert.True(helper.IsEngineAvailable("Japanese to English"));
            Assert.False(helper.IsEngineAvailable("French to English"));
        }

        [Fact]
        public void SyncTranslateUsesTheEngineOfThePair()
        {
            // With no pair chosen yet on this fresh helper, translating must throw.
            Assert.ThrowsAny<Exception>(() => helper.SyncTranslate("hello"));
            helper.SetEnginePairAndPrefs("English to Japanese", "");
            Assert.Equal("こんにちは世界。", helper.SyncTranslate("hello world."));
            helper.SetEnginePairAndPrefs("Japanese to English", "");
            Assert.Equal("hello world.", helper.SyncTranslate("こんにちは世界。"));
            // "French to English" is not an available engine, as the first test shows, so choosing
            // it throws.
            Assert.ThrowsAny<Exception>(() => helper.SetEnginePairAndPrefs("French to English", ""));
        }

        [Fact]
        public void CommonLibraryTranslatesFrenchPairsLineByLine()
        {
            var common = new CommonLibrary();
            Assert.True(common.InitializeEngines(false));
            // The index is taken from XlateHelper's pair list, so the test relies on CommonLibrary
            // numbering pairs in that same order; "English to French" is 1 of the four.
            common.SetEnginePairIndex(helper.GetAllLanguagePairs(true).IndexOf("English to French"));
            // Each CRLF-separated line is translated on its own and joined back with CRLF.
            Assert.Equal("bonjour monde.\r\nbon temps.", common.SyncTranslate("hello world.\r\ngood weather."));
        }

        [Fact]
        public void ListsTheStylesOfAPair()
        {
            // A style "01" and its display name under "Name" are written into the current user's
            // key for this engine, and removed in finally so later tests see only the shipped
            // data.
            const string engineKey = @"Software\DalleTia_Corp\KoryaV28\CommonPreferences\Translation Engine\Korya2026 E to J Translation Engine 18.0";
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(engineKey))
            {
                key.SetValue("01", new byte[] { 1 });
                using (RegistryKey names = key.CreateSubKey("Name"))
                    names.SetValue("01", "Technical");
            }
            try
            {
                var regNames = (string[])helper.GetPrefsNames("English to Japanese");
                // The style list starts with an empty entry before the added "01".
                Assert.Equal(new[] { "", "01" }, regNames);
                // GetUIPrefsNames2 maps the registry names to display names, so the last one is
                // "Technical".
                Assert.Equal("Technical", ((string[])helper.GetUIPrefsNames2("English to Japanese", regNames)).Last());
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(engineKey, false);
            }
        }

        [Fact]
        public void LaunchesAnAppletByItsProgID()
        {
            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                helper.LaunchKoryaAppletEx("K28TranslationAssistant.Application", 2, "hello", "English to Japanese", "");
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Equal("K28TranslationAssistant.Application.CommandEx(2, \"hello\", \"English to Japanese\", \"\")", output.ToString().Trim());
            // A ProgID with no registered class can't be created, so the launch throws.
            Assert.ThrowsAny<Exception>(() => helper.LaunchKoryaApplet("K28NoSuchApplet.Application", 1, "", ""));
        }

        [Fact]
        public void VBAHelperKeepsTheCancelStateOfItsDialog()
        {
            var vba = new VBAHelper();
            vba.ShowCancelDialog("cancel test");
            // While the dialog is shown and Cancel is not clicked, bCancel is 0.
            Assert.Equal(0, vba.bCancel());
            var dialog = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Single(f => f.Text == "cancel test");
            ((System.Windows.Forms.Button)dialog.CancelButton).PerformClick();
            Assert.Equal(1, vba.bCancel());
            vba.HideCancelDialog();
            Assert.DoesNotContain(System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>(), f => f.Text == "cancel test");
            // The no-cancel variant starts again from 0 after the earlier click.
            vba.ShowCancelDialogNoCancel("cancel test");
            Assert.Equal(0, vba.bCancel());
            vba.HideCancelDialog();
        }
    }
}
