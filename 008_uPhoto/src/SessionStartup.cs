/*
 * Runs Initialize once, when this class's static initializer first executes.
 */
using System.Windows.Forms;
using Calretec.BusinessLogic;
using uCoreServices.FAL;

internal static partial class SessionStartup
{
    private static readonly bool initialized = Initialize();
}
