/*
 * Passes the event, held by reference rather than by id, to the Logic layer's
 * EventSet_RemoveEvent.
 */
using System.Collections.Generic;
using uStorage.Data;

namespace uStorage.Command
{
    public class EventSet_RemoveEvent : BaseCommand
    {
        public EventSet_RemoveEvent(Event target) : base(null)
        {
            InputParam = new List<object> { target };
        }

        internal override void Exec()
        {
            Event target = (Event)InputParam[0];

            Executor.Logic.EventSet_RemoveEvent(target);
        }
    }
}
