using System.Collections.Generic;
using uStorage.Data;

namespace uStorage.Command
{
    /// <summary>
    /// Puts the items into the safe; the counterpart of Safe_RemoveItems.
    /// </summary>
    public class Safe_AddItems : BaseCommand
    {
        public Safe_AddItems(Safe safe, List<DbPhysical> items) : base(null)
        {
            InputParam = new() { safe.ObjID, Convert_ObjectsToId(items) };
        }

        internal override void Exec()
        {
            Executor.Logic.Safe_AddToSafe(Safe(InputParam[0]), Convert_IdToDbPhysical((List<int>)InputParam[1]));
            // What the safe now hides leaves the cached counts.
            Executor.ResetCache(null);
        }
    }
}
