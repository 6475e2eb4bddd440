/*
 * Calls Load during static initialization and keeps the flag it returns.
 */
using System.CodeDom.Compiler;
using System.Linq.Expressions;

internal static partial class ComLoader
{
    private static readonly bool loaded = Load();
}
