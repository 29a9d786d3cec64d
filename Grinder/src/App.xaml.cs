/*
 * Runs the program either as a one-shot COM registration tool or as a WPF application that also
 * serves the KoryaApplet class out of process. Main reads the first argument: /regserver or
 * /unregserver edits the registry and type library registration and exits with 0 or -1, while any
 * other start runs the application. OnStartup registers the class factory and then creates the
 * main window, storing it and its dispatcher in UIEnvironment. OnExit revokes the class factory.
 * IKoryaAppletInterface fixes the dispatch IDs that late-bound clients call.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;

namespace Grinder
{
    public partial class App : Application
    {
        /*
         * ファイル翻訳 COM サーバ部（TranslationEnvManager と同じ形）
         */
        [DllImport("oleaut32.dll", CharSet = CharSet.Unicode, PreserveSig = false)]
        private static extern void LoadTypeLibEx(string strTypeLibName, REGKIND regKind, out System.Runtime.InteropServices.ComTypes.ITypeLib typeLib);

        /// <summary>
        /// Passing REGKIND_REGISTER to LoadTypeLibEx makes it register the type library as well as
        /// load it.
        /// </summary>
        enum REGKIND { REGKIND_DEFAULT = 0, REGKIND_REGISTER = 1, REGKIND_NONE = 2 }

        /// <summary>
        /// With PreserveSig false, a failing HRESULT comes back as a thrown exception rather than a
        /// return value, so Main's catch blocks see these failures.
        /// </summary>
        [DllImport("oleaut32.dll", PreserveSig = false)]
        private static extern void UnRegisterTypeLib(
            ref Guid libID, short wVerMajor, short wVerMinor, int lcid, SYSKIND syskind);

        /// <summary>
        /// Chosen by process bitness when the type library registration is removed.
        /// </summary>
        enum SYSKIND
        {
            SYS_WIN32 = 1, SYS_WIN64 = 3
        }

        /// <summary>
        /// /regserver and /unregserver register or remove the COM local server; anything else
        /// starts the window and the class factory.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // Only the first argument is checked, and the check ignores case, so "/RegServer" also
            // matches. Any other argument falls through to a normal start, where OnStartup looks
            // for Embedding.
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

            // Main is written by hand here, so the App must be built and its XAML loaded before
            // Run. The exit code from Run becomes the process exit code.
            App app = new App();
            app.InitializeComponent();
            return app.Run();
        }

        /// <summary>
        /// RegisterAssembly (code base), LocalServer32 = this exe, and the type library beside it.
        /// </summary>
        public static void RegisterComServer()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();

            var regSvcs = new RegistrationServices();
            // SetCodeBase records the assembly's file path, so COM can find the assembly without
            // the global assembly cache.
            if (!regSvcs.RegisterAssembly(assembly, AssemblyRegistrationFlags.SetCodeBase))
                throw new InvalidOperationException("COM サーバー登録に失敗しました");

            // The doubled braces give literal braces around the GUID, producing a path such as
            // CLSID\{xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}.
            string clsidPath = $@"CLSID\{{{typeof(KoryaApplet).GUID}}}";
            using (var rootKey = Microsoft.Win32.Registry.ClassesRoot)
            using (var key = rootKey.OpenSubKey(clsidPath, writable: true))
            {
                // If the CLSID key does not exist, the server keys are skipped without any error.
                if (key != null)
                {
                    // Out of process only: clients start this exe instead of loading it.
                    key.DeleteSubKeyTree("InprocServer32", throwOnMissingSubKey: false);
                    using (var localServerKey = key.CreateSubKey("LocalServer32"))
                    {
                        // A null name sets the key's default value, which holds the path COM
                        // launches.
                        localServerKey?.SetValue(null, assembly.Location);
                    }
                }
            }

            System.Runtime.InteropServices.ComTypes.ITypeLib typeLib = null;
            // The type library must sit beside the executable under the same name, so Grinder.exe
            // looks for Grinder.tlb. If it is missing, the call throws after the assembly is
            // already registered, and Main returns -1.
            LoadTypeLibEx(Path.ChangeExtension(assembly.Location, ".tlb"), REGKIND.REGKIND_REGISTER, out typeLib);
        }

        /// <summary>
        /// UnregisterAssembly, UnRegisterTypeLib (LIBID from the assembly GUID), LocalServer32.
        /// </summary>
        public static void UnregisterComServer()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();

            var regSvcs = new RegistrationServices();
            if (!regSvcs.UnregisterAssembly(assembly))
                throw new InvalidOperationException("COM クラスの登録解除に失敗しました。");

            var guidAttribute = assembly.GetCustomAttribute<GuidAttribute>();
            if (guidAttribute != null)
            {
                // The LIBID is taken from the assembly's Guid attribute, with version 1.0 and LCID
                // 0. Without that attribute, this step is skipped.
                Guid libID = new Guid(guidAttribute.Value);
                UnRegisterTypeLib(ref libID, 1, 0, 0,
                    Environment.Is64BitProcess ? SYSKIND.SYS_WIN64 : SYSKIND.SYS_WIN32);
            }

            string clsidPath = $@"CLSID\{{{typeof(KoryaApplet).GUID}}}";
            // Opens the registry view that matches the process bitness, so a 32-bit process edits
            // the 32-bit CLSID entries.
            var view = Environment.Is64BitProcess
                       ? Microsoft.Win32.RegistryView.Registry64
                       : Microsoft.Win32.RegistryView.Registry32;
            using (var classes = Microsoft.Win32.RegistryKey.OpenBaseKey(
                              Microsoft.Win32.RegistryHive.ClassesRoot, view))
            using (var key = classes.OpenSubKey(clsidPath, true))
            {
                if (key != null)
                {
                    // Only the server subkeys are deleted here; the CLSID key itself is left to
                    // UnregisterAssembly.
                    key.DeleteSubKeyTree("LocalServer32", throwOnMissingSubKey: false);
                    key.DeleteSubKeyTree("InprocServer32", throwOnMissingSubKey: false);
                }
            }
        }

        /// <summary>
        /// Registers the class factory, then creates the window and publishes it for KoryaApplet.
        /// Started by COM (-Embedding) the window waits for the applet's command; started by the
        /// user it is shown at once.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // The class factory is registered before the window exists. If registration fails, a
            // message is shown and Shutdown is requested.
            try { KoryaAppletServer.RegisterClassObject(); }
            catch (Exception ex) { MessageBox.Show("COM クラスファクトリの登録に失敗しました: " + ex.Message); Shutdown(); }

            // A window is created only if none exists yet.
            if (this.MainWindow == null)
            {
                var window = new MainWindow();

                UIEnvironment.Dispatcher = window.Dispatcher;
                UIEnvironment.MainWindow = window;

                this.MainWindow = window;

                // TrimStart removes any run of leading dashes or slashes, so "-Embedding",
                // "/embedding" and "--EMBEDDING" all count as a COM launch.
                bool embedding = e.Args.Any(a => a.TrimStart('-', '/').Equals("Embedding", StringComparison.OrdinalIgnoreCase));
                if (!embedding)
                {
                    window.Show();
                }
            }
        }

        //クラスファクトリ登録解除（レジストリは触らない）
        protected override void OnExit(ExitEventArgs e)
        {
            // Revoking first stops new clients from activating the class while the application
            // shuts down.
            KoryaAppletServer.RevokeClassObject();
            base.OnExit(e);
        }
    }


    /// <summary>
    /// The applet interface of K28Grinder.Application: TranslationEnvManager's Command, GetHwnd
    /// and Quit, plus CommandEx, through which XlateHelper.LaunchKoryaAppletEx hands over the
    /// file, the language pair and the style (late-bound, by name).
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IKoryaAppletInterface
    {
        /// <summary>
        /// These fixed DispIds are what late-bound clients resolve the names to, so changing them
        /// breaks existing callers.
        /// </summary>
        [DispId(200)] void Command(int lCommand, string bstrCommand, string bstrEnginePair);
        [DispId(201)] int GetHwnd();
        [DispId(202)] int Quit();
        /// <summary>
        /// Same as Command, with an extra style name argument.
        /// </summary>
        [DispId(203)] void CommandEx(int lCommand, string bstrCommand, string bstrEnginePair, string bstrStyleName);
    }
}
