using System;
using System.IO;
using Microsoft.Office.Core;
using Microsoft.Win32;
using OfficeStandIn.Word;
using Xunit;

using static Korya.Tests.Run;

namespace Korya.Tests
{
    /// <summary>
    /// The Word add-in (003) with AddinCommonLibrary (006) in the Office stand-in: each test runs
    /// OfficeHost.exe from the tests' output folder, where the engines (005) and the applet
    /// stand-ins (stubs/Applets) lie beside it for CreateObject to find.
    /// </summary>
    [Collection("Installed")]
    public class WordAddInTests : IClassFixture<TranslationServerFixture>, IDisposable
    {
        private const string SavedChoice = @"Software\DalleTia_Corp\KoryaV28\Addin2007\Word";

        /// <summary>Starts from no saved choice: the add-in's default pair, English to Japanese.</summary>
        private static void ForgetSavedChoice()
        {
            Registry.CurrentUser.DeleteSubKeyTree(SavedChoice, false);
        }

        private string folder;

        /// <summary>Leaves no choice saved and no document behind.</summary>
        public void Dispose()
        {
            ForgetSavedChoice();
            if (folder != null) Directory.Delete(folder, true);
        }

        private string WriteDocument(string text, string name = "document.txt")
        {
            string path = WriteFile("korya-word-", name, text);
            folder = Path.GetDirectoryName(path);
            return path;
        }

        private static Run Word(string document, params string[] args)
        {
            return Run.OfficeHost("word", "Word2010AddIn.dll", document, args);
        }

        [Fact]
        public void TranslatesTheSelectionOverwriting()
        {
            ForgetSavedChoice();
            Run run = Word(WriteDocument("hello good weather.\nThis is a pen.\n"), "--select", "0:19", "OnTranslationOverwrite:K28_Translation1Overwrite");
            Succeeded(run);
            Assert.EndsWith("\nこんにちは良い天気。\nThis is a pen.\n", "\n" + run.Output);
        }

        [Fact]
        public void TranslatesTheSelectionInsertingAfterIt()
        {
            ForgetSavedChoice();
            Run run = Word(WriteDocument("hello good weather.\nThis is a pen.\n"), "--select", "0:19", "OnTranslationInsert:K28_TranslationInsert");
            Succeeded(run);
            Assert.EndsWith("\nhello good weather.\nこんにちは良い天気。\nThis is a pen.\n", "\n" + run.Output);
        }

        [Fact]
        public void TranslatesASelectionSpanningAField()
        {
            ForgetSavedChoice();
            // "good \u0013 PAGE \u00141\u0015 weather." : a field (code PAGE, result 1) inside the text.
            Run run = Word(WriteDocument("good \u0013 PAGE \u00141\u0015 weather.\n"), "--select", "0:24", "OnTranslationOverwrite:K28_Translation1Overwrite");
            Succeeded(run);
            // Text and field result up to the field's end go together, "＃" where the field is;
            // the source is kept after "原文：" since the field can't be overwritten. The rest of
            // the sentence is a block of its own.
            Assert.EndsWith("\n良い＃1\n原文：good \u0013 PAGE \u00141\u0015天気。\n", "\n" + run.Output);

            // A field with no result ends the first block, which is then translated on its own.
            string second = Path.Combine(folder, "second.txt");
            File.WriteAllText(second, "good \u0013 PAGE \u0014\u0015 weather.\n");
            run = Word(second, "--select", "0:23", "OnTranslationOverwrite:K28_Translation1Overwrite");
            Succeeded(run);
            Assert.EndsWith("\n良い＃\u0013 PAGE \u0014\u0015天気。\n", "\n" + run.Output);
        }

        [Fact]
        public void TranslatesAColumnSelectionCellByCell()
        {
            ForgetSavedChoice();
            // Two table cells (BEL ends a cell), then a paragraph.
            Run run = Word(WriteDocument("hello\agood weather\a\nThis is a pen.\n"), "--select", "0:20", "OnTranslationOverwrite:K28_Translation1Overwrite");
            Succeeded(run);
            Assert.EndsWith("\nこんにちは\a良い天気\a\nThis is a pen.\n", "\n" + run.Output);
        }

        [Fact]
        public void WithoutASelectionSaysSo()
        {
            ForgetSavedChoice();
            Run run = Word(WriteDocument("hello.\n"), "OnTranslationOverwrite:K28_Translation1Overwrite");
            Succeeded(run);
            Assert.Contains("MessageBox [コリャ英和！2026 for Word] 何も選択されていません。", run.Output);
            Assert.EndsWith("\nhello.\n", "\n" + run.Output);
        }

        [Fact]
        public void TranslatesTheWholeFileUpToGrinder()
        {
            ForgetSavedChoice();
            string document = WriteDocument("hello.\nThis is a pen.\n", "report.txt");
            Run run = Word(document, "OnFileTranslation:K28_FileTranslation");
            Succeeded(run);
            // The copy Grinder is handed; Grinder (010, WPF) itself can't be created here.
            string copy = Path.Combine(Path.GetDirectoryName(document), "report_.txt");
            Assert.Equal("hello.\nThis is a pen.\n", File.ReadAllText(copy));
        }

        [Fact]
        public void SendsTheSelectionToTheAssistantAndTheDictionary()
        {
            ForgetSavedChoice();
            Run run = Word(WriteDocument("hello good weather.\n"), "--select", "0:5",
                "OnSendToTA:K28_SendToTA", "OnDictionaryViewer:K28_DictionaryViewer");
            Succeeded(run);
            Assert.Contains("K28TranslationAssistant.Application.CommandEx(0, \"hello\", \"English to Japanese\", \"\")", run.Output);
            Assert.Contains("K28EWDictionaryBrowserExe.Application.Command(0, \"hello\", null)", run.Output);
        }

