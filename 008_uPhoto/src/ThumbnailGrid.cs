/// <summary>
/// Thumbnail grid view built entirely on its base class.
/// </summary>
internal sealed class ThumbnailGrid : ThumbsViewBase
{
    public ThumbnailGrid(Calretec.ViewModels.ThumbsViewModel viewModel)
        : base(viewModel)
    {
    }
}
