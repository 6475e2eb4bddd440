// The type initialisers of the start-up classes run these methods once and keep their result.
// Nothing else in the tree says what they prepared, so each one reports success and does no
// further work.

internal static partial class StartupFlagsOne
{
    private static bool xv() => true;
}

internal static partial class StartupFlagsTwo
{
    private static bool xy() => true;
}

internal static partial class StartupFlagsThree
{
    private static bool zz() => true;
}

internal static partial class StartupFlagsFour
{
    private static bool acu() => true;
}

internal static partial class StartupFlagsFive
{
    private static bool acx() => true;
}

internal static partial class StartupFlagsSix
{
    private static bool ada() => true;
}

internal static partial class ResourceLoader
{
    private static bool Load() => true;
}

internal static partial class KernelLoader
{
    private static bool Load() => true;
}

internal static partial class ShellLoader
{
    private static bool Load() => true;
}

internal static partial class NativeLoader
{
    private static bool Load() => true;
}

internal static partial class ComLoader
{
    private static bool Load() => true;
}

internal static partial class CodecLoader
{
    private static bool Load() => true;
}

internal static partial class Initializer
{
    private static bool Initialize() => true;
}
