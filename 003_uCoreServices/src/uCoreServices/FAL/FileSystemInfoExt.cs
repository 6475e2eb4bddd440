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
    }

    /// <summary>
    /// A drive that photos are imported from: its root folder and the storage it is.
    /// </summary>
    public class DriveInfoExt
    {
        public string RootPath;

        public FALStorage StorageType = FALStorage.FileSystem;

        public DriveInfoExt(DriveInfo drive)
        {
            RootPath = drive.RootDirectory.FullName;
            if (drive.DriveType == DriveType.Network)
            {
                StorageType = FALStorage.NetworkShare;
            }
        }
    }
}
