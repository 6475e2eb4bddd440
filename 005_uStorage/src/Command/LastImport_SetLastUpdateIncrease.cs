/*
 * Passes an int to LastImport.SetLastUpdateIncrease. Unlike the other direct Execute wrappers,
 * this one still needs Executor assigned, because Exec reads Executor.LastImport.
 */
using System.Collections.Generic;
using uStorage.Data;

namespace uStorage.Command
{
    public class LastImport_SetLastUpdateIncrease : BaseCommand
    {
        public LastImport_SetLastUpdateIncrease(int value) : base(null)
        {
            InputParam = new List<object> { value };
        }
        internal override void Exec()
        {
            Executor.LastImport.SetLastUpdateIncrease((int)InputParam[0]);
            
        }
        public void Execute()
        {
            Exec();
        }
    }


}
