using System.IO;
using System.IO.Hashing;

namespace uCoreServices
{
    /// <summary>
    /// File helpers shared by the parts of the program.
    /// </summary>
    public static class FileUtilite
    {
        /// <summary>
        /// The regular expression of a file mask ("*.jpg", "IMG_????.*"): * any run of characters,
        /// ? one character, the rest literal; it matches whole names.
        /// </summary>
        public static string WildcardToRegex(string pattern)
        {
            return "^" + System.Text.RegularExpressions.Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
        }

        /// <summary>
        /// The 64-bit xxHash of the whole stream, read from its start; the library keeps it on each
        /// picture and groups duplicates by it.
        /// </summary>
        public static ulong GetxxHash(Stream stream)
        {
            stream.Position = 0;
            var hash = new XxHash64();
            hash.Append(stream);
            return hash.GetCurrentHashAsUInt64();
        }

        /// <summary>Opens Explorer on the file's folder with the file selected.</summary>
        public static void OpenInExplorer(string path)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("explorer.exe", "/select,\"" + path + "\"") { UseShellExecute = true });
        }

        /// <summary>The list of watched (known) folders, over the given window.</summary>
        public static void ShowKnownFolders<TWindow>(TWindow owner)
        {
            using var form = new Calretec.UI.frmKnownFolders();
            form.Init();
            form.ShowDialog();
        }
    }
}
