/*
 * Declares P/Invoke entry points into kernel32, user32 and ole32 for Win32 event handles, enabling
 * windows, window position, and moving a COM interface pointer between threads. It also defines
 * the RECT layout that GetWindowRect fills.
 */
using System;
using System.Runtime.InteropServices;

namespace SelraNix.Utils
{
    public static class NativeMethods
    {
        [DllImport("kernel32.dll", EntryPoint = "SetEvent", SetLastError = true)]
        public static extern Boolean SetEvent(IntPtr hEvent);

        [DllImport("user32.dll", EntryPoint = "EnableWindow", SetLastError = true)]
        public static extern Boolean EnableWindow([In] IntPtr hWnd, [In] Boolean bEnable);

        /// <summary>
        /// Returns IntPtr.Zero on failure, with the reason in Marshal.GetLastWin32Error. The caller
        /// owns the returned handle and must release it with CloseHandle.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CreateEvent", SetLastError = true)]
        public static extern IntPtr CreateEvent(
            [In] IntPtr lpEventAttributes,
            [In] Boolean bManualReset,
            [In] Boolean bInitialState,
            [In] string lpName);

        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        public static extern Boolean CloseHandle([In] IntPtr hObject);

        [DllImport("kernel32.dll", EntryPoint = "ResetEvent", SetLastError = true)]
        public static extern bool ResetEvent([In] IntPtr hEvent);

        /// <summary>
        /// Returns an HRESULT that is negative on failure. The stream must be passed once to
        /// CoGetInterfaceAndReleaseStream on the receiving thread, which releases it, so the stream
        /// cannot be reused.
        /// </summary>
        [DllImport("ole32.dll", EntryPoint = "CoMarshalInterThreadInterfaceInStream")]
        public static extern int CoMarshalInterThreadInterfaceInStream(ref Guid riid, [In, MarshalAs(UnmanagedType.IUnknown)] object pUnk, out IntPtr ppStm);

        [DllImport("ole32.dll", EntryPoint = "CoGetInterfaceAndReleaseStream")]
        public static extern int CoGetInterfaceAndReleaseStream(IntPtr pStm, ref Guid iid, [Out, MarshalAs(UnmanagedType.Interface)] out object ppv);

        [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
        public static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll", EntryPoint = "GetWindowRect")]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT rc);

        /// <summary>
        /// The fields must keep Win32 RECT order. Width is Right - Left; for example, Left 100 and
        /// Right 500 give 400.
        /// </summary>
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
    }
}
