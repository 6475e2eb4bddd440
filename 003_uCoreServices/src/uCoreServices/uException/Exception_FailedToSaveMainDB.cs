/*
 * A uException with an empty message; its public InnerException field hides the base property of
 * that name.
 */
using System;
namespace uCoreServices.uException;

public class Exception_FailedToSaveMainDB : uException
{
	public Exception InnerException;

	public Exception_FailedToSaveMainDB()
		: base(string.Empty)
	{
	}
}
