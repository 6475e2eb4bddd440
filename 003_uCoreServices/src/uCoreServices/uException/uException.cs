/*
 * Base for the custom exceptions shown here; it only forwards the message to Exception.
 */
using System;
namespace uCoreServices.uException;

public class uException : Exception
{
	public uException(string msg)
		: base(msg)
	{
	}
}
