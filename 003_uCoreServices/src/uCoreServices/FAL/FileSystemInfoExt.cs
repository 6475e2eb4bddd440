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
