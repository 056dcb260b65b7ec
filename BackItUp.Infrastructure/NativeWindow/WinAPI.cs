using System;
using System.Runtime.InteropServices;

namespace BackItUp.Infrastructure.NativeWindow
{
    /// <summary>
    /// Calls into the Windows user interface library.
    /// </summary>
    public static class WinAPI
    {
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsWindowVisible(IntPtr hWnd);

        /// <summary>
        /// The result tells whether the window was visible before the call, not whether the call
        /// succeeded.
        /// </summary>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
    }
}
