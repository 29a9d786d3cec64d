// Grinder's part of a whole-file translation, on the command line: Grinder's window is WPF, which
// Mono lacks. As Grinder does, it sets the pair on XlateHelper, creates the server for the file's
// type by its ProgID, hands it XlateHelper and a progress object, and waits for Done; a PDF goes
// PDF -> Word (SupportPDF), Word -> translated Word (SupportWord), translated Word -> PDF
// (SupportPDF). Ctrl+C cancels, as Grinder's cancel button does.
//
//   GrinderExample <input file> <output file> "<source> to <target>"
using System;
using System.IO;
using System.Threading;
using K28SupportExcel2007;
using Microsoft.VisualBasic;
using SelraNix;
using SelraNix.Interfaces;
using SolviDex;
using SupportOffice;
using SupportPDF;

namespace GrinderExample
{
    /// <summary>
    /// Chooses a route by the input's extension and returns 0 on success, 1 on failure or cancel,
    /// and 2 on bad arguments or an unknown file type. Each Office route creates its server by
    /// ProgID, calls Init, the translate method and Term, then blocks on its Progress until the
    /// server calls Done. The PDF route chains three such steps, each with its own Progress object.
    /// Every Progress shares one CancellationTokenSource, so a single Ctrl+C reaches whichever step
    /// is running.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: GrinderExample <input file> <output file> \"<source> to <target>\"");
                return 2;
            }
            // Relative paths are resolved here, against this process's working directory, before
            // they are handed to the servers.
            string input = Path.GetFullPath(args[0]);
            string output = Path.GetFullPath(args[1]);
            string pair = args[2];
            string style = "";

            var cts = new CancellationTokenSource();
            // Setting e.Cancel keeps the process running after Ctrl+C. The keypress only sets the
            // token, which each Progress reports through IsCancel.
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; cts.Cancel(); };

            var helper = (XlateHelper)Interaction.CreateObject(ProgIDs.kProgID_RalnonoHelperXlateHelper);
            // The pair and style are set on the helper before any server is created, and the same
            // strings are passed to each server again.
            helper.SetEnginePairAndPrefs(pair, style);

            bool ok;
            // The extension is lowercased, so ".DOCX" takes the Word route. An unknown type exits
            // with 2 before any server is created.
            switch (Path.GetExtension(input).ToLowerInvariant())
            {
                case ".pdf":
                    ok = TranslatePdf(helper, input, output, pair, style, cts);
                    break;
                case ".docx":
                case ".doc":
                case ".rtf":
                    ok = TranslateWord(helper, input, output, pair, style, new Progress(cts));
                    break;
                case ".xlsx":
                case ".xls":
                    ok = TranslateExcel(helper, input, output, pair, style, new Progress(cts));
                    break;
                case ".pptx":
                case ".ppt":
                    ok = TranslatePowerPoint(helper, input, output, pair, style, new Progress(cts));
                    break;
                default:
                    Console.Error.WriteLine("Not a Word, Excel, PowerPoint or PDF file: " + input);
                    return 2;
            }

            if (cts.IsCancellationRequested)
                Console.WriteLine("Cancelled.");
            else
                Console.WriteLine(ok ? "Translated: " + output : "Failed: " + input);
            // Cancellation overrides success: if ok is true but the token was cancelled, the exit
            // code is still 1.
            return ok && !cts.IsCancellationRequested ? 0 : 1;
        }

        public static bool TranslateWord(XlateHelper helper, string input, string output, string pair, string style, Progress progress)
        {
            var server = (_SupportWordClass)Interaction.CreateObject(ProgIDs.kProgID_SupportWord_SupportWordClass);
            object objProgress = progress;
            bool bOpen = false, online = false;
            server.Init();
            // The ref arguments are this method's own copies, so anything the server writes back
            // to them is not seen by the caller.
            server.TranslateWordDocumet(helper, ref input, ref output, ref pair, ref style, ref objProgress, ref bOpen, ref online);
            server.Term();
            // Term returning does not mark the end of the work. Succeeded is only meaningful after
            // Done has set the event.
            progress.Wait();
            return progress.Succeeded;
        }

        public static bool TranslateExcel(XlateHelper helper, string input, string output, string pair, string style, Progress progress)
        {
            var server = (_SupportExcelClass)Interaction.CreateObject(ProgIDs.kProgID_SupportExcel_SupportExcelClass);
            object objProgress = progress;
            bool bOpen = false, online = false;
            server.Init();
            server.TranslateExcelDocumet(helper, ref input, ref output, ref pair, ref style, ref objProgress, ref bOpen, ref online);
            server.Term();
            progress.Wait();
            return progress.Succeeded;
        }

        public static bool TranslatePowerPoint(XlateHelper helper, string input, string output, string pair, string style, Progress progress)
        {
            var server = (_SupportPPTClass)Interaction.CreateObject(ProgIDs.kProgID_SupportPPT_SupportPPTClass);
            object objProgress = progress;
            bool bOpen = false, online = false;
            server.Init();
            server.TranslatePowerPointDocumet(helper, ref input, ref output, ref pair, ref style, ref objProgress, ref bOpen, ref online);
            server.Term();
            progress.Wait();
            return progress.Succeeded;
        }

        /// <summary>
        /// As Grinder: each step has its own progress object and is waited for; the temporary
        /// files that SupportPDF names are deleted at the end.
        /// </summary>
        public static bool TranslatePdf(XlateHelper helper, string input, string output, string pair, string style, CancellationTokenSource cts)
        {
            var server = (ISupportPDFInterface)Interaction.CreateObject(ProgIDs.kProgID_SupportPDF_SupportPDFClass);
            string tmpFile = null, tmpTrgFile = null;
            try
            {
                Console.WriteLine("PDF -> Word");
                var progress = new Progress(cts);
                // A non-null string is an error reported at once. With null, the result arrives
                // through the progress object, including the temporary file names.
                string err = server.ConvertToTargetFormat(input, output, "PDF", progress);
                if (err != null)
                {
                    Console.Error.WriteLine("PDF -> Word failed: " + err);
                    return false;
                }
                progress.Wait();
                // fHandleFile holds two paths joined by "■■": the Word file made from the PDF,
                // then the path for its translation. For example, "a.docx■■b.docx" gives tmpFile
                // "a.docx" and tmpTrgFile "b.docx". The names are taken before the cancel check so
                // the finally block can still delete them.
                string[] files = progress.fHandleFile.Split(new[] { "■■" }, StringSplitOptions.None);
                tmpFile = files[0];
                tmpTrgFile = files[1];
                if (progress.IsCancel())
                    return false;

                Console.WriteLine("Word: " + tmpFile + " -> " + tmpTrgFile);
                progress = new Progress(cts);
                // The returned bool is not checked here; the chain stops at this point only on
                // cancellation.
                TranslateWord(helper, tmpFile, tmpTrgFile, pair, style, progress);
                if (progress.IsCancel())
                    return false;

                Console.WriteLine("Word -> PDF");
                progress = new Progress(cts);
                // The third step reads the translated Word file and writes the final PDF to the
                // requested output path.
                err = server.ConvertToTargetFormat(tmpTrgFile, output, "Word", progress);
                if (err != null)
                {
                    Console.Error.WriteLine("Word -> PDF failed: " + err);
                    return false;
                }
                progress.Wait();
                return !progress.IsCancel();
            }
            finally
            {
                // This runs on every return, including the error returns. The null checks cover a
                // failure that happens before the first step has named the files.
                if (tmpFile != null && File.Exists(tmpFile))
                    File.Delete(tmpFile);
                if (tmpTrgFile != null && File.Exists(tmpTrgFile))
                    File.Delete(tmpTrgFile);
            }
        }
    }

    /// <summary>
    /// The progress object Grinder hands to the servers: it prints the progress, answers IsCancel
    /// from the cancel token, and signals Done.
    /// </summary>
    public class Progress : IGrinderProgress
    {
        private readonly CancellationTokenSource cts;
        /// <summary>
        /// A ManualResetEvent stays set once signalled, so a Done that arrives before Wait is not
        /// lost and Wait then returns at once.
        /// </summary>
        private readonly ManualResetEvent done = new ManualResetEvent(false);
        /// <summary>
        /// shown starts at -1 so the first NoteProcessed always prints, even at tenth 0.
        /// </summary>
        private int total, processed, shown = -1;

        public Progress(CancellationTokenSource cts) { this.cts = cts; }

        public bool Succeeded { get; private set; }
        public string fHandleFile { get; set; }

        public void NoteTotalSize(int totalSize)
        {
            total = totalSize;
            Console.WriteLine("Total size: " + totalSize);
        }

        /// <summary>Prints the running total at each further tenth of the whole.</summary>
        public void NoteProcessed(int sizeProcessed)
        {
            processed += sizeProcessed;
            // For example, total 200 and processed 45 give 450 / 200 = 2, so the tenth is 2. The
            // long product keeps large totals from overflowing an int, and Min caps the value at
            // 10 when processed passes total. With total 0, tenth stays 0 and only one line is
            // printed.
            int tenth = total > 0 ? (int)Math.Min(10, processed * 10L / total) : 0;
            if (tenth != shown)
            {
                shown = tenth;
                Console.WriteLine("Processed: {0} of {1}", processed, total);
            }
        }

        public void Done(bool bTranslate)
        {
            // Succeeded stays false until Done is called.
            Succeeded = bTranslate;
            Console.WriteLine("Done: " + bTranslate);
            done.Set();
        }

        /// <summary>
        /// Every Progress shares the same token, so after Ctrl+C every later step's IsCancel also
        /// returns true.
        /// </summary>
        public bool IsCancel() { return cts.IsCancellationRequested; }

        /// <summary>Waits for Done, as Grinder waits on its event.</summary>
        public void Wait() { done.WaitOne(); }
    }
}
