/*
 * Runs Initialize once, when this class's static initializer first executes.
 */
using System.Windows.Forms;

internal static partial class GlobalSetup
{
    private static readonly bool initialized = Initialize();
}
