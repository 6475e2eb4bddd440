using System;
using System.Collections.Generic;
using System.IO;

namespace Calretec.Platform.Shell
{
    /// <summary>
    /// An item of the shell namespace as the import browser shows it: a folder or a file by its
    /// path, or a virtual folder (the desktop, This PC, a portable device) by its shell parsing
    /// name ("::{...}"). Its sub-folders and sub-files are read when it is expanded.
    /// </summary>
    public class ShellItem : IComparable<ShellItem>, IComparable
    {
        private readonly ShellBrowser browser;
        private List<ShellItem> subFolders;
        private List<ShellItem> subFiles;
        private int imageIndex = -1;

        public ShellItem(string text, string path, ShellBrowser browser, ShellItem parentItem)
        {
            Text = text;
            Path = path;
            this.browser = browser;
            ParentItem = parentItem;
        }

        /// <summary>The name shown for the item.</summary>
        public string Text { get; }

        /// <summary>The file-system path of the item, or the shell parsing name of a virtual one.</summary>
        public string Path { get; }

        public ShellItem ParentItem { get; }

        /// <summary>What the browser knows of the item: a DirectoryInfoExt, FileInfoExt or DriveInfoExt.</summary>
        public object Tag { get; set; }

        /// <summary>False for the shell's virtual folders (This PC, a portable device), whose path is a parsing name.</summary>
        public bool IsFileSystem => !IsVirtualPath(Path);

        public bool IsFolder => !IsFileSystem || Directory.Exists(Path);

        /// <summary>A folder the system hides from the user (System Volume Information, $RECYCLE.BIN).</summary>
        public bool IsSystemFolder
        {
            get
            {
                if (!IsFileSystem || !Directory.Exists(Path))
                {
                    return false;
                }
                FileAttributes attributes = File.GetAttributes(Path);
                return (attributes & FileAttributes.System) != 0 && (attributes & FileAttributes.Hidden) != 0;
            }
        }

        /// <summary>The index of the item's icon in the system image list (ShellImageList).</summary>
        public int ImageIndex
        {
            get
            {
                if (imageIndex < 0)
                {
                    imageIndex = ShellImageList.GetIconIndex(this);
                }
                return imageIndex;
            }
        }

        /// <summary>The folders in this item, read by Expand; null before.</summary>
        public List<ShellItem> SubFolders => subFolders;

        /// <summary>The files in this item, read by Expand; null before.</summary>
        public List<ShellItem> SubFiles => subFiles;

        /// <summary>Forgets the sub-folders and/or sub-files read so far, so that the next Expand reads them again.</summary>
        public void Clear(bool clearFolders, bool clearFiles)
        {
            if (clearFolders)
            {
                subFolders = null;
            }
            if (clearFiles)
            {
                subFiles = null;
            }
        }

        /// <summary>
        /// Reads the item's sub-files and/or sub-folders (those not read yet). The desktop holds
        /// This PC and the desktop folder's contents; This PC holds the drives and devices; a
        /// folder its own entries but the hidden ones. A folder that can't be read is shown empty.
        /// </summary>
        public bool Expand(bool expandFiles, bool expandFolders, IntPtr winHandle)
        {
            if (expandFolders && subFolders == null)
            {
                subFolders = new List<ShellItem>();
                if (browser != null && this == browser.DesktopItem)
                {
                    subFolders.Add(browser.MyComputerItem);
                }
                if (browser != null && this == browser.MyComputerItem)
                {
                    subFolders.AddRange(browser.GetDrives());
                }
                else
                {
                    foreach (string directory in GetEntries(true))
                    {
                        subFolders.Add(new ShellItem(System.IO.Path.GetFileName(directory), directory, browser, this));
                    }
                }
            }
            if (expandFiles && subFiles == null)
            {
                subFiles = new List<ShellItem>();
                foreach (string file in GetEntries(false))
                {
                    subFiles.Add(new ShellItem(System.IO.Path.GetFileName(file), file, browser, this));
                }
            }
            return true;
        }

        private IEnumerable<string> GetEntries(bool directories)
        {
            string path = GetConvertedPath(this);
            if (path == null || !Directory.Exists(path))
            {
                return Array.Empty<string>();
            }
            // As the shell lists a folder: hidden and system entries are left out, and so are
            // those that can't be read.
            EnumerationOptions options = new EnumerationOptions();
            try
            {
                return directories ? Directory.GetDirectories(path, "*", options) : Directory.GetFiles(path, "*", options);
            }
            catch (UnauthorizedAccessException)
            {
                return Array.Empty<string>();
            }
            catch (IOException)
            {
                return Array.Empty<string>();
            }
        }

        /// <summary>
        /// The file-system folder or file behind a shell item: its path, the user's desktop folder
        /// for the desktop, null for a virtual folder with no folder behind it (This PC, a device).
        /// </summary>
        public static string GetConvertedPath(ShellItem item)
        {
            if (item == null)
            {
                return null;
            }
            if (item.browser != null && item == item.browser.DesktopItem)
            {
                return ShellBrowser.DesktopPath;
            }
            return item.IsFileSystem ? item.Path : null;
        }

        internal static bool IsVirtualPath(string path)
        {
            return path == null || path.StartsWith("::", StringComparison.Ordinal);
        }

        public int CompareTo(ShellItem other)
        {
            return other == null ? 1 : string.Compare(Text, other.Text, StringComparison.CurrentCultureIgnoreCase);
        }

        int IComparable.CompareTo(object obj)
        {
            return CompareTo(obj as ShellItem);
        }

        /// <summary>Two items are the same when they stand for the same path.</summary>
        public override bool Equals(object obj)
        {
            return obj is ShellItem other && string.Equals(Path, other.Path, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return Path == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(Path);
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
