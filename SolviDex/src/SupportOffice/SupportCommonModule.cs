/*
 * Holds process-wide static state, namely the imported XlateHelper, a late-bound progress object
 * and the current engine pair and preference strings, and routes translation and progress calls
 * through it. InitializeRalnonoComponent must run before SyncTranslate or GetSharedFontName,
 * because those use the helper without a null check. A missing helper therefore surfaces as an
 * error message box rather than an exception. Progress calls are forwarded only after a progress
 * object has been set.
 */
using System;
using System.Windows.Forms;

namespace SupportOffice
{
    public static class SupportCommonModule
    {
        /// <summary>
        ///  導入されたXlateHelperを保持する変数
        /// </summary>
        private static SolviDex.XlateHelper pHelp;
        /// <summary>
        /// 通知オブジェクト
        /// </summary>
        private static dynamic g_Progress;
        /// <summary>
        /// 言語ペア格納用
        /// </summary>
        private static string g_EnginePair;
        /// <summary>
        /// エンジン設定格納用
        /// </summary>
        private static string g_EnginePref;

        /// <summary>
        /// 導入されたXlateHelperを変数に取得
        /// </summary>
        /// <param name="helper">導入されたXlateHelper</param>
        public static void InitializeRalnonoComponent(object helper)
        {
            try
            {
                // For an object of another type the as cast yields null instead of throwing, so
                // the catch is not reached and pHelp is left null.
                pHelp = helper as SolviDex.XlateHelper;
            }
            catch (Exception ex)
            {
                AddInErr(ex, "InitializeRalnonoComponent");
            }
        }

        /// <summary>
        /// 導入されたXlateHelperを終了
        /// </summary>
        public static void TerminateRalnonoComponent()
        {
            pHelp = null;
        }

        /// <summary>
        /// 言語ペアを取得
        /// </summary>
        public static string GetCurrentEnginePair()
        {
            return g_EnginePair;
        }

        /// <summary>
        /// エンジン設定を取得
        /// </summary>
        public static string GetCurrentEnginePref()
        {
            return g_EnginePref;
        }

        /// <summary>
        /// 通知オブジェクトを設定
        /// </summary>
        public static void SetProgressObject(object progress)
        {
            g_Progress = progress;
        }

        /// <summary>
        /// 言語ペアを変更
        /// </summary>
        public static void SetCurrentEnginePair(string enginePair)
        {
            g_EnginePair = enginePair;
        }

        /// <summary>
        /// エンジン設定を変更
        /// </summary>
        public static void SetCurrentEnginePref(string enginePref)
        {
            g_EnginePref = enginePref;
        }

        /// <summary>
        /// 翻訳実行
        /// </summary>
        public static string SyncTranslate(string srcText, string enginePair, string enginePref, int nNMTFlag)
        {
            try
            {
                if (!string.IsNullOrEmpty(srcText))
                {
                    // Any positive flag takes the engine-pair path; zero or a negative flag uses
                    // SyncTranslateForWord, which ignores enginePair and enginePref.
                    if (nNMTFlag > 0)
                    {
                        return pHelp.SyncGCTranslate(enginePair, enginePref, srcText);
                    }
                    else
                    {
                        return pHelp.SyncTranslateForWord(srcText);
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                // The error is shown and an empty string returned, so a caller can't tell a
                // failure from empty input by the result alone.
                AddInErr(ex, "SyncTranslate");
                return string.Empty;
            }
        }

        /// <summary>
        /// 指定の言語ペアのフォント名を取得
        /// </summary>
        public static bool GetSharedFontName(ref string srcFont, ref string dstFont)
        {
            try
            {
                bool bGet = false;
                string src = "";
                string dst = "";
                // Uses the stored pair rather than a parameter, so null is passed until
                // SetCurrentEnginePair has been called.
                pHelp.GetDefaultFontName(GetCurrentEnginePair(), out src, out dst);
                srcFont = src;
                dstFont = dst;
                // Returns true only when both names are non-empty, and the ref arguments are
                // overwritten even when empty names give false.
                if (!string.IsNullOrEmpty(srcFont) && !string.IsNullOrEmpty(dstFont))
                {
                    bGet = true;
                }
                return bGet;
            }
            catch (Exception ex)
            {
                AddInErr(ex);
                return false;
            }
        }

        public static void NoteTotalSize(long totalSize)
        {
            if (g_Progress != null)
            {
                // Dynamic dispatch resolves the member at run time, and the cast wraps in an
                // unchecked context: 3,000,000,000 becomes -1,294,967,296.
                g_Progress.NoteTotalSize((Int32)totalSize);
            }
        }

        public static void NoteProcessed(long sizeProcessed)
        {
            if (g_Progress != null)
            {
                g_Progress.NoteProcessed((Int32)sizeProcessed);
            }
        }

        public static void Done(bool bTranslate)
        {
            if (g_Progress != null)
            {
                g_Progress.Done(bTranslate);
            }
        }

        public static bool IsCancel()
        {
            bool bIsCancel = false;
            // Pumps pending window messages first so a cancel click can be handled before the flag
            // is read; this can re-enter other event handlers.
            System.Windows.Forms.Application.DoEvents();

            if (g_Progress != null)
            {
                bIsCancel = (g_Progress.IsCancel() == true);
            }
            return bIsCancel;
        }

        /// <summary>
        /// Shows the product name, the caller's context text, the exception's HResult and its
        /// message, and blocks until the user dismisses the box.
        /// </summary>
        public static void AddInErr(Exception ex, string desc = "")
        {
            var appTitle = Application.ProductName;
            MessageBox.Show(string.Format("An error occurred in the SupportCommonModule named '{0}'.\r\n{1}\r\nError #: {2}\r\n{3}", appTitle, desc, ex.HResult, ex.Message),
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
