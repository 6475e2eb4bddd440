/*
 * Adds up ThumbnailLength over picture files, faces, persons and all library objects and returns
 * the total as ulong, e.g. 100 + 20 + 5 + 10 gives 135.
 */
using System.Linq;

namespace uStorage.Command
{
    public class DBSizeCommand : CommandWithReturnValue<ulong>
    {
        public DBSizeCommand() : base(null) { }
        internal override void Exec()
        {
            var p1 = (ulong) Executor.Library.PictureFiles.files.Sum(x => x.Value.ThumbnailLength);
            var p2 = (ulong) Executor.Library.PictureFiles.faces.Sum(x => x.Value.ThumbnailLength);
            var p3 = (ulong) Executor.Library.PictureFiles.persons.Sum(x => x.Value.ThumbnailLength);
            var p4 = (ulong)Executor.Library.listAllObjects.Sum(x => x.Value.ThumbnailLength);
            returnValue = p1 + p2 + p3 + p4;
        }


    }
}
