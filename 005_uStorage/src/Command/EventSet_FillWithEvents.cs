/*
 * Hands a list of events to EventSet_SetEvents for the given set. Both are stored as references,
 * not ids, so any change made to the list before Exec runs is what gets applied.
 */
using System.Collections.Generic;
using uStorage.Data;

namespace uStorage.Command
{
    public class EventSet_FillWithEvents : BaseCommand
    {
        public EventSet_FillWithEvents(List<Event> events, EventSet set) : base(null)
        {
            InputParam = new List<object> { set, events };
        }

        internal override void Exec()
        {
            List<Event> events = (List<Event>)InputParam[1];
            EventSet set = (EventSet)InputParam[0];

            Executor.Logic.EventSet_SetEvents(events, set);
        }
    }
}
