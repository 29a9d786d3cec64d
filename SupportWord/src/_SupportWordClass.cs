using System.Runtime.InteropServices;

namespace SupportOffice {
    /// <summary>
    /// The interface SupportWordClass exposes to COM (its class interface is turned off), with the
    /// members Grinder calls: Init, TranslateWordDocumet, Term, and IsWord.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface _SupportWordClass {
        [DispId(1073938435)]
        Microsoft.Office.Interop.Word.Application g_wdApplication { get; set; }

        [DispId(1610809344)]
        void Init();

        [DispId(1610809345)]
        void Term();

        [DispId(1610809346)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool IsWord();

        [DispId(1610809347)]
        void TranslateWordDocumet(object xlateHelper, ref string sInputName, ref string sOutputName,
            ref string sEnginePair, ref string sEnginePref, ref object pProgress,
            ref bool bOpen, ref bool bOnline);
    }
}
