internal static partial class StartupFlagsFour
{
    /// <summary>
    /// Runs acu once, during the class's static initialization, keeping its result.
    /// </summary>
    private static readonly bool initialized = acu();
}
