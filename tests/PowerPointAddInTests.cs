using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

using static Korya.Tests.Run;

namespace Korya.Tests
{
    /// <summary>
    /// The PowerPoint add-in (014) with AddinCommonLibrary (006) in the Office stand-in: each test
    /// runs OfficeHost.exe in its powerpoint mode from the tests' output folder, where the engines
    /// (005) and the applet stand-ins (stubs/Applets) lie beside it for CreateObject to find. The
    /// presentation is printed in the stand-in's file format (stubs/Office/PowerPoint/PowerPoint.cs).
    /// </summary>
    [Collection("Installed")]
    public class PowerPointAddInTests : IClassFixture<TranslationServerFixture>
    {
        /// <summary>
        /// The add-in saves the chosen pair here. Every test deletes it first so that no choice
        /// carries over, and the last test reads EnginePair back from it.
        /// </summary>
        private const string SavedChoice = @"Software\DalleTia_Corp\KoryaV28\Addin2007\PowerPoint";

        /// <summary>Slide 1: a title of two paragraphs; slide 2: a 1x2 table and a group holding an auto shape.</summary>
        private const string Presentation =
            "slide\n" +
            "textbox\tTitle 1\thello world\\rgood weather\n" +
            "slide\n" +
            "table\tTable 1\t1\t2\n" +
            "cell\tnew book\n" +
            "cell\tsmall dictionary\n" +
            "group\tGroup 1\n" +
            "autoshape\tShape 1\tthank you\n" +
            "end\n";

        /// <summary>
        /// This is slide 2 of Presentation unchanged. Tests that only touch slide 1 expect the
        /// output to end with it.
        /// </summary>
        private const string Slide2 =
            "slide\n" +
            "table\tTable 1\t1\t2\n" +
            "cell\tnew book\n" +
            "cell\tsmall dictionary\n" +
            "group\tGroup 1\n" +
            "autoshape\tShape 1\tthank you\n" +
            "end\n";

        /// <summary>
        /// Each font line gives a start, a length and a font name. For example, 新しい本 is 4
        /// characters, so its font line is "1 4".
        /// </summary>
        private const string Slide2Translated =
            "slide\n" +
            "table\tTable 1\t1\t2\n" +
            "cell\t新しい本\n" +
            "font\t1\t4\tＭＳ 明朝\n" +
            "cell\t小さい辞書\n" +
            "font\t1\t5\tＭＳ 明朝\n" +
            "group\tGroup 1\n" +
            "autoshape\tShape 1\tありがとう\n" +
            "font\t1\t5\tＭＳ 明朝\n" +
            "end\n";

        /// <summary>Starts from no saved choice: the add-in's default pair, English to Japanese.</summary>
        private static void ForgetSavedChoice()
        {
            // Passing false means no exception is thrown when the key is already gone.
            Registry.CurrentUser.DeleteSubKeyTree(SavedChoice, false);
        }

        private static string WritePresentation(string text = Presentation)
        {
            return WriteFile("korya-ppt-", "slides.txt", text);
        }

        private static Run PowerPoint(string presentation, params string[] args)
        {
            return Run.OfficeHost("powerpoint", "PowerPoint2010AddIn.dll", presentation, args);
        }

        [Fact]
        public void TranslatesSelectedTextOverwriting()
        {
            ForgetSavedChoice();
            // "good weather": characters 13.. of the title, 12 long.
            Run run = PowerPoint(WritePresentation(), "--select", "text:1:Title 1:13:12", "OnTranslationOverwrite:K28_Translation1Overwrite");
            Succeeded(run);
            // Prepending "\n" anchors the match at a line start, even when the output begins with
            // the presentation itself.
            Assert.EndsWith("\nslide\ntextbox\tTitle 1\thello world\\r良い天気\nfont\t13\t4\tＭＳ 明朝\n" + Slide2, "\n" + run.Output);
        }

        [Fact]
        public void TranslatesSelectedTextInsertingEachTranslationAfterItsSentence()
        {
            ForgetSavedChoice();
            // A caret only (length 0): the whole text of the shape is translated.
            Run run = PowerPoint(WritePresentation(), "--select", "text:1:Title 1:3:0", "OnTranslationInsert:K28_TranslationInsert");
            Succeeded(run);
            // こんにちは世界 starts at 13 (7 long) after "hello world\n". "\rgood weather\n" then fills
            // 20 to 33, so 良い天気 starts at 34.
            Assert.EndsWith("\nslide\ntextbox\tTitle 1\thello world\\nこんにちは世界\\rgood weather\\n良い天気\n"
                + "font\t13\t7\tＭＳ 明朝\nfont\t34\t4\tＭＳ 明朝\n" + Slide2, "\n" + run.Output);
        }

        [Fact]
        public void TranslatesSelectedShapesATableAndAGroup()
        {
            ForgetSavedChoice();
            // Both shapes must be translated, including the auto shape nested inside the group.
            // Slide 1 stays as it was.
            Run run = PowerPoint(WritePresentation(), "--select", "shapes:2:Table 1,Group 1", "OnTranslationOverwrite:K28_Translation1Overwrite");
            Succeeded(run);
            Assert.EndsWith("\nslide\ntextbox\tTitle 1\thello world\\rgood weather\n" + Slide2Translated, "\n" + run.Output);
        }

