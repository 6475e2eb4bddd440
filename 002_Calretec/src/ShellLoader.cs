internal static partial class ShellLoader
{
    /// <summary>
    /// Runs Load during static initialization and stores the returned flag.
    /// </summary>
    private static readonly bool loaded = Load();
}
