/*
 * Exposes to COM a wrapper that holds one Word Application, opens an input document in it, hands
 * that document to WordTranslator for translation, saves the result in a format chosen from the
 * output name, and can reopen the result. Init or the g_wdApplication setter must supply the
 * instance before TranslateWordDocumet runs; otherwise the first use of it throws and the outcome
 * is reported as a failure. TranslateWordDocumet shares m_strSourceFiles and m_bNoquit with
 * OnDocumentBeforeClose, so closing the working document is cancelled while a translation runs.
 * Term quits Word only when no document is left open, and UnregisterClass removes the ProgID
 * registry entries when COM registration is undone.
 */
using System;
using System.Reflection;
using K28XlateHelper;
using Microsoft.Office.Interop;
using Microsoft.Office.Interop.Word;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using WdNewDocumentType = Microsoft.Office.Interop.Word.WdNewDocumentType;
using WdProtectionType = Microsoft.Office.Interop.Word.WdProtectionType;
using WdSaveFormat = Microsoft.Office.Interop.Word.WdSaveFormat;
using WdSaveOptions = Microsoft.Office.Interop.Word.WdSaveOptions;
using WdViewType = Microsoft.Office.Interop.Word.WdViewType;

namespace SupportOffice {
    [ComVisible(true)]
    [ProgId("K28SupportWord.SupportWordClass")]
    [Guid("43CBB69A-7158-407B-A947-A8C2FE7A63D5")]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class SupportWordClass : _SupportWordClass {
        /// <summary>
        /// The one Word instance used by every method. It is null until Init or the property setter
        /// supplies one, and Term clears it.
        /// </summary>
        private Microsoft.Office.Interop.Word.Application _g_wdApplication;
        /// <summary>
        /// Full name of the working document, compared by OnDocumentBeforeClose and passed to
        /// HideTranslateDocument. It starts as the input path and becomes the new document's
        /// FullName when a protected input is copied.
        /// </summary>
        private string m_strSourceFiles;
        /// <summary>
        /// True from the start of a translation until the final close. While it is set, closing the
        /// document named by m_strSourceFiles is cancelled.
        /// </summary>
        private bool m_bNoquit;

        /// <summary>
        /// A non-null value is passed to SubscribeToWordEvents as it is stored. A null value only
        /// clears the reference.
        /// </summary>
        [DispId(1073938435)]
        public Microsoft.Office.Interop.Word.Application g_wdApplication {
            get => _g_wdApplication;
            set {
                _g_wdApplication = value;
                if (_g_wdApplication != null) {
                    SubscribeToWordEvents(_g_wdApplication);
                }
            }
        }

        /// <summary>
        /// Creates Word by its ProgID if no instance is held. Reading Version acts as a liveness
        /// probe. If the call fails, for example because the held instance has died, a fresh
        /// instance is created and subscribed. A failure in that second creation propagates to the
        /// caller.
        /// </summary>
        [DispId(1610809344)]
        public void Init() {
            try {
                if (_g_wdApplication == null) {
                    _g_wdApplication = (Microsoft.Office.Interop.Word.Application)Microsoft.VisualBasic.Interaction.CreateObject("Word.Application");
                    SubscribeToWordEvents(_g_wdApplication);
                }
                _ = _g_wdApplication.Version;
            }
            catch (Exception ex) {
                // The dead reference is dropped before the second CreateObject, so if that call
                // also throws, the field stays null and IsWord reports false.
                _g_wdApplication = null;
                _g_wdApplication = (Microsoft.Office.Interop.Word.Application)Microsoft.VisualBasic.Interaction.CreateObject("Word.Application");
                SubscribeToWordEvents(_g_wdApplication);
            }
        }

        /// <summary>
        /// Quits Word without saving only if it holds no open documents, so a session with the
        /// user's documents or a reopened output keeps running. After the check the reference is
        /// released whether or not Word was quit, and exceptions are swallowed.
        /// </summary>
        [DispId(1610809345)]
        public void Term() {
            try {
                if (_g_wdApplication != null) {
                    if (_g_wdApplication.Documents.Count == 0) {
                        _g_wdApplication.Quit(WdSaveOptions.wdDoNotSaveChanges);
                    }
                    _g_wdApplication = null;
                }
            }
            catch (Exception ex) {
            }
        }

        /// <summary>
        /// Reports only whether a reference is held, not whether Word still responds. Init is the
        /// method that probes liveness.
        /// </summary>
        [DispId(1610809346)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        public bool IsWord() {
            return _g_wdApplication != null;
        }

        /// <summary>
        /// Engine pair, preference and progress object are stored in SupportCommonModule before any
        /// check. bOnline is passed to RALNONOTrans as 1 or 0, and the finally block reports the
        /// outcome through Done on every path.
        /// </summary>
        [DispId(1610809347)]
        public void TranslateWordDocumet(object xlateHelper, ref string sInputName, ref string sOutputName,
            ref string sEnginePair, ref string sEnginePref, ref object pProgress,
            ref bool bOpen, ref bool bOnline) {
            Microsoft.Office.Interop.Word.Application wdApplication = null;
            Microsoft.Office.Interop.Word.Document document1 = null;
            Microsoft.Office.Interop.Word.Document document2 = null;
            bool succeeded = false;
            SupportCommonModule.SetCurrentEnginePair(sEnginePair);
            SupportCommonModule.SetCurrentEnginePref(sEnginePref);
            SupportCommonModule.SetProgressObject(pProgress);
            try {
                // With an empty input or output name nothing is opened, and the finally block
                // calls Done(false).
                if (string.IsNullOrEmpty(sInputName) || string.IsNullOrEmpty(sOutputName))
                    return;

                int onlineMode = bOnline ? 1 : 0;

                // The input path is recorded and the guard raised before the document opens, so
                // OnDocumentBeforeClose recognises the working document and cancels any close of
                // it during translation.
                m_strSourceFiles = sInputName;
                m_bNoquit = true;

                SupportCommonModule.InitializeRalnonoComponent(xlateHelper);

                wdApplication = _g_wdApplication;
                ((dynamic)wdApplication.WordBasic).DisableAutoMacros();

                object name = sInputName;
                object missing1 = System.Type.Missing;
                object missing2 = System.Type.Missing;
                // Opens the input with AddToRecentFiles set to false, which is the fourth
                // positional argument of Documents.Open.
                object addToRecentFiles = false;
                object missing3 = System.Type.Missing;
                object missing4 = System.Type.Missing;
                object missing5 = System.Type.Missing;
                object missing6 = System.Type.Missing;
                object missing7 = System.Type.Missing;
                object missing8 = System.Type.Missing;
                object missing9 = System.Type.Missing;
                object missing10 = System.Type.Missing;
                object missing11 = System.Type.Missing;
                object missing12 = System.Type.Missing;
                object missing13 = System.Type.Missing;
                object missing14 = System.Type.Missing;
                document1 = wdApplication.Documents.Open(ref name, ref missing1, ref missing2, ref addToRecentFiles, ref missing3, ref missing4, ref missing5, ref missing6, ref missing7, ref missing8, ref missing9, ref missing10, ref missing11, ref missing12, ref missing13, ref missing14);
                // Switches the document's window to normal view before its characters are counted
                // and translated.
                document1.ActiveWindow.View.Type = WdViewType.wdNormalView;

                // A protected document is not translated in place. Its whole content is copied
                // through the clipboard into a new blank document, the original is closed unsaved,
                // and from then on document1 names the copy.
                if (document1.ProtectionType != WdProtectionType.wdNoProtection) {
                    Selection selection = wdApplication.Selection;
                    selection.WholeStory();
                    selection.Copy();

                    object missing15 = System.Type.Missing;
                    object missing16 = System.Type.Missing;
                    object newDocument = WdNewDocumentType.wdNewBlankDocument;
                    object missing17 = System.Type.Missing;
                    document2 = wdApplication.Documents.Add(ref missing15, ref missing16, ref newDocument, ref missing17);
                    // The tracked name moves to the new document before the original is closed.
                    // Otherwise OnDocumentBeforeClose would match the original's name while
                    // m_bNoquit is true and cancel that close.
                    m_strSourceFiles = document2.FullName;

                    document2.Select();
                    document2.Activate();

                    object originalSaveChanges = WdSaveOptions.wdDoNotSaveChanges;
                    object missing19 = System.Type.Missing;
                    object missing20 = System.Type.Missing;
                    document1.Close(ref originalSaveChanges, ref missing19, ref missing20);
                    document1 = null;
                    document1 = document2;

                    try {
                        object rangeStart = 0;
                        object rangeEnd = 0;
                        // Pastes at the start of the empty copy, at the range from 0 to 0. A
                        // failed paste is ignored, and translation goes on with whatever the copy
                        // holds.
                        document1.Range(ref rangeStart, ref rangeEnd).Paste();
                    }
                    catch (Exception ex) {
                    }
                }

                // The noted total is the body character count plus the characters counted in
                // shapes. For example, 1,200 body characters and 50 in shapes give 1,250.
                SupportCommonModule.NoteTotalSize(document1.Characters.Count + WordTranslator.CountShapesCharacters(document1));
                // Only a true result from RALNONOTrans leads to a save. With false, the document
                // is closed unsaved below and no output file is written.
                succeeded = WordTranslator.RALNONOTrans(xlateHelper, wdApplication, document1, WordTranslator.ralnonoOverWrite, onlineMode);

                if (succeeded) {
                    // The format is chosen from the last four characters of the output name,
                    // compared case-insensitively. For example, "out.DOCX" gives "DOCX" and maps
                    // to wdFormatXMLDocument. Any other ending, such as ".doc", falls back to
                    // wdFormatDocumentDefault. A name shorter than four characters makes Substring
                    // throw, and the outer catch reports that as a failure.
                    string outputExtension = sOutputName.Substring(sOutputName.Length - 4);
                    WdSaveFormat wdSaveFormat;
                    if (string.Compare(outputExtension, "docx", true) == 0)
                        wdSaveFormat = WdSaveFormat.wdFormatXMLDocument;
                    else if (string.Compare(outputExtension, "docm", true) == 0)
                        wdSaveFormat = WdSaveFormat.wdFormatXMLDocumentMacroEnabled;
                    else
                        wdSaveFormat = WdSaveFormat.wdFormatDocumentDefault;

                    // Version is a string such as "16.0" converted to a number. At 12.0 or later
                    // the chosen format is passed to SaveAs2; below that only the file name is
                    // passed and Word picks the format.
                    double ver = Convert.ToDouble(wdApplication.Version);
                    if (ver >= 12.0) {
                        name = sOutputName;
                        object format = wdSaveFormat;
                        missing1 = System.Type.Missing;
                        missing2 = System.Type.Missing;
                        missing3 = System.Type.Missing;
                        missing4 = System.Type.Missing;
                        missing5 = System.Type.Missing;
                        missing6 = System.Type.Missing;
                        missing7 = System.Type.Missing;
                        missing8 = System.Type.Missing;
                        missing9 = System.Type.Missing;
                        missing10 = System.Type.Missing;
                        missing11 = System.Type.Missing;
                        missing12 = System.Type.Missing;
                        missing13 = System.Type.Missing;
                        missing14 = System.Type.Missing;
                        object missing15 = System.Type.Missing;
                        object missing16 = System.Type.Missing;
                        object missing17 = System.Type.Missing;
                        document1.SaveAs2(ref name, ref format, ref missing1, ref missing2, ref missing3, ref missing4, ref missing5, ref missing6, ref missing7, ref missing8, ref missing9, ref missing10, ref missing11, ref missing12, ref missing13, ref missing14, ref missing15);
                    } else {
                        object fileName = sOutputName;
                        object missing19 = System.Type.Missing;
                        object missing20 = System.Type.Missing;
                        object missing21 = System.Type.Missing;
                        object missing22 = System.Type.Missing;
                        object missing23 = System.Type.Missing;
                        object missing24 = System.Type.Missing;
                        object missing25 = System.Type.Missing;
                        object missing26 = System.Type.Missing;
                        object missing27 = System.Type.Missing;
                        object missing28 = System.Type.Missing;
                        object missing29 = System.Type.Missing;
                        object missing30 = System.Type.Missing;
                        object missing31 = System.Type.Missing;
                        object missing32 = System.Type.Missing;
                        object missing33 = System.Type.Missing;
                        object missing34 = System.Type.Missing;
                        object missing35 = System.Type.Missing;
                        document1.SaveAs2(ref fileName, ref missing19, ref missing20, ref missing21, ref missing22, ref missing23, ref missing24, ref missing25, ref missing26, ref missing27, ref missing28, ref missing29, ref missing30, ref missing31, ref missing32, ref missing33, ref missing34);
                    }
                }

                // The guard is lowered before the final close so OnDocumentBeforeClose lets the
                // working document close. The translated text survives only in the file saved
                // above.
                m_bNoquit = false;
                object saveChanges = WdSaveOptions.wdDoNotSaveChanges;
                object missing37 = System.Type.Missing;
                object missing38 = System.Type.Missing;
                document1.Close(ref saveChanges, ref missing37, ref missing38);
                document1 = null;

                // The saved output is reopened, added to the recent-files list and visible, with
                // Word made visible, only when the caller asks for it.
                if (bOpen) {
                    wdApplication.Visible = true;
                    object fileName = sOutputName;
                    object missing39 = System.Type.Missing;
                    object missing40 = System.Type.Missing;
                    object addOutputToRecentFiles = true;
                    object missing41 = System.Type.Missing;
                    object missing42 = System.Type.Missing;
                    object missing43 = System.Type.Missing;
                    object missing44 = System.Type.Missing;
                    object missing45 = System.Type.Missing;
                    object missing46 = System.Type.Missing;
                    object missing47 = System.Type.Missing;
                    object visible = true;
                    object missing48 = System.Type.Missing;
                    object missing49 = System.Type.Missing;
                    object missing50 = System.Type.Missing;
                    object missing51 = System.Type.Missing;
                    // The reopened document is not stored, so nothing in this method refers to it
                    // afterwards, and Term will not quit Word while it stays open.
                    wdApplication.Documents.Open(ref fileName, ref missing39, ref missing40, ref addOutputToRecentFiles, ref missing41, ref missing42, ref missing43, ref missing44, ref missing45, ref missing46, ref missing47, ref visible, ref missing48, ref missing49, ref missing50, ref missing51);
                }
            }
            catch (Exception ex) {
                // A failure to translate or save is reported as such, and a document still open is
                // closed without saving, so that Term can quit Word.
                succeeded = false;
                m_bNoquit = false;
                try {
                    object saveChanges = WdSaveOptions.wdDoNotSaveChanges;
                    object missing52 = System.Type.Missing;
                    object missing53 = System.Type.Missing;
                    // document1 is null if the failure came before the open or after the final
                    // close, and then the close is skipped. An error while closing is ignored.
                    document1?.Close(ref saveChanges, ref missing52, ref missing53);
                }
                catch (Exception) {
                }
            }
            finally {
                // Runs on every path, including the early return for empty names and caught
                // exceptions, so the close guard is always released and Done always reports the
                // outcome.
                m_bNoquit = false;
                document1 = null;
                // Releases the translation component and then reports succeeded through Done.
                // These calls run after the guard is lowered and document1 is cleared.
                SupportCommonModule.TerminateRalnonoComponent();
                SupportCommonModule.Done(succeeded);
            }
        }

        /// <summary>
        /// Its parameters match Word's DocumentBeforeClose event, where setting Cancel to true
        /// keeps the document open. Only the tracked document is held open, and only while
        /// m_bNoquit is true. Its windows are hidden, and then either Word itself is hidden or a
        /// warning message box is shown. Other documents close normally.
        /// </summary>
        private void OnDocumentBeforeClose(Microsoft.Office.Interop.Word.Document Doc, ref bool Cancel) {
            string fullName = Doc.FullName;
            // The full name is compared with ==, which is ordinal and case-sensitive, so a path
            // that differs only in letter case does not match.
            if (!(m_bNoquit && m_strSourceFiles == fullName))
                return;
            foreach (Microsoft.Office.Interop.Word.Window window in Doc.Windows)
                window.Visible = false;
            Cancel = true;

            // A count of 1 means the hidden working document is the only one open, so Word is
            // hidden as a whole. With other documents open, the warning box is shown instead.
            if (_g_wdApplication.Documents.Count == 1) {
                _g_wdApplication.Visible = false;
            } else {
                System.Windows.Forms.MessageBox.Show("翻訳処理のためMicrosoft Wordを起動しています。\r\nMicrosoft Wordを閉じるには、「終了」でなく「閉じる」を実行してください。", "コリャ英和！2026 ファイル翻訳 for Word", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }

        private void OnWindowActivate(Microsoft.Office.Interop.Word.Document Doc, Microsoft.Office.Interop.Word.Window Wn) {
            // Every window activation is passed on with the tracked name. m_strSourceFiles keeps
            // its last value after a translation ends, so later activations still carry it.
            WordTranslator.HideTranslateDocument(_g_wdApplication, Doc, Wn, m_strSourceFiles);
        }

        [ComUnregisterFunction]
        public static void UnregisterClass(string key) {
            try {
                // The key comes with its root, e.g. "HKEY_CLASSES_ROOT\CLSID\{...}"; it is opened
                // under ClassesRoot without it.
                using (RegistryKey registryKey = Registry.ClassesRoot.OpenSubKey(key.Replace(@"HKEY_CLASSES_ROOT\", ""), true))
                    registryKey?.DeleteValue("VersionIndependentProgID", false);
                // The versioned ProgID appends the assembly's major version. For example, assembly
                // version 3.1 gives the plain ProgID followed by ".3".
                string major = Assembly.GetExecutingAssembly().GetName().Version.Major.ToString();
                string versionProgId = "K28SupportWord.SupportWordClass." + major;
                string progId = "K28SupportWord.SupportWordClass";
                Registry.ClassesRoot.DeleteSubKeyTree(progId, false);
                Registry.ClassesRoot.DeleteSubKeyTree(versionProgId, false);
            }
            catch {}
        }
    }
}
