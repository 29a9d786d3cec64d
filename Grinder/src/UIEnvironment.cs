using Microsoft.VisualBasic;
using Microsoft.Win32;
using SelraNix;
using SolviDex;

namespace Grinder
{
    /// <summary>
    /// What the window works with: the translation helper and the whole-file translation servers,
    /// each created by its ProgID when first used, and which Office applications are installed.
    /// The window and its Dispatcher are published by App.OnStartup for KoryaApplet.
    /// </summary>
    public static class UIEnvironment
    {
        public static MainWindow MainWindow { get; set; }
        public static System.Windows.Threading.Dispatcher Dispatcher { get; set; }

        private static XlateHelper fHelper;
        private static SupportOffice._SupportWordClass fSupportWord;
        private static K28SupportExcel2007._SupportExcelClass fSupportExcel;
        private static SupportOffice._SupportPPTClass fSupportPPT;
        private static global::SupportPDF.ISupportPDFInterface fSupportPDF;

        public static XlateHelper Helper =>
            fHelper ??= (XlateHelper)Interaction.CreateObject(ProgIDs.kProgID_RalnonoHelperXlateHelper);

        public static SupportOffice._SupportWordClass SupportWord =>
            fSupportWord ??= (SupportOffice._SupportWordClass)Interaction.CreateObject(ProgIDs.kProgID_SupportWord_SupportWordClass);

        public static K28SupportExcel2007._SupportExcelClass SupportExcel =>
            fSupportExcel ??= (K28SupportExcel2007._SupportExcelClass)Interaction.CreateObject(ProgIDs.kProgID_SupportExcel_SupportExcelClass);

        public static SupportOffice._SupportPPTClass SupportPPT =>
            fSupportPPT ??= (SupportOffice._SupportPPTClass)Interaction.CreateObject(ProgIDs.kProgID_SupportPPT_SupportPPTClass);

        public static global::SupportPDF.ISupportPDFInterface SupportPDF =>
            fSupportPDF ??= (global::SupportPDF.ISupportPDFInterface)Interaction.CreateObject(ProgIDs.kProgID_SupportPDF_SupportPDFClass);

        /// <summary>
        /// An Office application is present when its ProgID is registered.
        /// </summary>
        public static bool hasWord { get; } = IsRegistered("Word.Application");
        public static bool hasExcel { get; } = IsRegistered("Excel.Application");
        public static bool hasPowerPoint { get; } = IsRegistered("PowerPoint.Application");

        private static bool IsRegistered(string progId)
        {
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(progId + @"\CLSID"))
            {
                return key != null;
            }
        }
    }
}
