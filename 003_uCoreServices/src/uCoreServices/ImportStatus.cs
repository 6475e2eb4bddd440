/*
 * Import states. Progressing is the zero value, so it is the default.
 */
namespace uCoreServices
{
	public enum ImportStatus
	{
		Progressing,
		Canceled,
		Stoped
	}
}
