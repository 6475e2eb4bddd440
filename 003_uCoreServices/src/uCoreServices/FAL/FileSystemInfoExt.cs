using System.IO;

namespace uCoreServices.FAL
{
    /// <summary>
    /// A file or folder of the file access layer: a path on a file system, a network share or a
    /// device, with the storage it lies on.
    /// </summary>
    public abstract class FileSystemInfoExt
    {
        public string FullName;

        public FALStorage StorageType = FALStorage.FileSystem;

        protected FileSystemInfoExt(string path)
        {
            FullName = path;
            if (path != null && path.StartsWith(@"\\"))
            {
                StorageType = FALStorage.NetworkShare;
            }
        }

        public string Name => Path.GetFileName(FullName.TrimEnd('\\', '/'));

        private Microsoft.WindowsAPICodePack.Shell.ShellObject shellItem;

        /// <summary>
        /// The shell item of the path: the one it was made from, else looked up by its path (null
        /// when the shell does not know the path).
        /// </summary>
        public Microsoft.WindowsAPICodePack.Shell.ShellObject ShellItem
        {
            get
            {
                if (shellItem == null)
                {
                    try
                    {
                        shellItem = Microsoft.WindowsAPICodePack.Shell.ShellObject.FromParsingName(FullName);
                    }
                    catch (System.Exception)
                    {
                        return null;
                    }
                }
                return shellItem;
            }
            set => shellItem = value;
        }

        private string diskName;

        /// <summary>
        /// The drive or device the path lies on: set for a device, else the root of a local path
        /// ("C:\"); null for a network share.
        /// </summary>
        public string DiskName
        {
            get => diskName ?? (StorageType == FALStorage.NetworkShare ? null : Path.GetPathRoot(FullName));
            set => diskName = value;
        }

        /// <summary>The server of a network share path (\\server\share); null for a local path.</summary>
        public string ServerName => StorageType == FALStorage.NetworkShare ? FullName.TrimStart('\\').Split('\\')[0] : null;

        /// <summary>The kind of drive the path lies on; Network for a share, Unknown when the drive can't be read.</summary>
        public DriveType DriveType
        {
            get
            {
                if (StorageType == FALStorage.NetworkShare)
                    return DriveType.Network;
                try
                {
                    return new DriveInfo(DiskName).DriveType;
                }
                catch (System.Exception)
                {
                    return DriveType.Unknown;
                }
            }
        }

        /// <summary>True when the path is a reparse point (a link or a cloud placeholder).</summary>
        public bool ReparsePoint
        {
            get
            {
                try
                {
                    return (File.GetAttributes(FullName) & FileAttributes.ReparsePoint) != 0;
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
        }

        public abstract bool Exists { get; }

        public override string ToString()
        {
            return FullName;
        }
    }

    public class FileInfoExt : FileSystemInfoExt
    {
        public FileInfoExt(string path)
            : base(path)
        {
        }

        public override bool Exists => File.Exists(FullName);

        /// <summary>A file found through the shell, in the storage of its folder.</summary>
        public static FileInfoExt FromShellObject(Microsoft.WindowsAPICodePack.Shell.ShellObject item, DirectoryInfoExt parent)
        {
            return new FileInfoExt(item.ParsingName) { ShellItem = item, StorageType = parent?.StorageType ?? FALStorage.FileSystem };
        }

        public System.DateTime LastWriteTime => File.GetLastWriteTime(FullName);

        public System.DateTime CreationTime => File.GetCreationTime(FullName);

        public long Length => new FileInfo(FullName).Length;

        public string DirectoryName => Path.GetDirectoryName(FullName);

        public string Extension => Path.GetExtension(FullName);

        /// <summary>
        /// The XMP sidecar of a file: the same path with the extension .xmp (it may not exist);
        /// null for a file without a path.
        /// </summary>
        public static FileInfoExt GetXMPSidecar(FileInfoExt file)
        {
            if (string.IsNullOrEmpty(file?.FullName))
                return null;
            return new FileInfoExt(Path.ChangeExtension(file.FullName, ".xmp"));
        }

        public FileInfoExt GetXMPSidecar() => GetXMPSidecar(this);

        /// <summary>
        /// The times of the file's XMP sidecar, or null when it has none.
        /// </summary>
        public static uCoreServices.IO.FileAttribs FastLastWriteTimeCheckSidecar(FileInfoExt file)
        {
            var sidecar = GetXMPSidecar(file);
            if (sidecar == null || !sidecar.Exists)
                return null;
            return new uCoreServices.IO.FileAttribs { Changed = sidecar.LastWriteTime, Created = sidecar.CreationTime };
        }
    }

    public class DirectoryInfoExt : FileSystemInfoExt
    {
        public DirectoryInfoExt(string path)
            : base(path)
        {
        }

        public override bool Exists => Directory.Exists(FullName);

        /// <summary>The root folder of a drive or portable device, in the drive's storage.</summary>
        public DirectoryInfoExt(DriveInfoExt drive)
            : base(drive.RootPath)
        {
            StorageType = drive.StorageType;
            DiskName = drive.DiskName;
        }

        /// <summary>A folder found through the shell on the given disk.</summary>
        public static DirectoryInfoExt FromShellObject(Microsoft.WindowsAPICodePack.Shell.ShellObject item, string diskName)
        {
            return new DirectoryInfoExt(item.ParsingName) { ShellItem = item, DiskName = diskName };
        }
    }

    /// <summary>
    /// A drive that photos are imported from: its root folder and the storage it is.
    /// </summary>
    public class DriveInfoExt
    {
        public string RootPath;

        public FALStorage StorageType = FALStorage.FileSystem;

        /// <summary>The name the shell knows the drive or device by: a drive's root, a device's parsing name.</summary>
        public string DiskName;

        public string VolumeLabel;

        /// <summary>The serial number of a portable device; null for a drive.</summary>
        public string Serial;

        public PortableDeviceType DeviceType = PortableDeviceType.Storage;

        public DriveInfoExt(DriveInfo drive)
        {
            RootPath = drive.RootDirectory.FullName;
            DiskName = RootPath;
            if (drive.DriveType == DriveType.Network)
            {
                StorageType = FALStorage.NetworkShare;
            }
            try
            {
                VolumeLabel = drive.VolumeLabel;
            }
            catch (System.Exception)
            {
                VolumeLabel = null;
            }
        }

        /// <summary>A portable device the shell lists: its model is shown as its label.</summary>
        public DriveInfoExt(string model, string serial, Microsoft.WindowsAPICodePack.Shell.ShellObject disk)
        {
            RootPath = disk.ParsingName;
            DiskName = disk.ParsingName;
            VolumeLabel = model;
            Serial = serial;
            StorageType = FALStorage.WPD;
        }

        /// <summary>
        /// The drive a folder lies on. A path with no drive root (a network share, a device) has
        /// none: ArgumentException.
        /// </summary>
        public static DriveInfoExt FromPath(string path)
        {
            return new DriveInfoExt(new DriveInfo(Path.GetPathRoot(path)));
        }

        /// <summary>The ready drives of the computer, keyed by their root path.</summary>
        public static System.Collections.Generic.Dictionary<string, DriveInfoExt> GetDrivesInfo()
        {
            var drives = new System.Collections.Generic.Dictionary<string, DriveInfoExt>(System.StringComparer.OrdinalIgnoreCase);
            foreach (var drive in DriveInfo.GetDrives())
            {
                if (drive.IsReady)
                {
                    drives[drive.RootDirectory.FullName] = new DriveInfoExt(drive);
                }
            }
            return drives;
        }
    }
}
