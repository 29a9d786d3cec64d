using System;
using System.Runtime.InteropServices;

namespace SelraNix.Interfaces
{
    /// <summary>
    /// The system's IClassFactory, which a local server hands to CoRegisterClassObject so that COM
    /// can create its objects for clients.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00000001-0000-0000-C000-000000000046")]
    public interface IClassFactory
    {
        [PreserveSig]
        int CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject);

        [PreserveSig]
        int LockServer([MarshalAs(UnmanagedType.Bool)] bool fLock);
    }
}
