/*
 * Command that undeletes a picture file by removing every TrashObject whose DeletedObjectID equals
 * the file's ObjID from the library's object list.
 */
using uStorage.Data;

namespace uStorage.Command
{
    public class Trash_UndeleteFile : BaseCommand
    {
        public Trash_UndeleteFile(PictureFile obj) : base(null)
        {
            InputParam = new() { obj.ObjID };
        }

        internal override void Exec()
        {
            Executor.Library.listAllObjects
                .RemoveAll(x => x is TrashObject && ((TrashObject)x).DeletedObjectID == (int)InputParam[0]);
        }
    }
}
