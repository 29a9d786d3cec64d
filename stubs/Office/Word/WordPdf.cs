// Stand-in for Word's PDF import (Documents.Open of a PDF) and export (ExportAsFixedFormat as PDF):
// Office is not rebuilt; the in-memory Word hands the work to Debian's tools: pdftotext
// (poppler-utils) reads the text of a PDF, LibreOffice (headless) writes the document's text as a
// PDF.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace OfficeStandIn.Word
{
    internal static class WordPdf
    {
        /// <summary>A PDF starts with "%PDF-", whatever its name.</summary>
        internal static bool IsPdf(string path)
        {
            var head = new byte[5];
            using (var stream = File.OpenRead(path))
                return stream.Read(head, 0, 5) == 5 && Encoding.ASCII.GetString(head) == "%PDF-";
        }

        /// <summary>The PDF's text, a line a paragraph; page breaks and blank lines at the end are dropped.</summary>
        internal static string ReadText(string path)
        {
            string dir = TempDir();
            try {
                string text = Path.Combine(dir, "text.txt");
                Run("pdftotext", "-enc UTF-8 " + Quote(path) + " " + Quote(text));
                return File.ReadAllText(text, Encoding.UTF8).Replace("\f", "").TrimEnd('\n');
            }
            finally {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>Writes fileText (a line a paragraph) as the PDF path.</summary>
        internal static void Write(string path, string fileText)
        {
            string dir = TempDir();
            try {
                string text = Path.Combine(dir, "text.txt");
                File.WriteAllText(text, fileText, new UTF8Encoding(false));
                Run("soffice", "--headless --infilter=\"Text (encoded):UTF8\" --convert-to pdf --outdir " + Quote(dir) + " " + Quote(text));
                string pdf = Path.Combine(dir, "text.pdf");
                if (!File.Exists(pdf)) throw new COMException("LibreOffice wrote no PDF for " + path);
                File.Copy(pdf, Path.GetFullPath(path), true);
            }
            finally {
                Directory.Delete(dir, true);
            }
        }

        private static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "WordPdf-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static string Quote(string path) { return "\"" + Path.GetFullPath(path) + "\""; }

        private static void Run(string program, string arguments)
        {
            var info = new ProcessStartInfo(program, arguments) {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (Process process = Process.Start(info)) {
                process.StandardOutput.ReadToEndAsync();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new COMException(program + " failed (" + process.ExitCode + "): " + error.Trim());
            }
        }
    }
}
