/*
 * Defines immutable records that bundle the data of thumbnail events, such as a context-menu
 * request, a thumbnail update, a loaded view, a size change and a selection change.
 */
using uCoreServices.Interfaces;
using uPhoto.Controls;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using System.Collections.Generic;

namespace Calretec.BusinessLogic
{
    public record ThumbnailsShowContextMenu(object sender, List<ThumbInfo> selectedThumbs, ThumbInfo clickedThumb, PointerRoutedEventArgs args, IContextMenu xamlContextMenu);
    public record ThumbnailsUpdateThumbnail(ThumbInfo obj, IThumbObject new_part);
    public record ThumbnailsViewHasLoaded(object view);
    public record ThumbnailsThumbSizeChanged(object sender, int size);
    /// <summary>
    /// The all flag defaults to false, so callers may pass only a selection.
    /// </summary>
    public record ThumbnailsSetSelection(IList<IThumbObject> selection, bool all = false);

}
