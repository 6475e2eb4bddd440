/// <summary>
/// Adds no members to ThumbsViewBase beyond its constructor.
/// </summary>
internal sealed class ThumbGroupLayout : ThumbsViewBase
{
    public ThumbGroupLayout(Calretec.ViewModels.ThumbsViewModel viewModel)
        : base(viewModel)
    {
    }
}
