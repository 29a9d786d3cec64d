/*
 * Exposes a COM class that drives one PowerPoint instance to translate a presentation file and
 * save the result. Init creates the instance and Term quits it. TranslatePowerPointDocumet needs
 * Init to have run first, since it uses the stored instance without creating one. Each translation
 * sets the shared progress and engine settings, opens the input, counts shapes for progress,
 * translates in overwrite mode, saves, closes, and may reopen the output for the user, reporting
 * the outcome once through Done. UnregisterClass removes the ProgID registry entries when the
 * assembly is unregistered.
 */
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Win32;
using Microsoft.Office.Core;
using System;
using System.Runtime.InteropServices;
using System.Reflection;

namespace SupportOffice
{
    [ComVisible(true)]
    [Guid("5977D514-0DB0-40C7-909D-389023B503DA")]
    [ProgId("K28SupportPPT.SupportPPTClass")]
    [ClassInterface(ClassInterfaceType.None)]
    public class SupportPPTClass : _SupportPPTClass
    {
        #region COM登録

        /// <summary>
        /// Removes the VersionIndependentProgID value under the given class key, then deletes the
        /// plain ProgID tree and the one suffixed with the assembly's major version. Missing keys
        /// are ignored, and any failure is swallowed.
        /// </summary>
        [ComUnregisterFunction]
        public static void UnregisterClass(string key)
        {
            try
            {
                using (RegistryKey rk = Registry.ClassesRoot.OpenSubKey(key.Replace(@"HKEY_CLASSES_ROOT\", ""), true))
                {
                    rk?.DeleteValue("VersionIndependentProgID", false);
                }

                string version = Assembly.GetExecutingAssembly().GetName().Version.Major.ToString();
                string versionKey = "K28SupportPPT.SupportPPTClass." + version;
                string currentKey = "K28SupportPPT.SupportPPTClass";

                Registry.ClassesRoot.DeleteSubKeyTree(currentKey, false);
                Registry.ClassesRoot.DeleteSubKeyTree(versionKey, false);
            }
            catch
            {
            }
        }

        #endregion

        #region インターフェイスの実装

        /// <summary>
        /// Shared by all calls on this object; null until Init succeeds and again after Term.
        /// </summary>
        private Application g_ppApplication;
        private string m_strSourceFiles;

        [DispId(0x60030000)]
        public void Init()
        {
            try
            {
                // Repeat calls reuse the existing instance; a failure to start PowerPoint is
                // swallowed, leaving the field null and IsPowerPoint false.
                if (g_ppApplication == null)
                {
                    g_ppApplication = new Application();
                }
            }
            catch
            {
            }
        }
        [DispId(0x60030001)]
        public void Term()
        {
            try
            {
                if (g_ppApplication != null)
                {
                    // Quits the whole application, including any output presentation that was
                    // reopened for the user.
                    g_ppApplication.Quit();
                    g_ppApplication = null;
                }
            }
            catch
            {
            }
        }
        [DispId(0x60030002)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        public bool IsPowerPoint()
        {
            return g_ppApplication != null;
        }
        /// <summary>
        /// The parameters are ref for the COM signature, but none are written back. If Init has not
        /// run, ppApplication is null, and the first Presentations access throws into the catch,
        /// which reports Done(false).
        /// </summary>
        [DispId(0x60030003)]
        public void TranslatePowerPointDocumet(
            object xlateHelper, ref string sInputName,
            ref string sOutputName, ref string sEnginePair, ref string sEnginePref, ref object pProgress, ref bool bOpen, ref bool bOnline)
        {
            bool bRet = false;
            var ppApplication = g_ppApplication;
            Presentation ppFileRead = null;

            try
            {
                SupportCommonModule.SetProgressObject(pProgress);
                SupportCommonModule.SetCurrentEnginePair(sEnginePair);
                SupportCommonModule.SetCurrentEnginePref(sEnginePref);

                // With an empty input or output name nothing is opened, yet cleanup still runs and
                // Done reports false.
                if (!string.IsNullOrEmpty(sInputName) && !string.IsNullOrEmpty(sOutputName))
                {
                    int nNMTFlag = bOnline ? 1 : 0;
                    m_strSourceFiles = sInputName;

                    SupportCommonModule.InitializeRalnonoComponent(xlateHelper);

                    // Opened read-write as an untitled copy with no window, so the source file is
                    // not written; the result goes to sOutputName through SaveAs.
                    ppFileRead = ppApplication.Presentations.Open(sInputName,
                        MsoTriState.msoFalse,
                        MsoTriState.msoTrue,
                        MsoTriState.msoFalse);

                    Slides sldSet = ppFileRead.Slides;
                    // The total is the number of top-level shapes, matching the single
                    // NoteProcessed call per shape in the translator.
                    long count = 0;
                    foreach (Slide slide in sldSet)
                    {
                        Shapes shs = slide.Shapes;
                        count += shs.Count;
                    }
                    SupportCommonModule.NoteTotalSize(count);

                    bRet = PowerPointTranslator.XlateSelected(ppFileRead, PowerPointTranslator.conOverWrite, nNMTFlag);
                    // Saved only when every shape succeeded; a cancelled or failed run writes
                    // nothing.
                    if (bRet)
                        ppFileRead.SaveAs(sOutputName,
                            PpSaveAsFileType.ppSaveAsDefault, MsoTriState.msoTriStateMixed);
                    foreach (DocumentWindow wn in ppFileRead.Windows)
                    {
                        wn.Close();
                    }
                    ppFileRead.Close();
                    ppFileRead = null;

                    // Reopens the saved output in a visible window, only when it was saved.
                    if (bOpen && bRet)
                    {
                        ppApplication.Visible = Microsoft.Office.Core.MsoTriState.msoCTrue;
                        ppFileRead = ppApplication.Presentations.Open(sOutputName,
                            MsoTriState.msoFalse,
                            MsoTriState.msoFalse,
                            MsoTriState.msoTrue);
                    }
                }
                // Only drops the local reference; a reopened output presentation stays open in the
                // now visible instance.
                if (ppApplication != null)
                    ppFileRead = null;

                SupportCommonModule.TerminateRalnonoComponent();
                SupportCommonModule.Done(bRet);
            }
            catch (System.Exception err)
            {
                SupportCommonModule.AddInErr(err, "TranslatePowerPointDocumet");
                // The presentation still open when the work failed is closed so it does not stay
                // in the shared instance.
                try
                {
                    if (ppFileRead != null)
                        ppFileRead.Close();
                }
                catch
                {
                }
                SupportCommonModule.TerminateRalnonoComponent();
                SupportCommonModule.Done(false);
            }
        }
        #endregion
    }

}
