internal static partial class StartupFlagsFive
{
    /// <summary>
    /// Runs acx once, during the class's static initialization, keeping its result.
    /// </summary>
    private static readonly bool initialized = acx();
}
