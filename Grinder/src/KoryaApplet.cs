using System;
using System.Runtime.InteropServices;
using SelraNix;

namespace Grinder
{
    /// <summary>
    /// K28Grinder.Application. The add-ins' whole-file translation calls
    /// XlateHelper.LaunchKoryaAppletEx("K28Grinder.Application", 3, file, pair, style), which
    /// creates this object and calls CommandEx: the window is shown and the file is translated
    /// into the output folder with that pair and style.
    /// </summary>
    [ComVisible(true)]
    [Guid(CLSIDs.kGrinder_GrinderApplication)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId(ProgIDs.kProgID_GrinderApplication)]
    public class KoryaApplet : IKoryaAppletInterface
    {
        /// <summary>
        /// COM may activate this before OnStartup has published the window; wait for it up to 5 s.
        /// </summary>
        public KoryaApplet()
        {
            const int wait_limit = 5000;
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
            CommandEx(lCommand, bstrCommand, bstrEnginePair, "");
        }

        /// <summary>
        /// Shows the window; with a file name (command 3 from the add-ins) also starts its
        /// translation for the pair "Src to Trg" and the style. Returns once the translation has
        /// started; the window reports its end.
        /// </summary>
        public void CommandEx(int lCommand, string bstrCommand, string bstrEnginePair, string bstrStyleName)
        {
            UIEnvironment.Dispatcher.Invoke(delegate
            {
                MainWindow mainWindow = UIEnvironment.MainWindow;
                mainWindow.Show();
                mainWindow.Activate();
                if (!string.IsNullOrEmpty(bstrCommand))
                {
                    mainWindow.StartProcessingWithPair(bstrCommand, bstrEnginePair, bstrStyleName ?? "");
                }
            });
        }

        public int GetHwnd()
        {
            return UIEnvironment.Dispatcher.Invoke(() => UIEnvironment.MainWindow.GetWindowHandle());
        }

        public int Quit()
        {
            UIEnvironment.Dispatcher.Invoke(delegate
            {
                UIEnvironment.MainWindow.Close();
            });
            return 0;
        }
    }

    public partial class MainWindow
    {
        /// <summary>
        /// A file handed over by the applet: the pair "Src to Trg" is shown as the window's
        /// languages and the file is translated with it and the given style.
        /// </summary>
        internal void StartProcessingWithPair(string filePath, string enginePair, string style)
        {
            int i = enginePair.IndexOf(" to ");
            string srcLang = enginePair.Substring(0, i);
            string trgLang = enginePair.Substring(i + " to ".Length);
            UpdateSourceLangUI(srcLang);
            UpdateTargetLangUI(trgLang);
            StartProcessing(filePath, srcLang, trgLang, style);
        }
    }
}
