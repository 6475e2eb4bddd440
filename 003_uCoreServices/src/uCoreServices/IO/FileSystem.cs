using System.IO;

namespace uCoreServices.IO
{
    /// <summary>
    /// File system helpers over plain paths.
    /// </summary>
    public static class FileSystem
    {
        public static bool IsFileExists(string path)
        {
            return File.Exists(path);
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
    }
}
