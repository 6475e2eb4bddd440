using Microsoft.UI.Xaml.Controls;
using uCoreServices;

namespace Calretec.WinUI
{
    /// <summary>A screen that holds a thumbnail view (ApplicationModel.GetThumbnailsView finds it).</summary>
    public interface IThumbnailsHostPage
    {
        IThumbnailsView ThumbnailsView { get; }
    }

    /// <summary>
    /// The page the content frame shows for a collection of thumbnails: it holds the thumbnail
    /// view of the current state.
    /// </summary>
    public sealed class ThumbnailsPage : UserControl, IThumbnailsHostPage
    {
        public ThumbnailsPage(UserControl thumbnailsView)
        {
            Content = thumbnailsView;
        }

        public IThumbnailsView ThumbnailsView => Content as IThumbnailsView;
    }
}
