/*
 * Declares P/Invoke bindings that signal a Win32 event and enable or disable a window; both record
 * the Win32 last error.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace SolviDex
{
    internal static class NativeMethods
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool SetEvent(IntPtr hEvent);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool EnableWindow(IntPtr hWnd, bool bEnable);
    }
}
