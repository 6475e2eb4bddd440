namespace uPhoto.Controls
{
    /// <summary>
    /// The text a drag out of the thumbnail grid carries (ThumbViewGL.SwapChainHost_DragStarting):
    /// Prefix, then the dragged objects' ids joined with Separator. The grid's drag handlers take
    /// only texts that start with Prefix, so a drag from elsewhere is ignored.
    /// </summary>
    internal static class SortHelper
    {
        internal const string Prefix = "uPhoto.Thumbnails:";

        internal const string Separator = ",";
    }
}
