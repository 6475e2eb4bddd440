/*
 * Calls Load once during static initialization and stores the returned flag.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.Win32;

internal static partial class NativeLoader
{
    private static readonly bool loaded = Load();
}
