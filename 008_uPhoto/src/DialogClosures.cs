/// <summary>
/// Holds no members of its own.
/// </summary>
internal sealed partial class DialogClosures
{
}
