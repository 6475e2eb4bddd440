/// <summary>
/// Static class with no members.
/// </summary>
internal static class Aggregates
{
}