        [Fact]
        public void SourceTargetAndStyleChosenOnTheRibbonSurviveTheNextStart()
        {
            ForgetSavedChoice();
            string document = WriteDocument("hello.\n");
            // Source Japanese (1), target English (0), style 0; in between, Japanese to Japanese is
            // no listed pair, and the context menu still gets its label.
            Succeeded(Word(document, "OnSelectSource:K28_SelectSource:K28_Source01:1",
                "GetContextMenuTextContent:K28_ContextMenu", "GetSelectEnginePairContextMenuLabelTO:K28_ContextMenuTO",
                "OnSelectTarget:K28_SelectTarget:K28_Target00:0", "OnSelectStyle:K28_SelectStyle:K28_Style00:0"));
            Run next = Word(document, "GetSelectedEngineSource:K28_SelectSource", "GetSelectedEngineTarget:K28_SelectTarget",
                "GetSelectedEngineStyle:K28_SelectStyle", "GetEngineStyleItemLabel:K28_SelectStyle:0");
            Succeeded(next);
            Assert.Contains("GetSelectedEngineSource(K28_SelectSource) = 1\n", next.Output);
            Assert.Contains("GetSelectedEngineTarget(K28_SelectTarget) = 0\n", next.Output);
            Assert.Contains("GetSelectedEngineStyle(K28_SelectStyle) = 0\n", next.Output);
            Assert.Equal("Japanese to English", Registry.CurrentUser.OpenSubKey(SavedChoice).GetValue("EnginePair"));
        }

        private sealed class Services : IServiceProvider
        {
            private readonly object application;
            public Services(object application) { this.application = application; }
            public object GetService(Type serviceType) { return serviceType.IsInstanceOfType(application) ? application : null; }
        }

        private sealed class RibbonUI : IRibbonUI
        {
            public void InvalidateControl(string ControlID) { }
        }

        /// <summary>
        /// The pair dropdown (WordEngine_BI.xml) is on the ribbon only with two pairs or fewer, and
        /// three are installed, so its callbacks are called here the way OfficeHost calls them. An
        /// add-in can start only once in a process (Globals.ThisAddIn), so this is the one test
        /// that starts it in the test's own process.
        /// </summary>
        [Fact]
        public void PairChosenOnTheRibbonSurvivesTheNextStart()
        {
            ForgetSavedChoice();
            string document = WriteDocument("hello.\n");
            var word = new WordApplication();
            object fileName = document;
            word.Documents.Open(ref fileName);
            var addIn = new Word2010AddIn.ThisAddIn(new Microsoft.Office.Tools.Word.ApplicationFactory(), new Services(word));
            addIn.Start();
            var ribbon = (Word2010AddIn.WordRibbon)addIn.RequestRibbon();
            ribbon.Ribbon_Load(new RibbonUI());
            Assert.Equal(4, ribbon.GetSelectEngineCount(null));
            Assert.Equal(2, ribbon.GetSelectedEnginePair(null));     // English to Japanese
            ribbon.OnSelectEngine(null, ribbon.GetSelectEngineItemID(null, 3), 3);
            Assert.Equal(3, ribbon.GetSelectedEnginePair(null));
            addIn.Stop();

            Run next = Word(document, "GetSelectedEngineSource:K28_SelectSource", "GetSelectedEngineTarget:K28_SelectTarget");
            Succeeded(next);
            Assert.Contains("GetSelectedEngineSource(K28_SelectSource) = 1\n", next.Output);   // Japanese
            Assert.Contains("GetSelectedEngineTarget(K28_SelectTarget) = 0\n", next.Output);   // English
        }

        [Fact]
        public void ContextMenuGivesItsXmlAndTranslates()
        {
            ForgetSavedChoice();
            Run run = Word(WriteDocument("hello good weather.\n"), "--select", "0:19",
                "GetContextMenuTextContent:K28_ContextMenu", "GetContextMenuTextTableContent:K28_ContextMenuTable",
                "GetLookupDictionaryContextMenuLabel:K28_ContextMenuDV",
                "OnTranslationOverwriteContextMenu:K28_ContextMenuTO");
            Succeeded(run);
            Assert.Contains("GetContextMenuTextContent(K28_ContextMenu) = <menu xmlns=\"http://schemas.microsoft.com/office/2006/01/customui\" >"
                + "<button id='K28_ContextMenuTO' getLabel='GetSelectEnginePairContextMenuLabelTO' onAction='OnTranslationOverwriteContextMenu' image='TransOver'/>"
                + "<button id='K28_ContextMenuTI' getLabel='GetSelectEnginePairContextMenuLabelTI' onAction='OnTranslationInsertContextMenu' image='TransInsert'/>"
                + "<button id='K28_ContextMenuDV' getLabel='GetLookupDictionaryContextMenuLabel' onAction='OnDictionaryViewer' image='DictionaryViewer'/></menu>\n", run.Output);
            Assert.Contains("<button id='K28_ContextMenuSubTO' getLabel='GetSelectEnginePairContextMenuLabelTO' onAction='OnTranslationOverwriteContextMenu' image='TransOver'/>", run.Output);
            Assert.Contains("GetLookupDictionaryContextMenuLabel(K28_ContextMenuDV) = 辞書引き\n", run.Output);
            Assert.EndsWith("\nこんにちは良い天気。\n", "\n" + run.Output);
        }
    }
}
