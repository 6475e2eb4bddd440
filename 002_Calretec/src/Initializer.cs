/*
 * Calls Initialize during static initialization and stores the flag it returns.
 */
using System.Runtime.Versioning;

internal static partial class Initializer
{
    private static readonly bool initialized = Initialize();
}
