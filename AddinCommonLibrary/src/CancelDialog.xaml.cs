/*
 * Shows a small WPF window that centers itself over a host window given by its native handle,
 * using the Win32 GetWindowRect call and the RECT layout below. Clicking its cancel button raises
 * the shared cancel state in CommonLibrary, then closes the window. If GetWindowRect fails, the
 * window keeps its default position.
 */
using System;
using System.Windows;
using System.Runtime.InteropServices;

namespace AddinCommonLibrary
{
    public partial class CancelDialog : Window
    {
        [DllImport("user32.dll", EntryPoint = "GetWindowRect")]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        public CancelDialog(IntPtr hostHandle)
        {
            InitializeComponent();

            // Centering waits for Loaded, so it runs after InitializeComponent has applied the
            // window's size.
            this.Loaded += (s, e) => CenterToOfficeWindow(hostHandle);
        }

        private void CenterToOfficeWindow(IntPtr officeHandle)
        {
            // Officeウィンドウの位置とサイズ取得
            if (GetWindowRect(officeHandle, out RECT rect))
            {
                int officeWidth = rect.Right - rect.Left;
                int officeHeight = rect.Bottom - rect.Top;

                // Example: a host at Left 100 that is 1000 wide, with a dialog Width of 400, gives
                // Left = 100 + (1000 - 400) / 2 = 400.
                this.Left = rect.Left + (officeWidth - this.Width) / 2;
                this.Top = rect.Top + (officeHeight - this.Height) / 2;
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            CommonLibrary.Cancel(); // 翻訳キャンセル処理など
            this.Close();
        }

        // ウィンドウRECT構造体（Win32）
        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

    }
}
