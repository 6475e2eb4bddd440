using System.Collections.Generic;
using uStorage.Data;

namespace uStorage.Command
{
    /// <summary>
    /// Removes a safe from the library (SafeCommands.Action_DeleteSafe, bibaDebug), through the
    /// executor's Safe_Remove.
    /// </summary>
    public class Safe_Delete : BaseCommand
    {
        public Safe_Delete(Safe safe) : base(null)
        {
            InputParam = new List<object> { safe.ObjID };
        }

        internal override void Exec()
        {
            Executor.Safe_Remove(Safe(InputParam[0]));
            // The cache refresh runs after the safe is removed, so the safe count no longer holds it.
            Executor.Cache_RefreshLightTypes();
            Executor.ResetCache(null);
        }
    }
}
