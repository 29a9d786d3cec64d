/*
 * Declares a dual COM interface that reports one error per call. Each call carries integer
 * severity and error codes, four VARIANT arguments of any type, and a BSTR summary message.
 */
using System.Runtime.InteropServices;

namespace TranslationEngineWrapper.EtoJ;

[ComVisible(true)]
[Guid("735B6F2C-A73B-4B3C-A0DE-106893FEEE4A")]
[InterfaceType(ComInterfaceType.InterfaceIsDual)]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
public interface ITranslationError
{
    [DispId(1)]
    void LogError(int severityCode, int errorCode, [MarshalAs(UnmanagedType.Struct)] [In] object arg1,
        [MarshalAs(UnmanagedType.Struct)] [In] object arg2, [In] [MarshalAs(UnmanagedType.Struct)] object arg3,
        [MarshalAs(UnmanagedType.Struct)] [In] object arg4, [MarshalAs(UnmanagedType.BStr)] [In] string messageSummary);
}
