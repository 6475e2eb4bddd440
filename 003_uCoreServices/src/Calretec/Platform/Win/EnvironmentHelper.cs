/*
 * Win32 constants and P/Invoke declarations for process bitness checks and per-monitor DPI
 * queries.
 */
using System;
using System.Runtime.InteropServices;

namespace Calretec.Platform.Win
{
    public static class EnvironmentHelper 
    {
        /// <summary>
        /// MONITORINFO flag that marks the primary display.
        /// </summary>
        public const int MONITORINFOF_PRIMARY = 0x00000001;
        /// <summary>
        /// dwFlags values for MonitorFromWindow that decide the result when the window lies on no
        /// monitor: the nearest monitor, null, or the primary monitor.
        /// </summary>
        public const int MONITOR_DEFAULTTONEAREST = 0x00000002;
        public const int MONITOR_DEFAULTTONULL = 0;
        public const int MONITOR_DEFAULTTOPRIMARY = 1;

        /// <summary>
        /// Selects which DPI GetDpiForMonitor reports, and MDT_Default equals the effective DPI.
        /// </summary>
        public enum Monitor_DPI_Type
        {
            MDT_Effective_DPI = 0,
            MDT_Angular_DPI = 1,
            MDT_Raw_DPI = 2,
            MDT_Default = Monitor_DPI_Type.MDT_Effective_DPI
        }

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetCurrentProcess();

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetModuleHandle(string moduleName);

        [DllImport("kernel32")]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

        [DllImport("kernel32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool IsWow64Process(IntPtr hProcess, out bool wow64Process);

        [DllImport("User32.dll", SetLastError = true)]
        public static extern IntPtr MonitorFromWindow(IntPtr hwnd, int dwFlags);

        /// <summary>
        /// Returns an HRESULT that is zero on success, and dpiX and dpiY receive the values.
        /// </summary>
        [DllImport("Shcore.dll", SetLastError = true)]
        public static extern int GetDpiForMonitor(IntPtr hmonitor, Monitor_DPI_Type dpiType, out uint dpiX, out uint dpiY);
    }
}
