/*
 * Base for task performers: holds the typed DBTask passed to the constructor and a Completed flag,
 * which only subclasses set, alongside their Start and Stop.
 */
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using uStorage.Data;

namespace Calretec.BusinessLogic.TaskScheduler 
{
    public abstract class TaskPerformerBase<T> : ITaskPerformerBase where T : DBTask
    {
        public T Task;

        private bool _completed;
        public bool Completed { get { return _completed; } set { _completed = value; } }

        public abstract void Start();
        public abstract void Stop();

        public TaskPerformerBase(T task)
        {
            Task = task;
        }
    }
}
