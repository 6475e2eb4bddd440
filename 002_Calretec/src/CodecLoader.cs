/*
 * Calls Load during static initialization and stores the flag it returns.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

internal static partial class CodecLoader
{
    private static readonly bool loaded = Load();
}
