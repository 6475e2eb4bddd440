/*
 * Command that builds a new smart album with the given name, sets it to match all conditions, adds
 * the default conditions and returns it.
 */
using System.Collections.Generic;
using uStorage.Data;

namespace uStorage.Command
{
    public class SmartAlbum_CreateDefault : CommandWithReturnValue<SmartAlbum>
    {
        public SmartAlbum_CreateDefault(string name) : base(null)
        {
            InputParam = new List<object> { name };
        }

        internal override void Exec()
        {
            var m = Executor.Fabric.ConstructSmartAlbum().Init(InputParam[0] as string);
            m.MatchAll = true;
            m.AddDefaultConditions();
            returnValue = m;
        }
    }
}
