using System;
using System.Collections.Generic;
using System.Drawing;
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
    }
}
