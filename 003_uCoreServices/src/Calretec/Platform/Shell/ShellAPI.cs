using System;
using System.Runtime.InteropServices;

namespace Calretec.Platform.Shell
{
    /// <summary>
    /// Windows shell declarations used by the COM drop-target and storage interfaces.
    /// </summary>
    public static class ShellAPI
    {
        /// <summary>
        /// Key and mouse-button state passed with a drag (MK_* of the Windows API).
        /// </summary>
        [Flags]
        public enum MK : uint
        {
            MK_LBUTTON = 0x0001,
            MK_RBUTTON = 0x0002,
            MK_SHIFT = 0x0004,
            MK_CONTROL = 0x0008,
            MK_MBUTTON = 0x0010,
            MK_ALT = 0x0020
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct STATSTG
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pwcsName;
            public int type;
            public long cbSize;
            public System.Runtime.InteropServices.ComTypes.FILETIME mtime;
            public System.Runtime.InteropServices.ComTypes.FILETIME ctime;
            public System.Runtime.InteropServices.ComTypes.FILETIME atime;
            public int grfMode;
            public int grfLocksSupported;
            public Guid clsid;
            public int grfStateBits;
            public int reserved;
        }
    }
}
