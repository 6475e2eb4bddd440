/*
 * Same shape as the main-database variant: an empty message plus a settable InnerException field.
 */
using System;
namespace uCoreServices.uException;

public class Exception_FailedToSaveTempDB : uException
{
	public Exception InnerException;

	public Exception_FailedToSaveTempDB()
		: base(string.Empty)
	{
	}
}
