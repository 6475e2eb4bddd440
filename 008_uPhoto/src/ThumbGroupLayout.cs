/// <summary>
/// Adds no members to ThumbsViewBase.
/// </summary>
internal sealed class ThumbGroupLayout : ThumbsViewBase
{
}
