/// <summary>
/// Holds two independent flags, one for enabled and one for locked state.
/// </summary>
internal sealed class FlagPair
{
    public bool IsEnabled;
    public bool IsLocked;
}
