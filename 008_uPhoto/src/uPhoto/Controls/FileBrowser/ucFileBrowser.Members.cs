using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Calretec.Platform.Shell;
using Microsoft.WindowsAPICodePack.Shell;
using PortableDeviceLib;

// Pieces of the import screen's file browser that its other half (ucFileBrowser.cs) and its caller
// ucImportView use.

namespace uPhoto.Controls.FileBrowser
{
    public partial class ucFileBrowser
    {
        public ucFileBrowser()
        {
            InitializeComponent();
            DoubleBuffered = true;
            items = new List<ShellItem>();
            fileItems = new List<ShellItem>();
            selection = new List<ShellItem>();
            pendingSelection = new List<ShellItem>();
            icons = new Dictionary<int, Icon>();
            thumbnails = new Dictionary<string, Image>();
            // A 100-pixel cell: a 64-pixel thumbnail (or a 48-pixel icon in its 72-pixel frame)
            // with two lines of its name below.
            cellSize = 100;
            thumbnailSize = 64;
            iconSize = 48;
            defaultIcon = SystemIcons.Application;
            textFont = FontManager.GetFont(FontFamilies.SegoeUI, 8.25f);
            selectionPen = new Pen(Color.FromArgb(195, 195, 195), 2f);
            refreshCallback = Refresh;
            scrollBar.ValueChanged += ScrollBar_ValueChanged;
        }

        /// <summary>
        /// Keeps the folder being browsed as the library's last import folder, where the import
        /// screen opens next time (ucImportView.FirstPath).
        /// </summary>
        public void Save()
        {
            string path = ShellItem.GetConvertedPath(currentShell);
            if (uCoreServices.IO.FileSystem.IsDirectoryExists(path))
            {
                uCoreServices.Settings.ProjectSettings.DB.LastImportPath = path;
            }
        }

        /// <summary>A drive of This PC is the shell item when the shell names both alike.</summary>
        private static bool IsDriveOfShellItem(ShellObject drive, ShellItem item)
        {
            return string.Equals(drive.ParsingName, item.Path, System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>A portable device is shown as the drive of its friendly name (as DrivesManager matches them).</summary>
        private static bool IsDeviceOfDrive(PortableDevice device, ShellObject drive)
        {
            return device.FriendlyName == drive.Name;
        }
    }
}

/// <summary>The pictures the file browser draws: its tiled background and a folder's picture.</summary>
internal static class ResourceController
{
    /// <summary>The tiled background; an empty picture when the resource is not there.</summary>
    internal static Image GetFileBrowserBackground() => ImageResources.Get("FileBrowserBackground") ?? new Bitmap(1, 1);

    internal static Image GetFolderImage() => ImageResources.Get("folder") ?? new Bitmap(1, 1);
}
