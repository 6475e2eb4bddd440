using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Calretec.Platform.Shell
{
    /// <summary>
    /// The system image list: the icon index the shell gives a file, folder or drive, and the
    /// large icon at an index.
    /// </summary>
    public static class ShellImageList
    {
        private const uint SHGFI_SYSICONINDEX = 0x4000;
        private const uint SHGFI_LARGEICON = 0x0;
        private const uint ILD_NORMAL = 0x0;
        private const uint ILD_SELECTED = 0x4;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        [DllImport("comctl32.dll")]
        private static extern IntPtr ImageList_GetIcon(IntPtr himl, int i, uint flags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        private static IntPtr largeList;

        /// <summary>The index of the item's icon in the system image list; -1 when the shell has none.</summary>
        public static int GetIconIndex(ShellItem item)
        {
            SHFILEINFO info = new SHFILEINFO();
            IntPtr list = SHGetFileInfo(item.Path, 0, ref info, (uint)Marshal.SizeOf(info), SHGFI_SYSICONINDEX | SHGFI_LARGEICON);
            if (list == IntPtr.Zero)
            {
                return -1;
            }
            largeList = list;
            return info.iIcon;
        }

        /// <summary>The large icon at an index of the system image list (drawn selected if asked); null when there is none.</summary>
        public static Icon GetIconLarge(int index, bool selected)
        {
            if (index < 0 || largeList == IntPtr.Zero)
            {
                return null;
            }
            IntPtr handle = ImageList_GetIcon(largeList, index, selected ? ILD_SELECTED : ILD_NORMAL);
            if (handle == IntPtr.Zero)
            {
                return null;
            }
            Icon icon = (Icon)Icon.FromHandle(handle).Clone();
            DestroyIcon(handle);
            return icon;
        }
    }
}
