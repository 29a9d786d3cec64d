/*
 * Shared slots through which App.OnStartup hands the main window and its dispatcher to KoryaApplet
 * instances.
 */
using System.Windows;
using System.Windows.Interop;
using SelraNix;

namespace TranslationEnvManager
{
    // UIEnvironment クラス
    public static class UIEnvironment
    {
        public static MainWindow MainWindow { get; set; }
        public static System.Windows.Threading.Dispatcher Dispatcher { get; set; }
    }
}
