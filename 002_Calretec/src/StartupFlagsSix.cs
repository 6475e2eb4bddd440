internal static partial class StartupFlagsSix
{
    /// <summary>
    /// Runs ada once, during the class's static initialization, keeping its result.
    /// </summary>
    private static readonly bool initialized = ada();
}
