/*
 * Runs the program either as a command-line registration tool or as a WPF process that serves the
 * KoryaApplet COM class out of process. Main checks the first argument for /regserver or
 * /unregserver, runs the matching registry routine and exits with 0 or -1. Any other start creates
 * the App, whose OnStartup registers the class factory and then publishes MainWindow and its
 * Dispatcher in UIEnvironment for KoryaApplet instances. OnExit revokes the factory.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;
using System.Reflection;
using System.Security.Policy;

using SolviDex;               //

namespace TranslationEnvManager
{
    public partial class App : Application
    {
        /*
         * 環境設定 COM サーバ部
         */
        // oleaut32: LoadTypeLibEx
        [DllImport("oleaut32.dll", CharSet = CharSet.Unicode, PreserveSig = false)]
        private static extern void LoadTypeLibEx(string strTypeLibName, REGKIND regKind, out System.Runtime.InteropServices.ComTypes.ITypeLib typeLib);

        enum REGKIND { REGKIND_DEFAULT = 0, REGKIND_REGISTER = 1, REGKIND_NONE = 2 }

        // oleaut32: UnRegisterTypeLib
        [DllImport("oleaut32.dll", PreserveSig = false)]
        private static extern void UnRegisterTypeLib(
            ref Guid libID, short wVerMajor, short wVerMinor, int lcid, SYSKIND syskind);

        enum SYSKIND
        {
            SYS_WIN32 = 1, SYS_WIN64 = 3
        }

        // regsvr32 相当
        [STAThread]
        public static int Main(string[] args)
        {
            // Only args[0] is examined, case-insensitively, so "/RegServer" also matches. An
            // unknown first argument starts the UI just as no argument does.
            if (args.Length > 0)
            {
                string arg = args[0].ToLowerInvariant();
                if (arg == "/regserver")
                {
                    try
                    {
                        RegisterComServer();
                        Console.WriteLine("COM サーバーの登録が完了しました。");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("COM サーバー登録エラー: " + ex.Message);
                        return -1;
                    }
                    return 0;
                }
                else if (arg == "/unregserver")
                {
                    try
                    {
                        UnregisterComServer();
                        Console.WriteLine("COM サーバーの解除が完了しました。");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("COM サーバー解除エラー: " + ex.Message);
                        return -1;
                    }
                    return 0;
                }
            }

            // [STAThread] above makes this a single-threaded apartment thread, which WPF needs and
            // on which OnStartup later registers the class factory.
            App app = new App();
            app.InitializeComponent();
            return app.Run();
        }

        /// <summary>
        /// コードベースで RegisterAssembly（reg‑free）＋ LocalServer32 登録 ＋ TLB インストール
        /// </summary>
        public static void RegisterComServer()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();

            // 1) RegisterAssembly（reg-free COM 用メタデータ）
            var regSvcs = new RegistrationServices();
            // SetCodeBase makes RegisterAssembly record the assembly path in the CLSID entries. A
            // false result is treated as failure and stops before the registry edits below.
            bool registered = regSvcs.RegisterAssembly(
                assembly,
                AssemblyRegistrationFlags.SetCodeBase);
            if (!registered)
                throw new InvalidOperationException("COM サーバー登録に失敗しました");

            // 2) HKCR\CLSID\{...}\LocalServer32 で実行ファイルパスを登録
            Guid clsid = typeof(KoryaApplet).GUID;
            // Doubled braces are literal, so the key becomes CLSID\{guid}. The CLSID comes from
            // KoryaApplet's Guid attribute, the same constant KoryaAppletServer registers.
            string clsidPath = $@"CLSID\{{{clsid}}}";
            using (var rootKey = Microsoft.Win32.Registry.ClassesRoot)
            using (var key = rootKey.OpenSubKey(clsidPath, writable: true))
            {
                if (key != null)
                {
                    // Removing InprocServer32 leaves LocalServer32 as the server entry, so COM
                    // starts this executable as its own process instead of loading the assembly
                    // in-process.
                    key.DeleteSubKeyTree("InprocServer32", throwOnMissingSubKey: false);

                    using (var localServerKey = key.CreateSubKey("LocalServer32"))
                    {
                        localServerKey?.SetValue(null, assembly.Location);
                    }
                }
            }

            System.Runtime.InteropServices.ComTypes.ITypeLib typeLib = null;
            // The type library must sit beside the executable with the same base name, e.g.
            // TranslationEnvManager.exe gives TranslationEnvManager.tlb. PreserveSig=false turns a
            // failing HRESULT into an exception that Main reports.
            LoadTypeLibEx(Path.ChangeExtension(assembly.Location, ".tlb"), REGKIND.REGKIND_REGISTER, out typeLib);
        }

        /// <summary>
        /// 登録解除（UnregisterAssembly→UnRegisterTypeLib→LocalServer32 削除）
        /// </summary>
        public static void UnregisterComServer()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();

            // 1) RegisterAssembly を解除
            var regSvcs = new RegistrationServices();
            if (!regSvcs.UnregisterAssembly(assembly))
                throw new InvalidOperationException("COM クラスの登録解除に失敗しました。");

            // 2) TypeLib アンインストール
            var guidAttribute = assembly.GetCustomAttribute<GuidAttribute>();
            if (guidAttribute != null)
            {
                // The assembly's Guid attribute serves as the type library ID, and without it this
                // step is skipped. Version 1.0 and LCID 0 are fixed here.
                Guid libID = new Guid(guidAttribute.Value);
                UnRegisterTypeLib(
                    ref libID, 1, 0, 0, // バージョン 1.0, lcid=0, syskind
                    Environment.Is64BitProcess ? SYSKIND.SYS_WIN64 : SYSKIND.SYS_WIN32);
            }

            // 3) HKCR\CLSID\{...}\LocalServer32 を消す
            Guid clsid = typeof(KoryaApplet).GUID;
            string clsidPath = $@"CLSID\{{{clsid}}}";

            // The registry view follows the process bitness, so a 64-bit process edits the 64-bit
            // CLSID entries and a 32-bit process the 32-bit ones.
            var view = Environment.Is64BitProcess
                       ? Microsoft.Win32.RegistryView.Registry64
                       : Microsoft.Win32.RegistryView.Registry32;

            using (var classes = Microsoft.Win32.RegistryKey.OpenBaseKey(
                              Microsoft.Win32.RegistryHive.ClassesRoot, view))
            using (var key = classes.OpenSubKey(clsidPath, true))
            {
                if (key != null)
                {
                    key.DeleteSubKeyTree("LocalServer32", throwOnMissingSubKey: false);
                    key.DeleteSubKeyTree("InprocServer32", throwOnMissingSubKey: false);
                }
            }
        }


        protected override void OnStartup(StartupEventArgs e)
        {
            // The factory is registered before UIEnvironment is filled below. A KoryaApplet
            // created in that gap polls for the dispatcher for up to 5 seconds.
            base.OnStartup(e);

            // MainWindow（UIスレッド）の起動直前に確実に
            try { KoryaAppletServer.RegisterClassObject(); }
            catch (Exception ex) { MessageBox.Show("COM クラスファクトリの登録に失敗しました: " + ex.Message); Shutdown(); }

            // A MainWindow already set on the App is kept, and UIEnvironment then stays unset.
            // Otherwise the new window is created but not shown here; KoryaApplet.Command shows it
            // with ShowDialog.
            if (this.MainWindow == null)
            {
                var window = new MainWindow();

                UIEnvironment.Dispatcher = window.Dispatcher;
                UIEnvironment.MainWindow = window;

                this.MainWindow = window;
            }
        }

        //クラスファクトリ登録解除（レジストリは触らない）
        protected override void OnExit(ExitEventArgs e)
        {
            KoryaAppletServer.RevokeClassObject();
            base.OnExit(e);
        }

    }


    [ComVisible(true)]
    [Guid("2E0C0136-9BB2-4AA8-969E-967F6AA863CB")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IKoryaAppletInterface
    {
        /// <summary>
        /// DispIds 200 to 202 must match the IDL listed below, because late-bound clients call
        /// these members by number.
        /// </summary>
        [DispId(200)] void Command(int lCommand, string bstrCommand, string bstrEnginePair);
        [DispId(201)] int GetHwnd();
        [DispId(202)] int Quit();
    }

    //IDL	C#（DispId）
    //Command(long, BSTR, BSTR)	200 + void Command(int lCommand, string bstrCommand, string bstrEnginePair);
    //GetHwnd() : long	201 + int GetHwnd();
    //Quit() : long		    202 + int Quit();

}
