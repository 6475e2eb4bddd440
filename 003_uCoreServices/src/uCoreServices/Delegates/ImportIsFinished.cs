/*
 * Declares a parameterless void delegate type, used to signal that an import has finished.
 */
namespace uCoreServices.Delegates
{
	public delegate void ImportIsFinished();
}
