internal static partial class StartupCheckSix
{
    /// <summary>
    /// Initialize runs once, when this class's static state is first initialized.
    /// </summary>
    private static readonly bool initialized = Initialize();
}
