using System;
using System.Runtime.InteropServices;

namespace SelraNix.Utils
{
    /// <summary>
    /// Waits for an event made with NativeMethods.CreateEvent while the calling thread keeps
    /// dispatching its window messages, so COM calls into this thread (progress and sink objects)
    /// still arrive during the wait.
    /// </summary>
    public static class WaitHelper
    {
        private const uint INFINITE = 0xFFFFFFFF;
        private const uint WAIT_OBJECT_0 = 0;
        private const uint QS_ALLINPUT = 0x04FF;
        private const uint PM_REMOVE = 0x0001;

        [StructLayout(LayoutKind.Sequential)]
        private struct MSG
        {
            public IntPtr hwnd;
            public uint message;
            public IntPtr wParam;
            public IntPtr lParam;
            public uint time;
            public int ptX;
            public int ptY;
        }

        [DllImport("user32.dll")]
        private static extern uint MsgWaitForMultipleObjects(uint nCount, IntPtr[] pHandles, bool bWaitAll, uint dwMilliseconds, uint dwWakeMask);

        [DllImport("user32.dll")]
        private static extern bool PeekMessage(out MSG lpMsg, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg);

        [DllImport("user32.dll")]
        private static extern bool TranslateMessage([In] ref MSG lpMsg);

        [DllImport("user32.dll")]
        private static extern IntPtr DispatchMessage([In] ref MSG lpMsg);

        [DllImport("kernel32.dll")]
        private static extern uint WaitForSingleObject(IntPtr hHandle, uint dwMilliseconds);

        /// <summary>
        /// True once hEvent is signalled; false when the wait fails.
        /// </summary>
        public static bool AtlWaitWithMessageLoop(IntPtr hEvent)
        {
            IntPtr[] handles = { hEvent };
            while (true)
            {
                uint ret = MsgWaitForMultipleObjects(1, handles, false, INFINITE, QS_ALLINPUT);
                if (ret == WAIT_OBJECT_0)
                    return true;
                if (ret != WAIT_OBJECT_0 + 1)
                    return false;

                // One or more window messages are waiting: dispatch them, and stop as soon as the
                // event is signalled.
                while (PeekMessage(out MSG msg, IntPtr.Zero, 0, 0, PM_REMOVE))
                {
                    TranslateMessage(ref msg);
                    DispatchMessage(ref msg);
                    if (WaitForSingleObject(hEvent, 0) == WAIT_OBJECT_0)
                        return true;
                }
            }
        }
    }
}
