/*
 * Declares a parameterless void delegate type used for hiding a splash screen.
 */
namespace uCoreServices.Delegates
{
	public delegate void HideSplashScreenDelegate();
}
