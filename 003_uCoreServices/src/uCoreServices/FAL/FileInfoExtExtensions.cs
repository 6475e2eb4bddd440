using System.IO;

namespace uCoreServices.FAL
{
    public static class FileInfoExtExtensions
    {
        /// <summary>The file name without its extension ("a.jpg" gives "a").</summary>
        public static string WithoutExtension(FileInfoExt file)
        {
            return Path.GetFileNameWithoutExtension(file.FullName);
        }
    }
}
