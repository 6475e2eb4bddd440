/*
 * A uException subclass that only forwards a caller-supplied message to its base.
 */
namespace uCoreServices.uException;

public class DefaultDBPathNoAccessException : uException
{
	public DefaultDBPathNoAccessException (string message)
		: base(message)
	{

	}
}
