/*
 * Drives the Excel add-in through OfficeHost runs and checks the printed book, the font lines, the
 * message lines and the saved registry choice. A test writes a book, sets the selection with
 * --select, and names ribbon callbacks as "Callback:ControlId[:...]". The assertions put "\n" in
 * front of the output so that the first row can be matched as a whole line. The tests that check
 * the ribbon choice rely on two runs in a row, with the choice kept in HKCU between them.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

using static Korya.Tests.Run;

namespace Korya.Tests
{
    /// <summary>
    /// The Excel add-in (013) with OfficeHelperLibrary and AddinCommonLibrary (006) in the Office
    /// stand-in: each test runs OfficeHost.exe in excel mode from the tests' output folder, where
    /// the engines (005) and the applet stand-ins (stubs/Applets) lie beside it for CreateObject.
    /// A book is tab-separated text (see stubs/Office/Excel/Excel.cs); the run prints it at the end.
    /// </summary>
    [Collection("Installed")]
    public class ExcelAddInTests : IClassFixture<TranslationServerFixture>
    {
        private const string SavedChoice = @"Software\DalleTia_Corp\KoryaV28\Addin2007\Excel";

        /// <summary>Two rows of cells (B2 a number), a rectangle and two text boxes, one empty.</summary>
        private const string Book = "hello\tgood weather\ngood book\t123\n"
            + "#shape\tRectangle\tRect 1\thello world\n"
            + "#shape\tTextBox\tText 1\tgood book\n"
            + "#shape\tTextBox\tText 2\t\n";

        /// <summary>Starts from no saved choice: the add-in's default pair, English to Japanese.</summary>
        private static void ForgetSavedChoice()
        {
            // Passing false means a missing key is not an error, so the first test on a new
            // machine passes too.
            Registry.CurrentUser.DeleteSubKeyTree(SavedChoice, false);
        }

        private static string WriteBook(string text)
        {
            return WriteFile("korya-excel-", "book.tsv", text);
        }

        private static Run Excel(string book, params string[] args)
        {
            // Every run loads the same add-in DLL in excel mode, with the extra arguments passed
            // through in order.
            return Run.OfficeHost("excel", "Excel2010AddIn.dll", book, args);
        }

        [Fact]
        public void TranslatesACellRangeOverwriting()
        {
            ForgetSavedChoice();
            Run run = Excel(WriteBook(Book), "--select", "A1:B2", "OnTranslationOverwrite:K28_Translation1Overwrite");
            Succeeded(run);
            // All four cells are selected, but B2 holds the number 123, which stays unchanged and
            // gets no #font line.
            Assert.Contains("\nこんにちは\t良い天気\n良い本\t123\n#shape\tRectangle\tRect 1\thello world\n", "\n" + run.Output);
            // The translated cells get the target language's font; the number stays as it is.
            Assert.Contains("\n#font\tA1\t", run.Output);
            Assert.Contains("\n#font\tA2\t", run.Output);
            Assert.DoesNotContain("\n#font\tB2\t", run.Output);
        }

        [Fact]
        public void TranslatesACellRangeInsertingBelowTheSource()
        {
            ForgetSavedChoice();
            Run run = Excel(WriteBook(Book), "--select", "A1:A2", "OnTranslationInsert:K28_TranslationInsert");
            Succeeded(run);
            // In insert mode the translation follows the source in the same cell. The printed book
            // shows that in-cell line break as a literal backslash-n. B1 is outside the selection
            // and stays in English.
            Assert.Contains("\nhello\\nこんにちは\tgood weather\ngood book\\n良い本\t123\n", "\n" + run.Output);
            Assert.DoesNotContain("#font", run.Output);
        }

        [Fact]
        public void TranslatesARectangle()
        {
            ForgetSavedChoice();
            Run run = Excel(WriteBook(Book), "--select", "Rect 1", "OnTranslationOverwrite:K28_Translation1Overwrite");
            Succeeded(run);
            Assert.Contains("\nhello\tgood weather\ngood book\t123\n#shape\tRectangle\tRect 1\tこんにちは世界\n#shape\tTextBox\tText 1\tgood book\n", "\n" + run.Output);
            Assert.Contains("\n#font\tRect 1\t", run.Output);
        }

        [Fact]
        public void TranslatesATextBox()
        {
            ForgetSavedChoice();
            Run run = Excel(WriteBook(Book), "--select", "Text 1", "OnTranslationInsert:K28_TranslationInsert");
            Succeeded(run);
            // Only the selected text box changes. The rectangle before it keeps its English text.
            Assert.Contains("\n#shape\tRectangle\tRect 1\thello world\n#shape\tTextBox\tText 1\tgood book\\n良い本\n", "\n" + run.Output);
        }

        [Fact]
        public void TranslatesSeveralDrawingObjects()
        {
            ForgetSavedChoice();
            Run run = Excel(WriteBook(Book), "--select", "Text 1,Rect 1,Text 2", "OnTranslationOverwrite:K28_Translation1Overwrite");
            Succeeded(run);
            // The empty text box is left alone.
            Assert.Contains("\n#shape\tRectangle\tRect 1\tこんにちは世界\n#shape\tTextBox\tText 1\t良い本\n#shape\tTextBox\tText 2\t\n", "\n" + run.Output);
            Assert.DoesNotContain("#font\tText 2", run.Output);
        }

        [Fact]
        public void WithNothingToTranslateInTheSelectionSaysSo()
        {
            ForgetSavedChoice();
            // D5:E6 lies outside the two rows and two columns that hold text, so nothing is
            // translated and the book is printed unchanged.
            Run run = Excel(WriteBook(Book), "--select", "D5:E6", "OnTranslationOverwrite:K28_Translation1Overwrite");
            Succeeded(run);
            Assert.Contains("MessageBox [コリャ英和！2026 for Excel] 選択範囲内に翻訳対象がありません", run.Output);
            Assert.Contains("\nhello\tgood weather\ngood book\t123\n", "\n" + run.Output);
        }

        [Fact]
        public void SendsTheSelectedCellsToTheAssistant()
        {
            ForgetSavedChoice();
            Run run = Excel(WriteBook(Book), "--select", "A1:B2", "OnSendToTA:K28_SendToTA");
            Succeeded(run);
            // The selected cells are joined with "\n" in row order. The number in B2 is left out,
            // so three texts are sent instead of four.
            Assert.Contains("K28TranslationAssistant.Application.CommandEx(0, \"hello\\ngood weather\\ngood book\", \"English to Japanese\", \"\")", run.Output);
        }

        [Fact]
        public void LooksTheSelectedShapeUpInTheDictionary()
        {
            ForgetSavedChoice();
            Run run = Excel(WriteBook(Book), "--select", "Text 1", "OnDictionaryViewer:K28_DictionaryViewer");
            Succeeded(run);
            // For a shape, its text is what is looked up.
            Assert.Contains("K28EWDictionaryBrowserExe.Application.Command(0, \"good book\", null)", run.Output);
        }

        [Fact]
        public void PairChosenOnTheRibbonTranslatesAndSurvivesTheNextStart()
        {
            ForgetSavedChoice();
            string book = WriteBook("こんにちは\t良い天気\n");
            Run run = Excel(book, "GetSelectedEnginePair:K28_SelectedEngine", "OnSelectEngine:K28_SelectedEngine:K28_Engie03:3");
            Succeeded(run);
            // The getter runs before the selection, so it reports the default pair 2. The
            // selection of item 3 is then saved as its name.
            Assert.Contains("GetSelectedEnginePair(K28_SelectedEngine) = 2\n", run.Output);   // English to Japanese
            Assert.Equal("Japanese to English", Registry.CurrentUser.OpenSubKey(SavedChoice).GetValue("EnginePair"));

            Run next = Excel(book, "--select", "A1:B1", "GetSelectedEnginePair:K28_SelectedEngine", "OnTranslationOverwrite:K28_Translation1Overwrite");
            Succeeded(next);
            Assert.Contains("GetSelectedEnginePair(K28_SelectedEngine) = 3\n", next.Output);
            // The second run starts with the saved pair 3 and translates the Japanese book back
            // into English.
            Assert.Contains("\nhello\tgood weather\n", "\n" + next.Output);
        }

        [Fact]
        public void SourceTargetAndStyleChosenOnTheRibbonSurviveTheNextStart()
        {
            ForgetSavedChoice();
            string book = WriteBook(Book);
            // Source Japanese (1), target English (0), style 0.
            Succeeded(Excel(book, "OnSelectSource:K28_SelectedSource:K28_Source01:1", "OnSelectTarget:K28_SelectedTarget:K28_Target00:0",
                "OnSelectStyle:K28_SelectStyle:K28_Style00:0"));
            Run next = Excel(book, "GetSelectedEngineSource:K28_SelectedSource", "GetSelectedEngineTarget:K28_SelectedTarget",
                "GetSelectedEngineStyle:K28_SelectStyle", "GetEngineStyleItemLabel:K28_SelectStyle:0");
            Succeeded(next);
            Assert.Contains("GetSelectedEngineSource(K28_SelectedSource) = 1\n", next.Output);
            Assert.Contains("GetSelectedEngineTarget(K28_SelectedTarget) = 0\n", next.Output);
            Assert.Contains("GetSelectedEngineStyle(K28_SelectStyle) = 0\n", next.Output);
            // Choosing the source and target separately saves the same pair name that choosing the
            // pair directly does.
            Assert.Equal("Japanese to English", Registry.CurrentUser.OpenSubKey(SavedChoice).GetValue("EnginePair"));
        }
    }
}
