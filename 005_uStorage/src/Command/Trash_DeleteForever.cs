using System.Collections.Generic;
using System.IO;
using System.Linq;
using uStorage.Data;

namespace uStorage.Command
{
    /// <summary>
    /// Deletes trash entries for good (ShellActions.Action_DeleteObjectsReal) through the executor's
    /// DelForever_BulkObjects, which drops a trashed file from the library only when the trash is
    /// its last place and no safe holds it. With deleteFiles, the files the library dropped are
    /// also deleted from disk; returns how many of those could not be deleted.
    /// </summary>
    public class Trash_DeleteForever : CommandWithReturnValue<int>
    {
        public Trash_DeleteForever(List<TrashObject> items, bool deleteFiles) : base(null)
        {
            InputParam = new List<object> { Convert_ObjectsToId(items), deleteFiles };
        }

        internal override void Exec()
        {
            var items = Convert_IdToTrashObjects((List<int>)InputParam[0]);

            // The paths are read while the files are still in the library.
            var paths = new Dictionary<int, string>();
            foreach (var item in items)
            {
                IEnumerable<PictureFile> files = Executor.ObjectNullable(item.DeletedObjectID) switch
                {
                    PictureFile file => new[] { file },
                    PictureFileParent parent => Executor.PictureFileParent_GetPictures(parent),
                    _ => Enumerable.Empty<PictureFile>()
                };
                foreach (var file in files)
                    paths.TryAdd(file.ObjID, Executor.Pic_FullFilePath(file));
            }

            Executor.DelForever_BulkObjects(items);
            Executor.ResetCache(null);

            returnValue = 0;
            if (!(bool)InputParam[1])
                return;

            // Only files that left the library go from disk; a file kept in another album, event
            // or safe stays.
            foreach (var pair in paths.Where(x => !Executor.Library.PictureFiles.files.ContainsKey(x.Key)))
            {
                try
                {
                    if (File.Exists(pair.Value))
                        File.Delete(pair.Value);
                }
                catch (IOException)
                {
                    returnValue++;
                }
                catch (System.UnauthorizedAccessException)
                {
                    returnValue++;
                }
            }
        }
    }
}
