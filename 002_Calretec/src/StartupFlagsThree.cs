internal static partial class StartupFlagsThree
{
    /// <summary>
    /// Set once, by the call shown, during the class's static initialization.
    /// </summary>
    private static readonly bool initialized = zz();
}
