/*
 * Command that sets an object's description. It stores the object's ID and the text rather than
 * the object itself, and Exec turns that ID back into the object when it passes it to the
 * executor.
 */
using System;
using System.Collections.Generic;
using uStorage.Data;

namespace uStorage.Command
{
    [Serializable]
    public class PictureFile_SetDescription : BaseCommand
    {
        public PictureFile_SetDescription(DbPhysical obj, string description)
            : base(null)
        {
            InputParam = new List<Object>
                {
                    (Object)obj.ObjID,
                    (Object)description
                };
        }

        internal override void Exec()
        {
             Executor.DbPhysical_SetDescription(DbPhysical(InputParam[0]), InputParam[1] as String);
        }
    }
}
