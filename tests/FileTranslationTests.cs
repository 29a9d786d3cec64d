using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using K28SupportExcel2007;
using Microsoft.VisualBasic;
using SelraNix;
using SelraNix.Interfaces;
using SolviDex;
using SupportOffice;
using SupportPDF;
using Xunit;

namespace Korya.Tests
{
    /// <summary>
    /// Whole-file translation as Grinder drives it: each server (SupportWord, SupportExcel,
    /// SupportPPT, SupportPDF) is created by its ProgID and handed XlateHelper and a progress
    /// object; the Office stand-ins open and save their plain text formats, and the expected text is
    /// the translation the helper gives through the engines and the translation server stand-in.
    /// </summary>
    [Collection("Installed")]
    public class FileTranslationTests : IClassFixture<TranslationServerFixture>
    {
        private const string Pair = "English to Japanese";
        private readonly XlateHelper helper;
        private readonly string dir;

        /// <summary>What a server reports, as Grinder's progress object receives it.</summary>
        public class Progress : IGrinderProgress
        {
            /// <summary>
            /// -1 tells a total that was never reported apart from a reported zero.
            /// </summary>
            public int Total = -1;
            public int Processed;
            public readonly List<bool> DoneCalls = new List<bool>();
            /// <summary>IsCancel answers true once this much has been processed (-1: never).</summary>
            public int CancelAt = -1;

            public string fHandleFile { get; set; }
            public void NoteTotalSize(int totalSize) { Total = totalSize; }
            /// <summary>
            /// Each call gives an increment, so the sizes are summed.
            /// </summary>
            public void NoteProcessed(int sizeProcessed) { Processed += sizeProcessed; }
            public void Done(bool bTranslate) { DoneCalls.Add(bTranslate); }
            /// <summary>
            /// With CancelAt 0 the first check already cancels, since Processed starts at 0.
            /// </summary>
            public bool IsCancel() { return CancelAt >= 0 && Processed >= CancelAt; }
        }

        public FileTranslationTests()
        {
            // As Grinder's StartProcessing: the pair is set on the helper before the server runs.
            helper = (XlateHelper)Interaction.CreateObject(ProgIDs.kProgID_RalnonoHelperXlateHelper);
            helper.SetEnginePairAndPrefs(Pair, "");
            // xUnit makes a new instance per test, so each test gets its own folder.
            dir = Path.Combine(Path.GetTempPath(), "korya-file-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
        }

        private string Write(string name, string text)
        {
            string path = Path.Combine(dir, name);
            // No byte order mark, so the first line of the plain text formats starts with its own
            // text.
            File.WriteAllText(path, text, new UTF8Encoding(false));
            return path;
        }

        /// <summary>
        /// The server takes every argument by ref, so each is passed through a local or a
        /// parameter.
        /// </summary>
        private void TranslateWord(string input, string output, Progress progress, XlateHelper xlateHelper = null, string pair = Pair, bool online = false)
        {
            var server = (_SupportWordClass)Interaction.CreateObject(ProgIDs.kProgID_SupportWord_SupportWordClass);
            string style = "";
            object objProgress = progress;
            bool bOpen = false;
            server.Init();
            // IsWord is true only between Init and Term; the check after Term shows Word was let
            // go.
            Assert.True(server.IsWord());
            // Without xlateHelper, the class's English to Japanese helper is used.
            server.TranslateWordDocumet(xlateHelper ?? helper, ref input, ref output, ref pair, ref style, ref objProgress, ref bOpen, ref online);
            server.Term();
            Assert.False(server.IsWord());
        }

        private void TranslateExcel(string input, string output, Progress progress)
        {
            var server = (_SupportExcelClass)Interaction.CreateObject(ProgIDs.kProgID_SupportExcel_SupportExcelClass);
            string pair = Pair, style = "";
            object objProgress = progress;
            bool bOpen = false, online = false;
            server.Init();
            Assert.True(server.IsExcel());
            server.TranslateExcelDocumet(helper, ref input, ref output, ref pair, ref style, ref objProgress, ref bOpen, ref online);
            server.Term();
            Assert.False(server.IsExcel());
        }

        private void TranslatePowerPoint(string input, string output, Progress progress)
        {
            var server = (_SupportPPTClass)Interaction.CreateObject(ProgIDs.kProgID_SupportPPT_SupportPPTClass);
            string pair = Pair, style = "";
            object objProgress = progress;
            bool bOpen = false, online = false;
            server.Init();
            Assert.True(server.IsPowerPoint());
            server.TranslatePowerPointDocumet(helper, ref input, ref output, ref pair, ref style, ref objProgress, ref bOpen, ref online);
            server.Term();
            Assert.False(server.IsPowerPoint());
        }

        private static string Run(string program, string arguments)
        {
            var info = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process process = Process.Start(info))
            {
                // Standard error is read asynchronously while standard output is read, so neither
                // pipe can fill and block the child.
                var errors = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                // 120000 ms is two minutes.
                Assert.True(process.WaitForExit(120000), program + " did not finish");
                Assert.True(process.ExitCode == 0, program + " failed: " + errors.Result);
                return output;
            }
        }

