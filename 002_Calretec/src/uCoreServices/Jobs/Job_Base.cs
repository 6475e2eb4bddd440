/*
 * Job callback delegate and job enums; members take implicit values from 0, so reordering them
 * changes stored numbers.
 */
namespace uCoreServices.Jobs
{
    public delegate void JobDelegate(Job job);

    public enum JobStatus : int
    {
        Waiting, Running, Paused, Completed, Canceled, Failed
    }

    public enum JobLevel : int
    {
        Background, Shared, Exclusive, System
    }

    public enum StopMode : int
    {
        None, Stop, Cancel
    }

}
