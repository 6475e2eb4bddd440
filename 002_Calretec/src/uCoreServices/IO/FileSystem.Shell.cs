namespace uCoreServices.IO
{
    public static partial class FileSystem
    {
        /// <summary>
        /// The files of a folder read through the shell (a portable device's folders too), as one
        /// flat list; with recursive, those of its subfolders too, in the folder's storage. progress
        /// (may be null) counts the entries as they are found.
        /// </summary>
        public static System.Collections.Generic.List<FAL.FileInfoExt> EnumerateFilesFlat(FAL.DirectoryInfoExt directory, bool recursive, FilesEnumerationProgress progress)
        {
            var shell = new Calretec.BusinessLogic.GraphicManager();
            var result = shell.Run(directory, "*", progress);
            result.RemoveAll(f => f.ShellItem is Microsoft.WindowsAPICodePack.Shell.ShellContainer);
            if (recursive)
            {
                foreach (FAL.DirectoryInfoExt sub in shell.DirectoryGetSubdirectories(directory))
                {
                    sub.StorageType = directory.StorageType;
                    sub.DiskName = directory.DiskName;
                    result.AddRange(EnumerateFilesFlat(sub, true, progress));
                }
            }
            return result;
        }
    }
}
