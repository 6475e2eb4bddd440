using Calretec.Models;

internal sealed partial class ImageActions
{
    /// <summary>The thumbnails view of the current screen.</summary>
    private static ThumbnailsPanelView GetThumbnailView() => ApplicationModel.CurrentModel.GetThumbnailsView();
}
