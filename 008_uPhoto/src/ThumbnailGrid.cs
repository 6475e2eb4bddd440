internal sealed class ThumbnailGrid : ThumbsViewBase
{
}
