using System.Collections.Generic;
using System.Linq;
using uStorage.Data;

namespace uStorage.Command
{
    /// <summary>
    /// Removes a safe from the library (SafeCommands.Action_DeleteSafe, bibaDebug), through the
    /// executor's Safe_Remove, once its items are taken out of it.
    /// </summary>
    public class Safe_Delete : BaseCommand
    {
        public Safe_Delete(Safe safe) : base(null)
        {
            InputParam = new List<object> { safe.ObjID };
        }

        internal override void Exec()
        {
            var safe = Safe(InputParam[0]);
            // Its photos are taken out of it first, so that nothing stays protected by a safe that is gone.
            Executor.Logic.Safe_RemoveFromSafe(safe, Executor.Safe_GetSafedObjects(safe).OfType<DbPhysical>().ToList());
            Executor.Safe_Remove(safe);
            // The cache refresh runs after the safe is removed, so the safe count no longer holds it.
            Executor.Cache_RefreshLightTypes();
            Executor.ResetCache(null);
        }
    }
}
