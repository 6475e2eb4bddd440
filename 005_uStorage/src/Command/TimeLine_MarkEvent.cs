using System.Collections.Generic;
using uStorage.Data;

namespace uStorage.Command
{
    /// <summary>
    /// Hides the event from the timeline (true) or puts it back (false).
    /// </summary>
    public class TimeLine_MarkEvent : BaseCommand
    {
        public TimeLine_MarkEvent(Event target, bool hide) : base(null)
        {
            InputParam = new List<object> { target.ObjID, hide };
        }

        internal override void Exec()
        {
            if ((bool)InputParam[1])
            {
                Executor.Logic.Timeline_AddToExcluded(Event(InputParam[0]));
            }
            else
            {
                Executor.Logic.Timeline_RemoveFromExcluded(Event(InputParam[0]));
            }
        }
    }
}
