using System.IO;

namespace uCoreServices.IO
{
    /// <summary>
    /// File system helpers over plain paths.
    /// </summary>
    public static partial class FileSystem
    {
        public static bool IsFileExists(string path)
        {
            return File.Exists(path);
        }

        public static bool IsDirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        public static void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Sets the file's last-write time to Changed and its creation time to Created.
        /// </summary>
        public static void SetFileDates(FileAttribs attribs, string path)
        {
            File.SetLastWriteTime(path, attribs.Changed);
            File.SetCreationTime(path, attribs.Created);
        }

        /// <summary>
        /// The file's format from its first bytes (FAL.GetFileFormat), with the video containers
        /// (Mov, Mp4) reported as Video.
        /// </summary>
        public static Enumerations.BinaryFormat FastDetectFileFormat(FAL.FileInfoExt file)
        {
            var format = FAL.FAL.GetFileFormat(file);
            if (format == Enumerations.BinaryFormat.Mov || format == Enumerations.BinaryFormat.Mp4)
                return Enumerations.BinaryFormat.Video;
            return format;
        }

        /// <summary>Joins a folder and a name (Path.Combine).</summary>
        public static string PathCombine(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }

        /// <summary>Moves a folder with everything in it to a new path.</summary>
        public static void DirectoryMove(string source, string destination)
        {
            Directory.Move(source, destination);
        }

        /// <summary>Sets the file's creation time.</summary>
        public static void SetFileCreationDate(System.DateTime created, string path)
        {
            File.SetCreationTime(path, created);
        }

        /// <summary>
        /// The files of a folder as one flat list; with recursive, those of its subfolders too.
        /// </summary>
        public static System.Collections.Generic.List<FAL.FileInfoExt> EnumerateFilesFlat(FAL.DirectoryInfoExt directory, bool recursive)
        {
            var result = new System.Collections.Generic.List<FAL.FileInfoExt>();
            // A drive's root holds folders that can't be read (System Volume Information): they are passed over.
            var options = new EnumerationOptions { RecurseSubdirectories = recursive, IgnoreInaccessible = true, AttributesToSkip = 0 };
            foreach (string file in Directory.EnumerateFiles(directory.FullName, "*", options))
                result.Add(new FAL.FileInfoExt(file));
            return result;
        }
    }
}
