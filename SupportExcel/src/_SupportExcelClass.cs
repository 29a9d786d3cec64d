using System.Runtime.InteropServices;

namespace K28SupportExcel2007
{
    /// <summary>
    /// The interface SupportExcelClass exposes to COM (its class interface is turned off), with the
    /// members Grinder calls: Init, TranslateExcelDocumet, Term, and IsExcel.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface _SupportExcelClass
    {
        [DispId(1610809344)]
        void Init();

        [DispId(1610809345)]
        void Term();

        [DispId(1610809346)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool IsExcel();

        [DispId(1610809347)]
        void TranslateExcelDocumet(object xlateHelper, ref string sInputName, ref string sOutputName, ref string sEnginePair, ref string sEnginePref, ref object pProgress, ref bool bOpen, ref bool bOnline);
    }
}
