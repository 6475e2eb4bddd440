/// <summary>
/// Holds a reference to one import job state, fixed at construction.
/// </summary>
internal sealed class ServiceContextHolder
{
	private readonly ImportJobState jobState;

	public ServiceContextHolder(ImportJobState jobState)
	{
		this.jobState = jobState;
	}
}
