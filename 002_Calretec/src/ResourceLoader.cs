/*
 * Runs Load during static initialization and keeps the flag it returns.
 */
using System.CodeDom.Compiler;
using System.Linq.Expressions;
using Microsoft.WindowsAPICodePack.Shell;

internal static partial class ResourceLoader
{
    private static readonly bool loaded = Load();
}
