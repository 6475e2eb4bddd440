using System;

namespace Calretec.Services
{
    /// <summary>
    /// Shell change notifications (SHChangeNotify) the program listens to.
    /// </summary>
    public class ShellNotifications
    {
        /// <summary>
        /// The shell's change events (SHCNE_* of the Windows API).
        /// </summary>
        [Flags]
        public enum SHCNE : uint
        {
            SHCNE_RENAMEITEM = 0x00000001,
            SHCNE_CREATE = 0x00000002,
            SHCNE_DELETE = 0x00000004,
            SHCNE_MKDIR = 0x00000008,
            SHCNE_RMDIR = 0x00000010,
            SHCNE_MEDIAINSERTED = 0x00000020,
            SHCNE_MEDIAREMOVED = 0x00000040,
            SHCNE_DRIVEREMOVED = 0x00000080,
            SHCNE_DRIVEADD = 0x00000100,
            SHCNE_UPDATEDIR = 0x00001000,
            SHCNE_UPDATEITEM = 0x00002000,
            SHCNE_RENAMEFOLDER = 0x00020000,
            SHCNE_ALLEVENTS = 0x7FFFFFFF
        }
    }
}
