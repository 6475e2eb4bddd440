/*
 * Removes one event, looked up by id when the command runs, through the Logic layer's
 * EventSet_RemoveEvent.
 */
using System.Collections.Generic;
using uStorage.Data;

namespace uStorage.Command
{
    public class DeleteEventCommand : BaseCommand
    {
        public DeleteEventCommand(Event e)
            : base(null)
        {
            InputParam = new List<object> { e.ObjID };
        }
        internal override void Exec()
        {
            Executor.Logic.EventSet_RemoveEvent (Executor.Obj((int)InputParam[0]) as Event);
        }
    }
}
