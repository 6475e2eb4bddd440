/*
 * Sends library objects to the trash: either one object, followed by a cache reset, or a batch of
 * picture files with an optional parent passed to the bulk trash call.
 */
using System.Collections.Generic;
using System.Linq;
using uStorage.Data;

namespace uStorage.Command
{
    public class DbPhysical_MoveToTrash : BaseCommand
    {
        public DbPhysical_MoveToTrash(DbPhysical obj) : base(null)
        {
            this.InputParam = new List<object>() { obj.ObjID };
        }

        internal override void Exec()
        {
            DbBase target = DbPhysical(InputParam[0]);

            Executor.MoveToTrash(target);

            // Passing null resets the cache after the move; the bulk command below does not call
            // ResetCache.
            Executor.ResetCache(null);
        }
    }

    public class DbPhysical_MoveToTrashMultipleFiles : BaseCommand
    {
        public DbPhysical_MoveToTrashMultipleFiles(List<PictureFile> list, DbBase parent) : base(null)
        {
            // Index 1 stays null when no parent is given, and Exec checks it before looking
            // anything up.
            this.InputParam = new List<object>() { Convert_ObjectsToId(list), null};

            if (parent is not null)
            {
                InputParam[1] = parent.ObjID;
            }
        }

        internal override void Exec()
        {
            DbBase parent = (InputParam[1]) is not null? Executor.Obj((int) InputParam[1]) : null;
            // Distinct removes entries that are equal under default equality before the bulk move.
            List<PictureFile> _pics = Convert_IdToPictureFile((List<int>) InputParam[0]).Distinct().ToList();
            // A non-null parent that is not a PictureFileParent throws InvalidCastException here.
            Executor.MoveToTrash_BulkFiles(_pics, (PictureFileParent)parent);
        }
    }
}
