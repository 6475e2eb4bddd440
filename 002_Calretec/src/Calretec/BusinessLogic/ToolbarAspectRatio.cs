/*
 * Record that carries one boolean state and compares by value like any record.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

#nullable enable
namespace Calretec.BusinessLogic
{
    public record ToolbarAspectRatio(bool state);
  } 
