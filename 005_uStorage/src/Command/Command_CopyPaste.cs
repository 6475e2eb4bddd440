/*
 * Copies albums and folders into a target folder by cloning each source and attaching the clone
 * there. The constructor rejects a non-folder target and stores ids, which Exec resolves again
 * before copying.
 */
using System;
using System.Collections.Generic;
using uStorage.Data;
using uStorage.Data.Albums;
using uStorage.Data.Interfaces;

namespace uStorage.Command
{
    public class Command_CopyPaste : BaseCommand
    {
        public Command_CopyPaste(DbPhysical target, List<DbPhysical> source) : base(null)
        {
            // Checked at construction, before any id is stored.
            if (!(target is uStorage.Data.Folder)) throw new ArgumentException("Target should be a folder only");

            this.InputParam = new List<object>() { target.ObjID, Convert_ObjectsToId(source) };
        }

        internal override void Exec()
        {
            Folder target = (Folder) Executor.Obj((int) InputParam[0]);
            List<DbPhysical> objects = Convert_IdToDbPhysical((List<int>) InputParam[1]);

            foreach (DbPhysical dbPhysical in objects)
            {
                DbPhysical result = null;

                var obj = dbPhysical as AlbumBase;
                // An album that does not implement IDBObjectClonable is skipped without a copy or
                // an error.
                if (obj is not null)
                {
                    var objClone = dbPhysical as IDBObjectClonable;
                    if (objClone is not null)
                    {
                        result = (AlbumBase) Executor.Clone(dbPhysical);
                        (Executor as InstanceExecutor).Logic.Folders_MoveAlbumToFolder((AlbumBase) result, target);
                    }
                    continue;
                }

                var objFolder = dbPhysical as Folder;
                if (objFolder is not null)
                {
                    // Folders use Clone_Folder instead of the generic Clone, and the copy is then
                    // added under the target.
                    result = (Folder)Executor.Clone_Folder(dbPhysical as Folder);
                    (Executor as InstanceExecutor).Logic.Folders_AddFolderIntoFolder((Folder)result, target);
                    continue;
                }

                // A source that is neither an album nor a folder stops the loop with
                // NotImplementedException, and copies made earlier in the loop stay in place.
                throw new NotImplementedException();
            }
        }
    }
}
