/*
 * Creates a named folder inside a target and returns it, or moves one folder under another. Both
 * commands resolve folder ids when they run and call the Logic layer.
 */
using System.Collections.Generic;
using uStorage.Data;

namespace uStorage.Command
{
    public class Folder_CreateNewInFolder : CommandWithReturnValue<Folder>
    {
        public Folder_CreateNewInFolder(Folder target, string newFolderName) : base(null)
        {
            InputParam = new List<object> { target.ObjID, newFolderName };

        }
        internal override void Exec()
        {
             returnValue = (Executor as InstanceExecutor).Logic.Folders_CreateNewFolder((string)  InputParam[1], Folder(InputParam[0]));

        }
    }

    public class Folder_MoveToFolder : BaseCommand
    {
        public Folder_MoveToFolder(Folder child, Folder newparent) : base (null)
        {
            // The child id comes first and the new parent second, matching the argument order of
            // Folders_AddFolderIntoFolder in Exec.
            InputParam = new List<object> { child.ObjID, newparent.ObjID };
        }
        internal override void Exec()
        {
            (Executor as InstanceExecutor).Logic.Folders_AddFolderIntoFolder( Folder(InputParam[0]), Folder(InputParam[1]));

        }
    }
}
