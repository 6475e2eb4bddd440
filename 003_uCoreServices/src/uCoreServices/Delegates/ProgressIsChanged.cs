/*
 * Declares a delegate type that carries a progress percentage and an Unknown flag.
 */
namespace uCoreServices.Delegates
{
	public delegate void ProgressIsChanged( double Percent, bool Unknown );
}
