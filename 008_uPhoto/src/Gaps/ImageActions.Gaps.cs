using uPhoto.Controls;
using Calretec.Models;

internal sealed partial class ImageActions
{
    /// <summary>The thumbnails view of the current screen.</summary>
    private static ThumbViewGL GetThumbnailView() => ApplicationModel.CurrentModel.GetThumbnailsView();
}
