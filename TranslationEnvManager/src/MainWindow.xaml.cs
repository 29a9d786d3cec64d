/*
 * Implements the COM object that clients use to open a settings dialog, and the dialog itself,
 * which toggles the technical and user dictionaries of two translation engines. KoryaApplet
 * methods run their work on the UI thread through UIEnvironment.Dispatcher and act on the
 * MainWindow stored there. MainWindow reads the stored flags when it is constructed. On OK it
 * writes them only if they changed: SetEnv first rebuilds each engine's dictionary list and writes
 * its style, then stores UseTD and UseUD. Preferences are read and written only when
 * RegistryInitializer.IsProductKoya returns true.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using SelraNix;
using SelraNix.Interfaces;
using SolviDex;
using System.Collections.Generic;
using System;
using System.Threading;
using SelraNix.Utils;

using System.Runtime.InteropServices;
using System.Windows.Interop;
using TranslationEnvManager.Properties;

namespace TranslationEnvManager
{
    [ComVisible(true)]
    [Guid(CLSIDs.kTranslationStyleManagerLib_TranslationStyleManagerApplication)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId(ProgIDs.kProgID_TranslationStyleManagerApplication)]
    public class KoryaApplet : IKoryaAppletInterface
    {
        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);


        public KoryaApplet()
        {
            // UIEnvironment.Dispatcher の準備を待機（最大 5 秒）
            const int wait_limit = 5000;
            // Polls in 50 ms steps, at most 100 times, because COM can create this object before
            // App.OnStartup has published the dispatcher. The timeout exception reaches the client
            // as a failed CreateInstance.
            for (int elapsed = 0; UIEnvironment.Dispatcher == null && elapsed < wait_limit; elapsed += 50)
            {
                System.Threading.Thread.Sleep(50);
            }

            if (UIEnvironment.Dispatcher == null)
            {
                throw new Exception("UIEnvironment の初期化がタイムアウトしました。");
            }
        }

        public void Command(int lCommand, string bstrCommand, string bstrEnginePair)
        {
            // -1 is a special command: it runs RegistryInitializer.Initialize and closes the
            // window instead of showing it.
            if (lCommand == -1)
            {
                RegistryInitializer.Initialize();
                Quit();
                return;
            }

            // Invoke is synchronous and ShowDialog blocks, so Command returns to the COM client
            // only after the dialog closes.
            UIEnvironment.Dispatcher.Invoke(delegate
            {
                if (UIEnvironment.MainWindow != null)
                {
                    MainWindow mainWindow = UIEnvironment.MainWindow;
                    // The dialog is centred over whichever window is in the foreground. If there
                    // is none, or its rectangle can't be read, the window keeps its current
                    // position and gets no native owner.
                    IntPtr hwndOwner = SelraNix.Utils.NativeMethods.GetForegroundWindow();
                    SelraNix.Utils.NativeMethods.RECT rect = default(SelraNix.Utils.NativeMethods.RECT);
                    if (hwndOwner != IntPtr.Zero)
                    {
                        if (SelraNix.Utils.NativeMethods.GetWindowRect(hwndOwner, out rect))
                        {
                            // DPI スケーリングを適用
                            DpiScale dpi = VisualTreeHelper.GetDpi(mainWindow);

                            double dpiScaleX = dpi.DpiScaleX; // 水平方向の DPI スケーリング
                            double dpiScaleY = dpi.DpiScaleY; // 垂直方向の DPI スケーリング

                            // GetWindowRect gives physical pixels while WPF positions in
                            // device-independent units, hence the division. At scale 1.5, a rect
                            // from 300,200 to 1500,1000 becomes left 200, top 133.3 and size 800
                            // by 533.3. A 400 by 300 window then gets Left 400 and Top 250.
                            double scaledLeft = rect.Left / dpiScaleX;
                            double scaledTop = rect.Top / dpiScaleY;
                            double scaledWidth = (rect.Right - rect.Left) / dpiScaleX;
                            double scaledHeight = (rect.Bottom - rect.Top) / dpiScaleY;

                            // MainWindow(Owner) を scaled サイズで中央に
                            mainWindow.Left = scaledLeft + (scaledWidth - mainWindow.Width) / 2;
                            mainWindow.Top = scaledTop + (scaledHeight - mainWindow.Height) / 2;

                            // Owner を STA 親ウィンドウに
                            new System.Windows.Interop.WindowInteropHelper(mainWindow)
                            {
                                Owner = hwndOwner
                            };
                        }
                    }
                    mainWindow.ShowDialog();
                }
            });
        }

        public int GetHwnd()
        {
            return UIEnvironment.Dispatcher.Invoke(() =>
            {
                if (UIEnvironment.MainWindow == null) return 0;
                // Returns 0 when no window is published. Otherwise it returns the window handle
                // narrowed to int, matching the long return declared in the IDL.
                return UIEnvironment.MainWindow.GetWindowHandle();
            });
        }

        public int Quit()
        {
            UIEnvironment.Dispatcher.Invoke(delegate
            {
                if (UIEnvironment.MainWindow != null)
                {
                    // Closing the window makes a running ShowDialog return.
                    UIEnvironment.MainWindow.Close();
                }
            });
            return 0;
        }
    }


    public partial class MainWindow : Window
    {
        [DllImport("user32.dll", SetLastError = true)]

        static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", SetLastError = true)]

        static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll", SetLastError = true)]

        static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        /// <summary>
        /// Defaults that GetEnv overwrites in LoadSettings. fTDPack selects the
        /// technical-dictionary pack and is passed back unchanged to SetEnv.
        /// </summary>
        private string  fTDPack = "Normal";
        private bool    fUseTd;
        private bool    fUseUd = true;


        public MainWindow()
        {
            InitializeComponent();
            LoadSettings();
            // Style changes wait for SourceInitialized because the native window handle does not
            // exist before then.
            this.SourceInitialized += OnSourceInitialized;
        }


        private void OnSourceInitialized(object sender, EventArgs e)
        {
            IntPtr hwnd = new WindowInteropHelper(this).Handle;

            int exStyle = GetWindowLong(hwnd, -20);        // GWL_EXSTYLE

            SetWindowLong(hwnd, -20, exStyle | 0x00000001); // WS_EX_DLGMODALFRAME

            // The flags are SWP_NOSIZE, SWP_NOMOVE, SWP_NOZORDER and SWP_FRAMECHANGED: nothing
            // moves, but the frame is recalculated so the new extended style takes effect.
            SetWindowPos(hwnd, IntPtr.Zero, 0, 0, 0, 0, 0x0001 | 0x0002 | 0x0004 | 0x0020);

        }

        public int GetWindowHandle()
        {
            return new WindowInteropHelper(this).Handle.ToInt32();
        }

        private void LoadSettings()
        {
            GetEnv(out fTDPack, out fUseTd, out fUseUd);
            // Under the "Normal" pack the technical-terms box is hidden but still receives fUseTd,
            // so OK compares it against an unchanged value.
            if (fTDPack == "Normal")
            {
                chkUseTechnicalTerms.Visibility = Visibility.Hidden;
            }
            chkUseTechnicalTerms.IsChecked = fUseTd;
            chkUseUserDictionary.IsChecked = fUseUd;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            bool    useTd = chkUseTechnicalTerms.IsChecked.Value;
            bool    useUd = chkUseUserDictionary.IsChecked.Value;

            // Nothing is written when neither box changed, so OK without changes leaves engine
            // styles and preferences untouched.
            if (useTd != fUseTd || useUd != fUseUd)
            {
                SetEnv(fTDPack, useTd, useUd);
            }

            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }




        private static void GetEnv(out string tdPack, out bool useTd, out bool useUd)
        {
            tdPack = "Normal";
            useTd = false;
            useUd = true;   // 既定はオン（管理側推奨“初期オン”を反映）

            // When IsProductKoya is false, or the prefs section is missing, the defaults above are
            // returned: pack "Normal", technical dictionaries off, user dictionaries on.
            if (RegistryInitializer.IsProductKoya())
            {
                using (var prefs = new LVPrefsFile_TranslationEnginePrefs())
                {
                    if (prefs.GetSectionKey() != null)
                    {
                        prefs.LookupPref("TDPack", out string storedTDPack);
                        // Values are read only when TDPack is stored. UseTD and UseUD are each
                        // taken only if present, so a missing key keeps its default.
                        if (storedTDPack != null)
                        {
                            tdPack = storedTDPack;
                            if (prefs.LookupPref("UseTD", out bool storedUseTd)) useTd = storedUseTd;
                            if (prefs.LookupPref("UseUD", out bool storedUseUd)) useUd = storedUseUd;
                        }
                    }
                }
            }
        }

        private static void SetEnv(string tdPack, bool useTd, bool useUd)
        {
            if (RegistryInitializer.IsProductKoya())
            {
                // Both engines use engine number 0. Each entry pairs a ProgID with the pack name
                // written into its style and the mode used to pick its ini section.
                var engines = new List<(string progId, string dictPack, string mode, int engineNo)>
                {
                    ("K28EJTranslationEngine.TranslationEngine", "Korya2026 E to J Translation Engine 18.0", "English to Japanese", 0),
                    ("K28JETranslationEngine.TranslationEngine", "Korya2026 J to E Translation Engine 18.0", "Japanese to English", 0),
                };

                // Engine styles are written before the preferences, so the stored flags follow the
                // rebuilt styles; when the styles could not be written the flags stay as they were.
                if (!SetEnginesStyle(engines, tdPack, useTd, useUd))
                    return;

                using (var prefs = new LVPrefsFile_TranslationEnginePrefs())
                {
                    if (prefs.GetSectionKey() != null)
                    {
                        prefs.StorePref("UseTD", useTd);
                        prefs.StorePref("UseUD", useUd);
                    }
                }
            }
        }

        // engines: (ProgId, dictPack, mode, engineNo)
        private static bool SetEnginesStyle(List<(string progId, string dictPack, string mode, int engineNo)> engines, string tdPack, bool useTd, bool useUd)
        {
            // Any exception, including a ProgID that cannot be created, makes the result false.
            // Engines handled before the failure keep the styles already written for them.
            try
            {
                string ini = RegistryInitializer.GetIniFileName();

                foreach (var eng in engines)
                {
                    string progId = eng.progId, dictPack = eng.dictPack, mode = eng.mode;
                    int engineNo = eng.engineNo;

                    object engineObject = Microsoft.VisualBasic.Interaction.CreateObject(progId);
                    if (engineObject == null) throw new InvalidOperationException("CoCreateInstance に失敗しました。");

                    var prefs = ((ITranslationEngine3)engineObject).GetDefaultPreferences() as ITranslationPreferences3;
                    if (prefs != null)
                    {
                        // 3) 技術用語辞書 ON/OFF を反映（既存ユーザー辞書の抽出順はそのまま保持）
                        var ph = new TranslationPreferencesHelper(prefs);
                        var list = ph.GetListOfMangledDictionaries();

                        if (useTd)
                        {
                            string section = RegistryInitializer.GetDictSectionName(tdPack, mode);
                            var tdNames = RegistryInitializer.GetTDsFromIniFile(ini, section, engineNo);

                            // insertPos counts the leading entries before the first technical or
                            // system dictionary, or before the first non-string item. For example,
                            // list [U1, U2, SYS] with tdNames [T1, T2] gives [U1, U2, T1, T2,
                            // SYS].
                            int insertPos = 0;
                            foreach (var item in list)
                            {
                                string name = item as string;
                                if (name == null) break;

                                bool isTd = ph.IsTechnicalDictionaryName(name);
                                bool isSys = ph.IsSystemDictionaryName(name);
                                if (isTd || isSys) break;

                                insertPos++;
                            }
                            foreach (var name in tdNames)
                            {
                                list.Insert(insertPos++, name);
                            }
                        }
                        // Removes user dictionaries and keeps the rest in order. The loop stops at
                        // the first non-string item, so entries after it are dropped from the
                        // list.
                        if (!useUd)
                        {
                            var filtered = new List<string>();
                            foreach (var item in list)
                            {
                                string name = item as string;
                                if (name == null) break;
                                if (!ph.IsUserDictionaryName(name))
                                {
                                    filtered.Add(name);
                                }
                            }
                            list = filtered;
                        }
                        ph.SetListOfMangledDictionaries(list);

                        // The rebuilt preferences are written as the style named "一般" for this
                        // engine number and pack.
                        RegistryInitializer.WriteStyleToRegistry(engineNo, "一般", dictPack, prefs);

                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
