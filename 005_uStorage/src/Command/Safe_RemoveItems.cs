/*
 * Command that takes physical items out of a safe. The safe and items are kept as IDs and turned
 * back into objects in Exec.
 */
using System.Collections.Generic;
using System.Linq;
using uStorage.Data;

namespace uStorage.Command
{
    public class Safe_RemoveItems : BaseCommand
    {
        public Safe_RemoveItems(Safe safe, List<DbPhysical> items) : base(null)
        {
            InputParam = new() { safe.ObjID, Convert_ObjectsToId(items) };
        }

        internal override void Exec()
        {
            // Distinct keeps one copy of each returned ID, so no object is handled twice.
            var ids = Executor.Logic.Safe_RemoveFromSafe(Safe(InputParam[0]), Convert_IdToDbPhysical((List<int>)InputParam[1])).Distinct();
            // Only returned IDs that resolve to an Event get their cover and dates recomputed.
            foreach(var e in ids.Select(x => Executor.Obj(x)).Where(x => x is Event).Cast<Event>())
                Executor.Thumbnails_EventCoverAndDates(e);
            Executor.ResetCache(null);
        }
    }
}
