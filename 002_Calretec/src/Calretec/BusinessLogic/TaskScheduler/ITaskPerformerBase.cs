/*
 * Minimal contract for a task performer: start, stop, and a completion flag.
 */
namespace Calretec.BusinessLogic.TaskScheduler
{
    public interface ITaskPerformerBase
    {
        void Stop();
        void Start();
        bool Completed { get; set; }

    }

}
