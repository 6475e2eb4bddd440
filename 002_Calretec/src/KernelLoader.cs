/*
 * Runs Load as part of static initialization and keeps the returned flag.
 */
using System.CodeDom.Compiler;
using System.Linq.Expressions;

using System.Numerics;
using CommunityToolkit.Mvvm.ComponentModel;
using FlickrNet;

internal static partial class KernelLoader
{
    private static readonly bool loaded = Load();
}
