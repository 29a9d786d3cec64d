/*
 * Converts between PDF and Word by driving a hidden Word instance through Office interop.
 * ConvertToTargetFormat chooses the output path and hands it to
 * ActionConvertDisableConvertPdfWarningReghelper. That method sets Word's DisableConvertPdfWarning
 * value to 1 around ConvertTargetFormat, which opens the file, saves or exports it, and quits
 * Word. Failures come back as exception message strings rather than thrown exceptions. Term,
 * CancelTranslate and TranslatePDFDocumet only set or reset instance fields.
 */
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SelraNix.Interfaces;
using TransCommonLibrary;
using MSWord = Microsoft.Office.Interop.Word;
using Word = Microsoft.Office.Interop.Word;
using Office = Microsoft.Office.Core;
 
namespace SupportPDF
{
    /// <summary>
    /// A fixed GUID and ProgId register the class for COM, and ClassInterfaceType.None means COM
    /// clients reach it only through ISupportPDFInterface.
    /// </summary>
    [ComVisible(true)]
    [Guid("9E4FB73B-3CD4-42E6-A34F-F49AB6E326F1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("K28SupportPDF.SupportPDFClass")]
    public class SupportPDFClass : ISupportPDFInterface
    {
        private string m_languagePair;

        private string m_languageSource;

        private string m_languageTarget;

        private string m_styleName;

        private object m_progress;
        /// <summary>
        /// Holds the progress object passed to the most recent TranslatePDFDocumet or
        /// ConvertToTargetFormat call.
        /// </summary>
        private object fGrinderProgress;


        private string m_strSourceFile;

        private string m_strOutFile;

        private bool m_bOpend;

        private bool m_bOnline;
        private int totalsize = 0;
        private StringBuilder OutString = null;
        private bool IsCanceled = false;
        private int count = 0;
        /// <summary>
        /// While false, every MessageBox trace in this class is skipped.
        /// </summary>
        private bool DEBUG = false;

        private bool GetChild = true;
        private Encoding enc = Encoding.Default;

        public SupportPDFClass()
        {
         if (DEBUG)
            {
                MessageBox.Show("SupportXmlClass()");
            }

        }

        /// <summary>
        /// Puts totalsize, GetChild and the cancel flag back to their initial values so the same
        /// instance can be reused.
        /// </summary>
        public void Term()
        {
            if (DEBUG)
            {
                MessageBox.Show("Term()");
            }
            totalsize = 0;
            GetChild = true;
            IsCanceled = false;
        }

        /// <summary>
        /// Stores pProgress; none of the other parameters are read here.
        /// </summary>
        public void TranslatePDFDocumet(string sInputName, string sOutputName, string sEnginePair, string sEnginePref, object pProgress, bool bOpen)
        {
            fGrinderProgress = pProgress;

            if (DEBUG)
            {
                MessageBox.Show("TranslatePDFDocumet()");
            }
        }

        public bool CancelTranslate()
        {
            if (DEBUG)
            {
                MessageBox.Show("CancelTranslate()");
            }
            // Only raises the flag, and the method always reports success.
            IsCanceled = true;

            return true;
        }

        /// <summary>
        /// Grinder's entry point. sTargetFormat "PDF" converts the PDF sinputFile into a Word file
        /// in the product's temporary folder and leaves "&lt;Word file&gt;■■&lt;translated Word
        /// file&gt;" in the progress object's fHandleFile, so that Grinder translates the one into
        /// the other; sOutputFile is not written then. "Word" exports the Word file sinputFile as
        /// the PDF sOutputFile. A finished conversion is signalled with Done(true), which Grinder
        /// waits for. Returns null, or the error message (Done is then left to the caller).
        /// </summary>
        public string ConvertToTargetFormat(string sinputFile, string sOutputFile, string sTargetFormat, object pProgress)
        {
            fGrinderProgress = pProgress;
            IGrinderProgress progress = (IGrinderProgress)pProgress;

            // For a "Word" target the caller's sOutputFile is used directly. For "PDF", for
            // example, C:\in\report.pdf becomes <tmp>\report.docx and fHandleFile becomes
            // "<tmp>\report.docx■■<tmp>\report_translated.docx".
            string sConvertFile = sOutputFile;
            // string.Equals is ordinal and case-sensitive, so "pdf" does not match and goes down
            // the Word-to-PDF export path instead.
            if (sTargetFormat.Equals("PDF"))
            {
                string tmpPath = ProductTmpPath();
                // Creates the whole nested folder chain if it is missing and does nothing if it
                // exists, so SaveAs2 has a folder to write into.
                Directory.CreateDirectory(tmpPath);
                string name = Path.GetFileNameWithoutExtension(sinputFile);
                sConvertFile = Path.Combine(tmpPath, name + ".docx");
                progress.fHandleFile = sConvertFile + "■■" + Path.Combine(tmpPath, name + "_translated.docx");
            }

            // fHandleFile is set before converting, so it already holds the paths even when the
            // conversion fails.
            string ret_str = ActionConvertDisableConvertPdfWarningReghelper(sinputFile, sConvertFile, sTargetFormat);
            if (ret_str == null)
            {
                progress.Done(true);
            }
            return ret_str;
        }

        private enum eFileType
        {
            kInvalidType = -1,
            kCopyOnlyType = 0,
            kIgnoreType = 1,
            kTextType = 2,
            kHTMLType = 3,
            kLECEtoJWorkType = 4,
            kPDFType = 5,
            kDOCType = 6,
            kRTFType = 7,
            kXLSType = 8,
            kPPTType = 9,
            kTMXType = 10,
            kInMemoryBufferType = 11,
            kXMLType = 12
        }

        /// <summary>
        /// Each branch starts its own invisible Word with alerts off and macros force-disabled,
        /// then always quits and releases it in finally. Any target other than "PDF" is treated as
        /// Word-to-PDF. Returns null on success or the caught exception's message.
        /// </summary>
        private string ConvertTargetFormat(string sInputFilepath, string sOutputFilePath, string sTarget)
        {
            string ret_str = null;
            if (sTarget.Equals("PDF"))
            {
                if (DEBUG)
                {
                    MessageBox.Show("ConvertToTargetFormat():\r\nPDF:");
                }

                var app = new Word.Application();
                app.Visible = false;
                app.DisplayAlerts = WdAlertLevel.wdAlertsNone; // 警告ダイアログを停止する
                app.AutomationSecurity = Office.MsoAutomationSecurity.msoAutomationSecurityForceDisable;
                try
                {
                    Word.Documents docs = app.Documents;
                    // ConfirmConversions false lets Word convert the PDF without asking which
                    // converter to use, and ReadOnly keeps the source file from being opened for
                    // writing.
                    Word._Document doc = docs.Open(sInputFilepath, ConfirmConversions: false, ReadOnly: true);
                    // wdFormatDocumentDefault writes a .docx, which matches the extension
                    // ConvertToTargetFormat gives sConvertFile.
                    doc.SaveAs2(sOutputFilePath, Word.WdSaveFormat.wdFormatDocumentDefault);
                    Object saveChanges = false;
                    Object originalFormat = Type.Missing;
                    Object routeDocument = Type.Missing;
                    // The converted copy was already written by SaveAs2, so the opened document is
                    // closed without saving anything back to the PDF.
                    doc.Close(ref saveChanges, ref originalFormat, ref routeDocument);

                    Thread.Sleep(500);
                    Console.WriteLine("PDFからWordへの変換が完了しました！");
                }
                catch (Exception ex)
                {
                    Console.WriteLine("エラー：" + ex.Message);
                    // If Open itself throws, no document exists and nothing is closed, but the
                    // finally block still quits Word.
                    ret_str = ex.Message;
                    if (DEBUG)
                    {
                        MessageBox.Show("ConvertToTargetFormat():\r\nPDF:エラー：" + ex.Message);
                    }
                }
                finally
                {
                    // Quit without saving so the hidden Word never prompts, then release the COM
                    // object so the Word process can exit (a Word that is no COM object has none).
                    Object saveChanges = false;
                    Object originalFormat = Type.Missing;
                    Object routeDocument = Type.Missing;
                    ((Word._Application)app).Quit(ref saveChanges, ref originalFormat, ref routeDocument);
                    if (Marshal.IsComObject(app)) Marshal.ReleaseComObject(app);
                }

            }
        else  {
                var app = new Word.Application();
                app.Visible = false;
                app.DisplayAlerts = WdAlertLevel.wdAlertsNone; // 警告ダイアログを停止する
                app.AutomationSecurity = Office.MsoAutomationSecurity.msoAutomationSecurityForceDisable;

                try
                {

                    Word.Documents docs = app.Documents;
                    Word._Document doc = docs.Open(sInputFilepath,ReadOnly: true);

                    // The arguments, in order, mean: do not open the PDF after export, optimize
                    // for print, export the whole document (so From/To 1 are not used), content
                    // only, no document properties, keep IRM, no bookmarks, write structure tags,
                    // bitmap fonts that cannot be embedded, and not PDF/A.
                    doc.ExportAsFixedFormat(sOutputFilePath,
                                WdExportFormat.wdExportFormatPDF,
                                false,
                                WdExportOptimizeFor.wdExportOptimizeForPrint,
                                WdExportRange.wdExportAllDocument,
                                1,
                                1,
                                WdExportItem.wdExportDocumentContent,
                                false,
                                true,
                                WdExportCreateBookmarks.wdExportCreateNoBookmarks,
                                true,
                                true,
                                false,
                                Type.Missing
                            );

                    Object saveChanges = false;
                    Object originalFormat = Type.Missing;
                    Object routeDocument = Type.Missing;
                    doc.Close(ref saveChanges, ref originalFormat, ref routeDocument);

                    Thread.Sleep(500);
                    Console.WriteLine("WordからPDFへの変換が完了しました！");

                }
                catch (Exception ex)
                {
                    Console.WriteLine("エラー：" + ex.Message);
                    // Unlike the PDF branch, no debug message is shown here.
                    ret_str = ex.Message;

                }
                finally
                {

                    // Same unsaved quit and COM release as the PDF branch, so Word exits whether
                    // or not the export succeeded.
                    Object saveChanges = false;
                    Object originalFormat = Type.Missing;
                    Object routeDocument = Type.Missing;
                    ((Word._Application)app).Quit(ref saveChanges, ref originalFormat, ref routeDocument);
                    if (Marshal.IsComObject(app)) Marshal.ReleaseComObject(app);

                }

            }

            return ret_str;

        }

        /// <summary>
        /// Worked cases: a value of 0 is set to 1, the conversion runs, and the value goes back to
        /// 0. A missing or non-DWORD value (-1) is created as 1 and ends as 0, so the value is left
        /// in place rather than removed. A value of 1, or any other number, is left untouched.
        /// </summary>
        private string ActionConvertDisableConvertPdfWarningReghelper(string sInputFilepath, string sOutputFilePath, string sTarget)
        {
            int test_reg = RegHelper.GetRegistryValue();

            bool resume_reg = false;
            if (test_reg == 0)
            {
                RegHelper.SetRegistryValue(1);
                resume_reg = true;

            }
            else if (test_reg == -1)
            {
                RegHelper.CreateRegistryKey(1);
                resume_reg = true;
            }

            // ConvertTargetFormat catches conversion exceptions itself, so a failed conversion
            // still reaches the restore step below.
            string ret_str = ConvertTargetFormat(sInputFilepath, sOutputFilePath, sTarget);

            if (resume_reg)
            {
                RegHelper.SetRegistryValue(0);

            }

            return ret_str;

        }

        /// <summary>
        /// PRODUCTNAME contains a backslash, so this yields
        /// ApplicationData\DalleTia_Corp\Korya2026\28.0\Grinder.
        /// </summary>
        private string ProductTmpPath()
        {
            string productName = CommonVariables.PRODUCTNAME;
            string subpath = Path.Combine(productName, "Grinder");

            // ApplicationData is the current user's roaming application-data folder.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DalleTia_Corp", subpath);
        }

        [ComUnregisterFunction()]
        public static void UnregisterClass(string key)
        {
            try
            {
                using (var classKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(key.Replace(@"HKEY_CLASSES_ROOT\", ""), true))
                {
                    classKey?.DeleteValue("VersionIndependentProgID", false);
                }
                string major = Assembly.GetExecutingAssembly().GetName().Version.Major.ToString();
                string keyMajor = "K28SupportPDF.SupportPDFClass." + major;
                string keyProgId = "K28SupportPDF.SupportPDFClass";

                // 完全クリア
                Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(keyProgId, false);
                Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(keyMajor, false);
            }
            catch { }
        }

    }
}
