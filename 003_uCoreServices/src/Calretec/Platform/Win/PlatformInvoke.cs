using System;
using System.Runtime.InteropServices;

namespace Calretec.Platform.Win
{
    /// <summary>
    /// Windows calls the viewer and the main window make directly.
    /// </summary>
    public static class PlatformInvoke
    {
        /// <summary>First message number free for a program's own window messages.</summary>
        public const int WM_USER = 0x0400;

        private const int WM_KEYFIRST = 0x0100;
        private const int WM_KEYLAST = 0x0109;
        private const int WM_MOUSEFIRST = 0x0200;
        private const int WM_MOUSELAST = 0x020E;
        private const uint PM_REMOVE = 0x0001;

        [StructLayout(LayoutKind.Sequential)]
        private struct MSG
        {
            public IntPtr hwnd;
            public uint message;
            public IntPtr wParam;
            public IntPtr lParam;
            public uint time;
            public int x;
            public int y;
        }

        [DllImport("kernel32.dll", EntryPoint = "RtlZeroMemory")]
        public static extern void RtlZeroMemory(IntPtr destination, int length);

        [DllImport("user32.dll")]
        private static extern bool PeekMessage(out MSG msg, IntPtr hwnd, uint filterMin, uint filterMax, uint removeMsg);

        /// <summary>
        /// Drops the key and mouse messages waiting in this thread's queue.
        /// </summary>
        public static void ClearMessagesQueue()
        {
            while (PeekMessage(out _, IntPtr.Zero, WM_KEYFIRST, WM_KEYLAST, PM_REMOVE))
            {
            }
            while (PeekMessage(out _, IntPtr.Zero, WM_MOUSEFIRST, WM_MOUSELAST, PM_REMOVE))
            {
            }
        }
    }
}
