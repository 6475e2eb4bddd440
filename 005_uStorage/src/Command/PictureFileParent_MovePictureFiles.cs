/*
 * Command objects for picture files, each packing its arguments into InputParam, mostly as object
 * ids, for Exec to turn back into live objects and hand to the Executor. They cover moving files
 * between parents, creating a file from file info, deleting files along with face and event
 * follow-up, and dropping link entries. Exec reads InputParam by position, so its indexes must
 * match the order each constructor builds the list in.
 */
namespace uStorage.Command
{
    using System.Collections.Generic;
    using System.Linq;
    using uStorage.Data;

    public class
        PictureFileParent_MovePictureFiles : BaseCommand
    {
        public PictureFileParent_MovePictureFiles(PictureFileParent destination, List<PictureFile> files, PictureFileParent source) : base(null)
        {
            // Stored order is destination, file ids, source; Exec passes index 2 as the from side
            // and index 0 as the to side.
            InputParam = new List<object>()
                         {
                             destination.ObjID,
                             Convert_ObjectsToId(files),
                             source.ObjID,
                         };
        }

        internal
            override void Exec()
        {
            foreach (var file in Convert_IdToPictureFile(InputParam[1] as List<int>))
            {
                Executor.Logic.MovePictureFileFromTo(file, PictureFileParent(InputParam[2]), PictureFileParent(InputParam[0]));
            }
        }
    }

    public class
        PictureFile_CreateNew : CommandWithReturnValue<PictureFile>
    {
        public PictureFile_CreateNew(uCoreServices.FAL.FileInfoExt fileInfo) : base(null)
        {
            // The file info object itself is stored rather than an id, since no picture file
            // exists yet; Exec builds one from it and exposes it as the return value.
            InputParam = new List<object>()
                         {
                             fileInfo,
                         };
        }

        internal
            override void Exec()
        {
            var file = Executor.Fabric.ConstructPictureFile().Init(InputParam[0] as uCoreServices.FAL.FileInfoExt);

            returnValue = file;
        }
    }

    public class
        PictureFile_DeleteFromDB : BaseCommand
    {
        public PictureFile_DeleteFromDB(List<PictureFile> list) : base(null)
        {
            InputParam = new List<object>()
                         {
                             Convert_ObjectsToId(list),
                         };
        }

        internal
            override void Exec()
        {
            var list = Convert_IdToPictureFile(InputParam[0] as List<int>);

            var
                itemsToResetThumbnails = new HashSet<int>();
            // Person clusters and parent ids are read before UnregisterParent and sDeleteFiles
            // run; the parents are used at the end to refresh events.
            var
                cache_Persons = Executor.Faces_GetClusters(false, false);
            // Get all parents
            var
                parents = Executor.PictureFileParent_BulkGetParents(list);

            Executor.Logic.UnregisterParent(list, null);

            Executor.sDeleteFiles(list, false, true);

            foreach (var file in list)
            {
                // Each face id of a deleted file is removed from every loaded cluster that lists
                // it, and the persons are cleaned up once after the loop.
                foreach (var face in file.MetaDataArray.Faces)
                {
                    // Remove face from person clusters
                    cache_Persons.Where(x => x.Faces.Contains(face.FaceObjectId)).ForEach(x => x.Faces.Remove(face.FaceObjectId));

                    if (!itemsToResetThumbnails.Contains(face.FaceObjectId))
                    {
                        itemsToResetThumbnails.Add(face.FaceObjectId);
                    }
                }
            }


            Executor.Faces_PersonsCleanup();


            // Reset cache
            Executor.ResetCache();

            // Distinct refreshes each parent once even when several deleted files shared it, and
            // parents that resolve to anything other than an Event are skipped.
            parents.Distinct().Select(x => Executor.Obj(x)).Where(x => x is Event).ForEach(x =>
                                                                                           {
                                                                                               Executor.Thumbnails_EventCoverAndDates((Event)x);
                                                                                           });
        }
    }

    public class
        PictureFile_RemoveLinks : BaseCommand
    {
        public PictureFile_RemoveLinks(IEnumerable<PictureFile> files) : base(null)
        {
            // The sequence itself is stored, not ids, so it is enumerated only when Exec runs.
            InputParam = new List<object>()
                         {
                             files,
                         };
        }

        internal
            override void Exec()
        {
            var hash = new HashSet<int>((InputParam[0] as IEnumerable<PictureFile>).Select(x => x.objID));

            // ToArray copies the matching links before any TryRemove, so the collection is not
            // changed while the Where query is still walking it; only links whose key's A side is
            // one of the files are removed.
            Executor.Library.PictureFiles.linksPictureFiles.Where(x => hash.Contains(x.Key.A)).ToArray().ForEach(x =>
                                                                                                                 {
                                                                                                                     Executor.Library.PictureFiles.linksPictureFiles.TryRemove(x);
                                                                                                                 });
        }
    }
}
