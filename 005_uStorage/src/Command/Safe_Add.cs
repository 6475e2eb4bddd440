/*
 * Command that creates a safe from a name and password through the executor and returns the new
 * safe.
 */
using System.Collections.Generic;
using uStorage.Data;

namespace uStorage.Command
{
    public class Safe_Add : CommandWithReturnValue<Safe>
    {
        public Safe_Add(string name, string pass) : base(null)
        {
            InputParam = new List<object> { name, pass };
        }

        internal override void Exec()
        {
            returnValue = Executor.Safe_Add((string)InputParam[0], (string)InputParam[1]);
            // The light-type cache is refreshed only after Safe_Add returns, so it is rebuilt with
            // the new safe present.
            Executor.Cache_RefreshLightTypes();
        }
    }
}