        [Fact]
        public void WordFileIsTranslatedBySupportWord()
        {
            string input = Write("report.docx", "Hello world.\nThis is a good document.\n");
            string output = Path.Combine(dir, "report(日本語).docx");
            var progress = new Progress();

            TranslateWord(input, output, progress);

            Assert.Equal(new[] { true }, progress.DoneCalls);
            Assert.True(progress.Total > 0 && progress.Processed > 0);
            // The expected text comes from the same helper, so the test does not depend on the
            // engine's exact wording; one output line per paragraph.
            string[] expected = { helper.SyncTranslate("Hello world."), helper.SyncTranslate("This is a good document.") };
            Assert.Contains("世界", expected[0]);
            Assert.Equal(expected, File.ReadAllLines(output));
        }

        /// <summary>A translation that can't be saved ends with Done(false).</summary>
        [Fact]
        public void WordFileThatCannotBeSavedReportsFailure()
        {
            var progress = new Progress();
            // The "missing" folder is never created, so the save fails.
            TranslateWord(Write("unsaved.docx", "Hello world.\n"), Path.Combine(dir, "missing", "out.docx"), progress);
            Assert.Equal(new[] { false }, progress.DoneCalls);
        }

        /// <summary>Online, SupportWord translates through the helper it is handed, not one from an earlier run.</summary>
        [Fact]
        public void OnlineWordFileIsTranslatedByTheHelperHandedIn()
        {
            // A first run with the default helper, so anything it leaves behind could leak into
            // the online run.
            TranslateWord(Write("first.docx", "Hello world.\n"), Path.Combine(dir, "first(日本語).docx"), new Progress());
            var french = (XlateHelper)Interaction.CreateObject(ProgIDs.kProgID_RalnonoHelperXlateHelper);
            string output = Path.Combine(dir, "online(French).docx");
            french.SetEnginePairAndPrefs("English to French", "");
            var progress = new Progress();
            TranslateWord(Write("online.docx", "Hello world.\n"), output, progress, french, "English to French", online: true);
            Assert.Equal(new[] { true }, progress.DoneCalls);
            // Online output ends each paragraph with a space.
            Assert.Equal(new[] { french.SyncTranslate("Hello world.") + " " }, File.ReadAllLines(output));
        }

        [Fact]
        public void ExcelFileIsTranslatedBySupportExcel()
        {
            string input = Write("book.xlsx", "#sheet\tSheet1\nHello world.\tGood weather.\nThis is a book.\n");
            string output = Path.Combine(dir, "book(日本語).xlsx");
            var progress = new Progress();

            TranslateExcel(input, output, progress);

            Assert.Equal(new[] { true }, progress.DoneCalls);
            Assert.Equal(4, progress.Total);
            // Lines starting with # are markers such as #sheet and #font, not rows.
            string[] rows = File.ReadAllLines(output).Where(line => !line.StartsWith("#")).ToArray();
            Assert.Equal(new[] {
                helper.SyncTranslate("Hello world.") + "\t" + helper.SyncTranslate("Good weather."),
                helper.SyncTranslate("This is a book."),
            }, rows.Select(row => row.TrimEnd('\t')));
            Assert.Contains("天気", rows[0]);
        }

        /// <summary>Numbers (dates too, which Excel holds as numbers) and formulas are not text: they keep their value and font.</summary>
        [Fact]
        public void ExcelNumbersAndFormulasAreKept()
        {
            string input = Write("figures.xlsx", "Good weather.\t1.5\t=\"good book\"\n");
            string output = Path.Combine(dir, "figures(日本語).xlsx");
            var progress = new Progress();

            TranslateExcel(input, output, progress);

            Assert.Equal(new[] { true }, progress.DoneCalls);
            string[] lines = File.ReadAllLines(output);
            Assert.Equal(helper.SyncTranslate("Good weather.") + "\t1.5\t=\"good book\"", lines[0]);
            // Only A1 gets a font line. Cutting at the last tab drops the font name, so the test
            // does not depend on it.
            Assert.Equal(new[] { "#font\tA1" }, lines.Skip(1).Select(line => line.Substring(0, line.LastIndexOf('\t'))));
        }

