using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.Models;
using Calretec.Platform.Win;
using uCoreServices;
using uCoreServices.Interfaces;
using uStorage.Data;
using WinForms = System.Windows.Forms;

namespace Calretec.UI.Controller
{
    /// <summary>The menus' helpers: what the selection allows and the clicks of the built items.</summary>
    internal static class Extensions
    {
        /// <summary>A selection of photos and videos only, not empty.</summary>
        internal static bool allAreMediaFiles(SelectionDescriptor selection, List<IThumbObject> items)
        {
            return items.Count > 0 && selection.allPicsAndVideos;
        }

        /// <summary>Every object is one of the library's own: a photo, a folder or what holds photos.</summary>
        internal static bool allAreMediaFiles(List<IThumbObject> items)
        {
            return items.All(i => i is PictureFile || i is PictureFileParent || i is Folder);
        }

        /// <summary>Something was cut or copied and can be pasted.</summary>
        internal static bool ClipboardHasValidData()
        {
            return ThumbObjectStore.thumbObjects.Count > 0 && ThumbObjectStore.cacheEntry != ThumbObjectStore.ClipboardMode.None;
        }

        /// <summary>Shows the folder a parent-folder item names (its Tag).</summary>
        internal static void CopyAlbumLocation(object sender, EventArgs e)
        {
            if ((sender as WinForms.ToolStripItem)?.Tag is Folder folder)
                AlbumSourceRegistry.Navigate(new uState(folder));
        }

        /// <summary>Opens the selected photos with the program an "open with" item names (its Tag).</summary>
        internal static void OpenWithApplication(object sender, EventArgs e)
        {
            if ((sender as WinForms.ToolStripItem)?.Tag is FileAssociations.AssociationDescriptor application)
                ThumbnailRotation.OpenFilesInEditor(application, DataContext.Instance.Selection.Select(t => t.DBObject).OfType<PictureFile>().ToList());
        }

        /// <summary>The settings' list of editing programs.</summary>
        internal static void EditApplicationsList(object sender, EventArgs e)
        {
            ThumbnailRotation.Toolbar_Settings();
        }

        /// <summary>Chooses the default editor of an extension (the item's Tag, as ".jpg").</summary>
        internal static void SetDefaultEditor(object sender, EventArgs e)
        {
            if ((sender as WinForms.ToolStripItem)?.Tag is string extension)
                new SetDefaultEditorController().Init(extension);
        }
    }
}

internal static partial class ThumbnailRotation
{
    /// <summary>
    /// Opens the photos with a program: its open command with each file in place of "%1" (or the
    /// file after the program when the command names none).
    /// </summary>
    internal static void OpenFilesInEditor(FileAssociations.AssociationDescriptor application, List<PictureFile> pictures)
    {
        foreach (PictureFile picture in pictures)
        {
            string file = uStorage.DB.DBInstance.Executor.Pic_FullFilePath(picture);
            string command = application.OpenCommand ?? string.Empty;
            string executable;
            string arguments;
            if (command.StartsWith("\""))
            {
                int end = command.IndexOf('"', 1);
                executable = command.Substring(1, end - 1);
                arguments = command.Substring(end + 1).Trim();
            }
            else
            {
                // A bare program path (GetApplicationDescriptor) may hold spaces itself.
                int space = System.IO.File.Exists(command) ? -1 : command.IndexOf(' ');
                executable = space < 0 ? command : command.Substring(0, space);
                arguments = space < 0 ? string.Empty : command.Substring(space + 1).Trim();
            }
            arguments = arguments.Contains("%1") ? arguments.Replace("%1", file) : (arguments + " \"" + file + "\"").Trim();
            Calretec.Platform.Process.StartShell(executable, arguments);
        }
    }
}
