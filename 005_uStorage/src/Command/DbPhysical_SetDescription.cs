/*
 * Sets an object's description, choosing at construction time between the picture-file setter and
 * the general setter.
 */
using System.Collections.Generic;
using uStorage.Data;

namespace uStorage.Command
{
    public class DbPhysical_SetDescription : BaseCommand
    {
        public DbPhysical_SetDescription(DbPhysical obj, string description) : base(null)
        {
            // The third entry records whether obj is a PictureFile, so Exec picks its route
            // without checking the type of the resolved object again.
            this.InputParam = new List<object> { obj.ObjID, description, obj is uStorage.Data.PictureFile };
        }
        internal override void Exec()
        {
            if ((bool)InputParam[2])
            {
                Executor.PictureFile_SetDescription(PictureFile(InputParam[0]), InputParam[1] as string);
            }
            else
            {
                Executor.DbPhysical_SetDescription(DbPhysical(InputParam[0]), InputParam[1] as string);
            }


        }
    }
}
