using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using uCoreServices.Interfaces;
using uStorage;
using Windows.ApplicationModel.DataTransfer;

namespace uPhoto.Controls
{
    /// <summary>
    /// State of a drag that started in the thumbnail grid, shared by its drag handlers.
    /// </summary>
    internal static class ZGlobalResources
    {
        /// <summary>The picture shown under the pointer while dragging (with the count drawn on it for several items).</summary>
        internal static Bitmap DragIcon;

        /// <summary>True from DragStarting until DropCompleted.</summary>
        internal static bool IsDragging;

        /// <summary>The thumbnail the drag started on.</summary>
        internal static ThumbInfo DraggedItem;

        /// <summary>
        /// The library objects a drag carries, read back from its text (SortHelper.Prefix and the
        /// ids): null for a drag from elsewhere; ids that name no object any more are skipped.
        /// </summary>
        internal static object DraggedObject(Microsoft.UI.Xaml.DragEventArgs e)
        {
            string text = e.DataView.Contains(StandardDataFormats.Text) ? e.DataView.GetTextAsync().GetAwaiter().GetResult() : string.Empty;
            if (text == null || !text.StartsWith(SortHelper.Prefix, StringComparison.Ordinal))
            {
                return null;
            }

            var objects = new List<IThumbObject>();
            foreach (string id in text.Substring(SortHelper.Prefix.Length).Split(SortHelper.Separator, StringSplitOptions.RemoveEmptyEntries))
            {
                if (int.TryParse(id, out int objId) && DB.DBInstance.Executor.ObjectNullable(objId) is IThumbObject obj)
                {
                    objects.Add(obj);
                }
            }
            return objects;
        }

        /// <summary>
        /// A picture dropped on an album, event or folder becomes its cover (the first picture
        /// when several were dragged).
        /// </summary>
        internal static void CreateCover(object source, IThumbObject target)
        {
            var cover = (source as List<IThumbObject>)?.OfType<uStorage.Data.PictureFile>().FirstOrDefault();
            if (cover == null)
            {
                return;
            }
            switch (target)
            {
                case uStorage.Data.Album album:
                    DB.DBInstance.ExecCommand(new uStorage.Command.Album_SetCover(album, cover));
                    break;
                case uStorage.Data.Event ev:
                    DB.DBInstance.ExecCommand(new uStorage.Command.Event_SetCover(ev, cover));
                    break;
                case uStorage.Data.Folder folder:
                    DB.DBInstance.ExecCommand(new uStorage.Command.Folder_SetCover(folder, cover));
                    break;
            }
        }

        /// <summary>
        /// Drag.WorkOn / Drag.WorkWith drops: DragDropCenter.CanDrop never answers these two, so no
        /// drop reaches them; what they were to do is not told by any file, and they do nothing.
        /// </summary>
        internal static void WorkOn(object source, IThumbObject target)
        {
        }

        internal static void WorkWith(object source, IThumbObject target)
        {
        }
    }
}