        /// <summary>A protected book is translated through a copy; its cells keep their addresses.</summary>
        [Fact]
        public void ProtectedExcelFileKeepsItsCellAddresses()
        {
            // After #protect, an empty first row and text in the second column of the second row,
            // so a kept address reads as an empty line, then a leading tab.
            string input = Write("protected.xlsx", "#protect\n\n\tHello world.\n");
            string output = Path.Combine(dir, "protected(日本語).xlsx");
            var progress = new Progress();

            TranslateExcel(input, output, progress);

            Assert.Equal(new[] { true }, progress.DoneCalls);
            string[] rows = File.ReadAllLines(output).Where(line => !line.StartsWith("#")).ToArray();
            // The empty first row is still there in the output.
            Assert.Equal(new[] { "", "\t" + helper.SyncTranslate("Hello world.") }, rows);
        }

        /// <summary>A save that fails ends with Done(false) and leaves no workbook open in the server's Excel.</summary>
        [Fact]
        public void ExcelFailedSaveClosesTheWorkbook()
        {
            var server = (SupportExcelClass)Interaction.CreateObject(ProgIDs.kProgID_SupportExcel_SupportExcelClass);
            string input = Write("unsaved.xlsx", "Hello world.\n"), output = Path.Combine(dir, "missing", "out.xlsx");
            string pair = Pair, style = "";
            var progress = new Progress();
            object objProgress = progress;
            bool bOpen = false, online = false;
            server.Init();
            server.TranslateExcelDocumet(helper, ref input, ref output, ref pair, ref style, ref objProgress, ref bOpen, ref online);
            // Reads the private field g_exApplication by reflection; renaming that field breaks
            // this test.
            dynamic excel = typeof(SupportExcelClass).GetField("g_exApplication", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(server);
            Assert.Null(excel.ActiveWorkbook);
            // Term comes after the check, because it releases the Excel the check inspects.
            server.Term();
            Assert.Equal(new[] { false }, progress.DoneCalls);
        }

        [Fact]
        public void PowerPointFileIsTranslatedBySupportPPT()
        {
            // "\\r" puts a literal backslash-r in the file, the paragraph break of this format.
            string input = Write("slides.pptx", "slide\ntextbox\tTitle\tHello world.\nslide\nplaceholder\tBody\tThis is a good document.\\rWe read a book.\n");
            string output = Path.Combine(dir, "slides(日本語).pptx");
            var progress = new Progress();

            TranslatePowerPoint(input, output, progress);

            Assert.Equal(new[] { true }, progress.DoneCalls);
            Assert.Equal(2, progress.Total);
            Assert.Equal(2, progress.Processed);
            string[] shapes = File.ReadAllLines(output).Where(line => line.StartsWith("textbox\t") || line.StartsWith("placeholder\t")).ToArray();
            Assert.Equal(new[] {
                "textbox\tTitle\t" + helper.SyncTranslate("Hello world."),
                "placeholder\tBody\t" + helper.SyncTranslate("This is a good document.") + "\\r" + helper.SyncTranslate("We read a book."),
            }, shapes);
        }

        /// <summary>
        /// A paragraph ending in \r\n (PowerPoint 97-2003): the line feed takes no position, so the
        /// translations after it get the target font on their own characters.
        /// </summary>
        [Fact]
        public void PowerPointParagraphsAfterALineFeedGetTheTargetFontOnTheirTranslation()
        {
            string input = Write("crlf.pptx", "slide\nplaceholder\tBody\tHello world.\\r\\nThis is a good document.\n");
            string output = Path.Combine(dir, "crlf(日本語).pptx");
            var progress = new Progress();

            TranslatePowerPoint(input, output, progress);

            Assert.Equal(new[] { true }, progress.DoneCalls);
            string first = helper.SyncTranslate("Hello world."), second = helper.SyncTranslate("This is a good document.");
            string[] lines = File.ReadAllLines(output);
            // lines[0] is the "slide" line.
            Assert.Equal("placeholder\tBody\t" + first + "\\r\\n" + second, lines[1]);
            // Fields 1 and 2 of each font line are start and length. With a 5-character first
            // translation the runs are (1, 5) and (8, the second's length).
            Assert.Equal(new[] { 1, first.Length, first.Length + 3, second.Length },
                lines.Skip(2).SelectMany(line => line.Split('\t').Skip(1).Take(2).Select(int.Parse)));
        }

        /// <summary>
        /// Grinder's PDF steps: SupportPDF turns the PDF into a Word file and names it and the
        /// translated file in fHandleFile, SupportWord translates the one into the other, and
        /// SupportPDF exports the translation as the output PDF; each step ends with Done.
        /// </summary>
        [Fact]
        public void PdfFileIsTranslatedBySupportPdfAndSupportWord()
        {
            Write("paper.txt", "Hello world.\nThis is a good document.\n");
            // Needs LibreOffice's soffice on the PATH to make a real PDF from the text file.
            Run("soffice", "--headless --convert-to pdf --outdir \"" + dir + "\" \"" + Path.Combine(dir, "paper.txt") + "\"");
            string input = Path.Combine(dir, "paper.pdf");
            string output = Path.Combine(dir, "paper(日本語).pdf");
            var pdf = (ISupportPDFInterface)Interaction.CreateObject(ProgIDs.kProgID_SupportPDF_SupportPDFClass);

            var toWord = new Progress();
            Assert.Null(pdf.ConvertToTargetFormat(input, output, "PDF", toWord));
            Assert.Equal(new[] { true }, toWord.DoneCalls);
            // fHandleFile holds two paths joined by "■■": the Word file made from the PDF, then
            // the name for its translation.
            string[] files = toWord.fHandleFile.Split(new[] { "■■" }, StringSplitOptions.None);
            Assert.Equal(2, files.Length);
            Assert.True(File.Exists(files[0]));

            var translate = new Progress();
            TranslateWord(files[0], files[1], translate);
            Assert.Equal(new[] { true }, translate.DoneCalls);

            var toPdf = new Progress();
            Assert.Null(pdf.ConvertToTargetFormat(files[1], output, "Word", toPdf));
            Assert.Equal(new[] { true }, toPdf.DoneCalls);
            // The intermediate Word files are removed once the output PDF exists.
            File.Delete(files[0]);
            File.Delete(files[1]);

            // "-" sends pdftotext's text to standard output.
            string text = Run("pdftotext", "-enc UTF-8 \"" + output + "\" -");
            // Form feeds between pages and empty lines are dropped, so only the text lines are
            // compared.
            string[] lines = text.Replace("\f", "").Split('\n').Where(line => line.Length > 0).ToArray();
            Assert.Equal(new[] { helper.SyncTranslate("Hello world."), helper.SyncTranslate("This is a good document.") }, lines);
        }

        /// <summary>A cancel seen through IsCancel stops each server, which reports Done(false) and writes no output.</summary>
        [Fact]
        public void CancelReachesTheProgressObject()
        {
            string output = Path.Combine(dir, "cancelled.docx");
            // A new Progress for each server, so every Done list holds one server's calls.
            var progress = new Progress { CancelAt = 0 };
            TranslateWord(Write("cancel.docx", "Hello world.\n"), output, progress);
            Assert.Equal(new[] { false }, progress.DoneCalls);
            Assert.False(File.Exists(output));

            output = Path.Combine(dir, "cancelled.xlsx");
            progress = new Progress { CancelAt = 0 };
            TranslateExcel(Write("cancel.xlsx", "Hello world.\n"), output, progress);
            Assert.Equal(new[] { false }, progress.DoneCalls);
            Assert.False(File.Exists(output));

            output = Path.Combine(dir, "cancelled.pptx");
            progress = new Progress { CancelAt = 0 };
            TranslatePowerPoint(Write("cancel.pptx", "slide\ntextbox\tTitle\tHello world.\n"), output, progress);
            Assert.Equal(new[] { false }, progress.DoneCalls);
            Assert.False(File.Exists(output));
        }

        /// <summary>
        /// A file that can't be opened ends with Done(false); SupportPDF returns the error instead,
        /// and Grinder then reports Done(false) itself.
        /// </summary>
        [Fact]
        public void FailingFileReachesTheProgressObject()
        {
            var progress = new Progress();
            TranslateWord(Path.Combine(dir, "missing.docx"), Path.Combine(dir, "out.docx"), progress);
            Assert.Equal(new[] { false }, progress.DoneCalls);

            progress = new Progress();
            TranslateExcel(Path.Combine(dir, "missing.xlsx"), Path.Combine(dir, "out.xlsx"), progress);
            Assert.Equal(new[] { false }, progress.DoneCalls);

            progress = new Progress();
            var pdf = (ISupportPDFInterface)Interaction.CreateObject(ProgIDs.kProgID_SupportPDF_SupportPDFClass);
            // A non-null return carries the error, and no Done call is made.
            Assert.NotNull(pdf.ConvertToTargetFormat(Path.Combine(dir, "missing.pdf"), Path.Combine(dir, "out.pdf"), "PDF", progress));
            Assert.Empty(progress.DoneCalls);
        }
    }
}
