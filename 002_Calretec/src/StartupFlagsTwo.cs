internal static partial class StartupFlagsTwo
{
    /// <summary>
    /// Set once, by the call shown, during the class's static initialization.
    /// </summary>
    private static readonly bool initialized = xy();
}
