/*
 * Read-only view of a job's size, progress and name, which Job implements.
 */
namespace uCoreServices.Jobs
{
	public interface IJobStatus
	{
		int JobSize { get; }

		int JobProgress { get; }

		string Name { get; }
	}
}
