/*
 * Moves albums and folders into a target folder without copying, reattaching the originals under
 * the target through the Logic layer. Sources of any other type are skipped silently.
 */
using System;
using System.Collections.Generic;
using uStorage.Data;
using uStorage.Data.Albums;

namespace uStorage.Command
{
    public class Command_CutPaste : BaseCommand
    {
        public Command_CutPaste(DbPhysical target, List<DbPhysical> source) : base(null)
        {
            // Same folder-only rule as copy-paste: any other target throws ArgumentException.
            if (!(target is uStorage.Data.Folder)) throw new ArgumentException("Target should be a folder only");

            this.InputParam = new List<object>(){target.ObjID, Convert_ObjectsToId(source)};
        }

        internal override void Exec()
        {
            Folder target = (Folder)Executor.Obj((int)InputParam[0]);
            List<DbPhysical> objects = Convert_IdToDbPhysical((List<int>)InputParam[1]);

            foreach (DbPhysical dbPhysical in objects)
            {
                var obj = dbPhysical as AlbumBase;
                // Albums move through Folders_MoveAlbumToFolder and folders through
                // Folders_AddFolderIntoFolder.
                if (obj is not null)
                {
                    (Executor as InstanceExecutor).Logic.Folders_MoveAlbumToFolder((AlbumBase) dbPhysical, target);
                    continue;
                }

                var objFolder = dbPhysical as Folder;
                if (objFolder is not null)
                {
                    (Executor as InstanceExecutor).Logic.Folders_AddFolderIntoFolder((Folder)dbPhysical, target);
                    continue;
                }
            }
        }
    }
}
