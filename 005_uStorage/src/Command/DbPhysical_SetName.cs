/*
 * Renames an object held by reference rather than by id; because Exec never uses Executor, Execute
 * can run the command directly without one.
 */
using System.Collections.Generic;
using uStorage.Data;

namespace uStorage.Command
{
    public class DbPhysical_SetName : BaseCommand
    {
        public DbPhysical_SetName(DbPhysical obj, string newName) : base(null)
        {
            this.InputParam = new List<object> { obj, newName };
        }
        internal override void Exec()
        {
            (this.InputParam[0] as DbPhysical).Name = (string)InputParam[1];
        }

        public void Execute()
        {
            Exec();
        }
    }
}
