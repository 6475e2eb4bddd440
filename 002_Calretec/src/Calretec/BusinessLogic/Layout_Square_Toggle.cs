/*
 * Declares an empty record with no members that can serve as a marker type.
 */
using System.Runtime.CompilerServices;


#nullable enable
namespace Calretec.BusinessLogic
{
    public record Layout_Square_Toggle;
  } 
