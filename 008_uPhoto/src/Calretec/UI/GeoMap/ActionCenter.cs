using System;

namespace Calretec.UI.GeoMap
{
    /// <summary>
    /// Requests from the places pages to show photos in the library view. The places page passes
    /// the group code of the link clicked (0 to 3, as PlacesInfo.OnShowPhotos does); the library
    /// view that subscribes opens the matching photos.
    /// </summary>
    internal sealed class ActionCenter
    {
        public static ActionCenter Instance { get; } = new ActionCenter();

        public event EventHandler<LibraryViewRequest> LibraryViewRequested;

        public void NavigateToLibraryView(object node, int group)
        {
            LibraryViewRequested?.Invoke(this, new LibraryViewRequest(node, group));
        }
    }

    internal sealed record LibraryViewRequest(object Node, int Group);
}
