using System.Runtime.InteropServices;

namespace SupportOffice
{
    /// <summary>
    /// The interface SupportPPTClass exposes to COM (its class interface is turned off), with the
    /// members Grinder calls: Init, TranslatePowerPointDocumet, Term, and IsPowerPoint.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface _SupportPPTClass
    {
        [DispId(0x60030000)]
        void Init();

        [DispId(0x60030001)]
        void Term();

        [DispId(0x60030002)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool IsPowerPoint();

        [DispId(0x60030003)]
        void TranslatePowerPointDocumet(
            object xlateHelper, ref string sInputName,
            ref string sOutputName, ref string sEnginePair, ref string sEnginePref, ref object pProgress, ref bool bOpen, ref bool bOnline);
    }
}