        [Fact]
        public void TranslatesSelectedSlides()
        {
            ForgetSavedChoice();
            Run run = PowerPoint(WritePresentation(), "--select", "slides:1,2", "OnTranslationOverwrite:K28_Translation1Overwrite");
            Succeeded(run);
            // こんにちは世界 is 1 to 7 and \r is 8, so 良い天気 starts at 9.
            Assert.EndsWith("\nslide\ntextbox\tTitle 1\tこんにちは世界\\r良い天気\nfont\t1\t7\tＭＳ 明朝\nfont\t9\t4\tＭＳ 明朝\n"
                + Slide2Translated, "\n" + run.Output);
        }

        [Fact]
        public void TranslatesParagraphsAfterALineFeedWithTheTargetFontOnTheirTranslation()
        {
            ForgetSavedChoice();
            // The title's paragraph ends in \r\n (PowerPoint 97-2003): the line feed takes no position.
            Run run = PowerPoint(WritePresentation("slide\ntextbox\tTitle 1\thello world\\r\\ngood weather\n"), "--select", "slides:1", "OnTranslationOverwrite:K28_Translation1Overwrite");
            Succeeded(run);
            // The first translation is 7 long, so with the \r and \n after it the second font
            // starts at 10.
            Assert.EndsWith("\nslide\ntextbox\tTitle 1\tこんにちは世界\\r\\n良い天気\nfont\t1\t7\tＭＳ 明朝\nfont\t10\t4\tＭＳ 明朝\n", "\n" + run.Output);
        }

        [Fact]
        public void WithoutASelectionSaysSo()
        {
            ForgetSavedChoice();
            // With no selection a message box is shown, and the presentation is printed back
            // unchanged.
            Run run = PowerPoint(WritePresentation(), "--select", "none", "OnTranslationOverwrite:K28_Translation1Overwrite");
            Succeeded(run);
            Assert.Contains("MessageBox [コリャ英和！2026 for PowerPoint] 翻訳したい文章を選択してください。", run.Output);
            Assert.EndsWith("\n" + Presentation, "\n" + run.Output);
        }

        [Fact]
        public void SendsTheSelectedTextToTheAssistant()
        {
            ForgetSavedChoice();
            Run run = PowerPoint(WritePresentation(), "--select", "text:1:Title 1:1:11",
                "OnSendToTA:K28_SendToTA", "OnTranslationViewer:K28_TranslationViewer", "OnDictionaryViewer:K28_DictionaryViewer");
            Succeeded(run);
            // The pair passed is the default one, since the saved choice was deleted.
            Assert.Contains("K28TranslationAssistant.Application.CommandEx(0, \"hello world\", \"English to Japanese\", \"\")", run.Output);
            Assert.Contains("K28TranslatorAssistantLight.Application.CommandEx(0, \"hello world\", \"English to Japanese\", \"\")", run.Output);
            Assert.Contains("K28EWDictionaryBrowserExe.Application.Command(0, \"hello world\", null)", run.Output);
        }

        [Fact]
        public void PairSourceTargetAndStyleChosenOnTheRibbonTranslateAndSurviveTheNextStart()
        {
            ForgetSavedChoice();
            // Source English (0), target Chinese (2), style 0: English to ChineseS.
            Run run = PowerPoint(WritePresentation(), "--select", "slides:1",
                "OnSelectSource:K28_SelectedSource:K28_Source00:0", "OnSelectTarget:K28_SelectedTarget:K28_Target02:2",
                "OnSelectStyle:K28_SelectStyle:K28_Style00:0", "OnTranslationOverwrite:K28_Translation1Overwrite");
            Succeeded(run);
            Assert.Contains("\ntextbox\tTitle 1\t你好世界\\r好天气\n", run.Output);
            // The ribbon choice must already be saved when the first run ends.
            Assert.Equal("English to ChineseS", Registry.CurrentUser.OpenSubKey(SavedChoice).GetValue("EnginePair"));

            // The saved choice is not deleted before this run. The getters must therefore report
            // the Chinese choice, until engine 3 switches the pair.
            string japanese = WritePresentation("slide\ntextbox\tTitle 1\t今日は良い天気です。\n");
            Run next = PowerPoint(japanese, "--select", "slides:1", "GetSelectedEngineSource:K28_SelectedSource",
                "GetSelectedEngineTarget:K28_SelectedTarget", "GetSelectedEngineStyle:K28_SelectStyle",
                "GetSelectEngineItemID:K28_SelectedEngine:3",
                "OnSelectEngine:K28_SelectedEngine:K28_Engie03:3", "GetSelectedEnginePair:K28_SelectedEngine",
                "OnTranslationOverwrite:K28_Translation1Overwrite");
            Succeeded(next);
            Assert.Contains("GetSelectedEngineSource(K28_SelectedSource) = 0\n", next.Output);
            Assert.Contains("GetSelectedEngineTarget(K28_SelectedTarget) = 2\n", next.Output);
            Assert.Contains("GetSelectedEngineStyle(K28_SelectStyle) = 0\n", next.Output);
            Assert.Contains("GetSelectEngineItemID(K28_SelectedEngine) = K28_Engie03\n", next.Output);
            // Pair 3: Japanese to English.
            Assert.Contains("GetSelectedEnginePair(K28_SelectedEngine) = 3\n", next.Output);
            // "today good weather is." is 22 characters, and English output gets Times New Roman.
            Assert.EndsWith("\nslide\ntextbox\tTitle 1\ttoday good weather is.\nfont\t1\t22\tTimes New Roman\n", "\n" + next.Output);
        }
    }
}
