using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.WindowsAPICodePack.Shell;

namespace Calretec.Platform.Shell
{
    /// <summary>
    /// The shell namespace the import browser walks: the desktop at its root, This PC (the
    /// drives and portable devices) under it, and the folders of each drive.
    /// </summary>
    public class ShellBrowser
    {
        private readonly ShellItem desktopItem;
        private readonly ShellItem myComputerItem;

        public ShellBrowser()
        {
            desktopItem = new ShellItem(uPhoto.TR.Import.Desktop, DesktopPath, this, null);
            myComputerItem = new ShellItem(uPhoto.TR.Import.This_PC, KnownFolders.Computer.Path, this, desktopItem);
        }

        /// <summary>The user's desktop folder.</summary>
        internal static string DesktopPath => Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

        public ShellItem DesktopItem => desktopItem;

        public ShellItem MyComputerItem => myComputerItem;

        /// <summary>
        /// The item of a folder, with its parents up to its drive under This PC (so the browser
        /// can go up from it); null when the folder does not exist.
        /// </summary>
        public ShellItem SetPath(string path)
        {
            if (string.IsNullOrEmpty(path) || !uCoreServices.IO.FileSystem.IsDirectoryExists(path))
            {
                return null;
            }
            Stack<DirectoryInfo> folders = new Stack<DirectoryInfo>();
            for (DirectoryInfo folder = new DirectoryInfo(path); folder != null; folder = folder.Parent)
            {
                folders.Push(folder);
            }
            ShellItem item = myComputerItem;
            while (folders.Count > 0)
            {
                DirectoryInfo folder = folders.Pop();
                item = new ShellItem(folder.Parent == null ? folder.FullName : folder.Name, folder.FullName, this, item);
            }
            return item;
        }

        /// <summary>The drives and devices of This PC, as the shell lists them.</summary>
        internal List<ShellItem> GetDrives()
        {
            List<ShellItem> drives = new List<ShellItem>();
            foreach (ShellObject drive in KnownFolders.Computer)
            {
                drives.Add(new ShellItem(drive.Name, drive.ParsingName, this, myComputerItem));
            }
            return drives;
        }
    }
}
