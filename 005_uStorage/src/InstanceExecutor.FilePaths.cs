/*
 * Serves the library's picture files, task queue, web accounts, path, statistics and calendar data
 * directly from the shared `_library` object and its index collections. Path helpers build a
 * file's full path from two parts: a shared first-path record looked up by key, and the file's own
 * second path. The existence and change checks and the sidecar index refresh all start from that
 * composed path. The task queue is guarded by a lock on the queue object itself, while the current
 * task and the Gmail account are plain fields. The index repair, index rebuild and media-type
 * cache refresh each walk the whole `files` dictionary, so their cost grows with the library.
 */
using System.Linq;
using System.IO;
using System;
using System.Collections.Generic;
using uCoreServices;
using uCoreServices.Enumerations;
using uCoreServices.FAL;
using uCoreServices.IO;
using uCoreServices.Interfaces;
using uCoreServices.TreeView;
using uStorage.Data;
using uStorage.Data.Albums;
using uStorage.ViewModel;
using static System.String;
using Album = uStorage.Data.Album;
using Location = uStorage.Data.Location;
using WebAccountGoogle = uStorage.Data.WebAccountGoogle;
using static uCoreServices.Enumerations.BinaryFormat;

namespace uStorage
{
    /// <summary>
    /// Facade for accessing AlbumsPage/AlbumBanners/TagsList/FilesList data without making dependencies.
    /// </summary>
    public partial class InstanceExecutor
    {

        /// <summary>
        /// Refreshes only the keyword and description indexes from an XMP sidecar. If
        /// `GetXMPSidecar` returns null, nothing on the file changes. The old keyword index entries
        /// are deleted in their own write session before the metadata is overwritten, so the
        /// deletion still sees the old keywords.
        /// </summary>
        internal void UpdateIndexesFromSidecar(PictureFile file, FileInfoExt fileInfo, GraphicProcessor.MetaData_GeneralItem newMetadata)
        {

            // update sidecar info
            var sidecarfile = FileInfoExt.GetXMPSidecar(fileInfo);
            if (sidecarfile != null)
            {
                // Even when the sidecar does not exist on disk, the rest of the block still runs:
                // the flag becomes false and the new metadata is still copied in.
                file.SidecarXMPPresent = sidecarfile.Exists;
                file.XMPSidecarLastWriteTime = sidecarfile.LastWriteTime;

                // collect old indexes
                using (new DBSessionWrite(Db))
                {
                    Del_Ndx_KeyWordsToPictureFile(file);
                }

                // Only caption, description, keywords and rating come from the new metadata; every
                // other metadata field on the file keeps its current value.
                file.MetaDataArray.Caption = newMetadata.Caption;
                file.MetaDataArray.Description = newMetadata.Description;
                file.MetaDataArray.IPTC_Keywords = newMetadata.IPTC_Keywords;
                file.MetaDataArray.Rating = newMetadata.Rating;

                // update indexes
                using (new DBSessionWrite(Db))
                {                    
                    // A second write session re-adds the description and keyword indexes from the
                    // values just copied in.
                    PictureFile_SetDescription(file, file.MetaDataArray.Description);
                    Add_Ndx_KeyWordsToPictureFile(file);
                }

                // mark pic.Score as invalid
                file.InvalidateScore();
                // Reading `Score` right after invalidating it makes the score be recalculated now;
                // the returned value itself is not used.
                var score = file.Score; // recalculate score

            }
        }




        /// <summary>
        /// Returns a new list, so adding to or removing from it does not change the library, but
        /// its items are the same file objects.
        /// </summary>
        public List<PictureFile> GetPictureFiles()
        {
            return _library.PictureFiles.files.Values.ToList();
        }

        public Dictionary<string, int> GetPictureFilesConstraints()
        {
            // Copies the path constraint map into a new dictionary, so callers can change the copy
            // without touching the library's map.
            return _library.PictureFiles.constr_FilePath.ToDictionary(x => x.Key, x => x.Value);
        }

        // tasks-related

        public DBTask Tasks_Deque()
        {
            // With no queue this returns null, and an empty queue also gives null, so callers
            // cannot tell the two cases apart.
            if (_library.tasks != null)
                lock (_library.tasks)
                {
                    if (_library.tasks.Count > 0)
                        return _library.tasks.Dequeue();
                }
            return null;
        }
        public void Tasks_Enqueue(DBTask task)
        {
            // Without a queue the task is silently dropped.
            if (_library.tasks != null)
                lock (_library.tasks)
                    _library.tasks.Enqueue(task);
        }


        public void Tasks_Discard(DBTask task)
        {
            if (_library.tasks != null)
            {
                lock (_library.tasks)
                {
                    // Rebuilds the queue without the given task, keeping the order of the rest and
                    // dropping every matching entry. For example, the queue A, B, A, C becomes B,
                    // C after discarding A. All of this happens under the queue lock.
                    var remaining = _library.tasks.ToList().Where(x => x != task).ToList();
                    _library.tasks.Clear();
                    foreach (var t in remaining)
                        _library.tasks.Enqueue(t);
                }
            }
        }

        /// <summary>
        /// Sets the current executed task. This service method only sets/resets task currently 
        /// executing.
        /// </summary>
        /// <param name="task">
        /// The <see cref="DBTask"/> to set as current.
        /// </param>
        public void Tasks_SetCurrent(DBTask task)
        {
            // Plain assignment with no lock, unlike the queue operations.
            _library.task_current = task;
        }

        /// <summary>
        /// Clears (empty) current task queue.
        /// </summary>
        public void Tasks_Clear()
        {
            // Unlike the other queue methods, there is no null check here, so `_library.tasks`
            // must already exist before this is called.
            lock (_library.tasks)
                _library.tasks.Clear();
        }

        /// <summary>
        /// Gets the task currently executed.
        /// </summary>
        /// <returns>
        /// The <see cref="DBTask"/> currently executed.
        /// </returns>
        public DBTask Tasks_GetCurrent()
        {
            return _library.task_current;
        }

        /* web accounts */

        public List<WebAccount> WebAccounts_Get()
        {
            // The list is copied while the read session is open, so the caller gets a snapshot
            // rather than the live collection.
            using (new DBSessionRead(Db))
            {
                return _library.web_accounts.ToList();
            }
        }

        public WebAccountGoogle WebAccounts_GetGmail()
        {
            // The Gmail account is read and written without a database session, unlike the web
            // account list.
            return _library.gmail_account;
        }

        public void WebAccounts_SetGmail(WebAccountGoogle acc)
        {
            _library.gmail_account = acc;
        }

        public void WebAccounts_Add(WebAccount account)
        {
            // Changes to the account list are made inside a write session.
            using (new DBSessionWrite(Db))
            {
                _library.web_accounts.Add(account);
            }
        }

        public void WebAccounts_Remove(WebAccount account)
        {
            using (new DBSessionWrite(Db))
            {
                _library.web_accounts.Remove(account);
            }
        }

        /// <summary>
        /// Removes index entries that point at object ids missing from the file dictionary, then
        /// calls the cover check for each person. Inner index maps left empty are kept rather than
        /// removed.
        /// </summary>
        internal void FixCorruptedIndexesCommand()
        {
            // find all flooded indexes

            // trash
            foreach (var deleted in Trash_GetAllTrashObjects().ToList())
            {
                // The trash loop works on a copied list, so removing from `listAllObjects` inside
                // it is allowed. It removes the trash record's own id, and only when the object
                // that record refers to exists in neither collection.
                if (!Library.listAllObjects.ContainsKey(deleted.DeletedObjectID) && !Library.PictureFiles.files.ContainsKey(deleted.DeletedObjectID))
                    Library.listAllObjects.Remove(deleted.objID);
            }

            foreach (var index in Library.PictureFiles.index_KeyWordsToPictureFile.Keys)
            {
                // Each index maps a key to an inner map of file ids. Only the stale file ids are
                // removed here; the outer key stays even when nothing is left under it.
                Library.PictureFiles.index_KeyWordsToPictureFile[index].Keys.ForEach(x =>
                {
                    if (!Library.PictureFiles.files.ContainsKey(x))
                    {
                        Library.PictureFiles.index_KeyWordsToPictureFile[index].TryRemove(x, out _);
                    }
                });
            }

            foreach (var index in Library.PictureFiles.index_CameraModelToPictureFile.Keys)
            {
                Library.PictureFiles.index_CameraModelToPictureFile[index].Keys.ForEach(x =>
                {
                    if (!Library.PictureFiles.files.ContainsKey(x))
                    {
                        Library.PictureFiles.index_CameraModelToPictureFile[index].TryRemove(x, out _);
                    }
                });
            }

            foreach (var index in Library.PictureFiles.index_DiscriptionToPhysicalObject.Keys)
            {
                Library.PictureFiles.index_DiscriptionToPhysicalObject[index].Keys.ForEach(x =>
                {
                    if (!Library.PictureFiles.files.ContainsKey(x))
                    {
                        Library.PictureFiles.index_DiscriptionToPhysicalObject[index].TryRemove(x, out _);
                    }
                });
            }

            foreach (var index in Library.PictureFiles.index_CreateDateToPictureFile.Keys)
            {
                Library.PictureFiles.index_CreateDateToPictureFile[index].Keys.ForEach(x =>
                {
                    if (!Library.PictureFiles.files.ContainsKey(x))
                    {
                        Library.PictureFiles.index_CreateDateToPictureFile[index].TryRemove(x, out _);
                    }
                });
            }

            Library.PictureFiles.index_TagedPictureFiles.RemoveWhere(x =>
            {
                return !Library.PictureFiles.files.ContainsKey(x);
            });

            // The favourites set can hold ids of non-file objects, so an id is kept if it is found
            // in either the file dictionary or `listAllObjects`.
            Library.PictureFiles.index_FavouritedPictureFiles.RemoveWhere(x =>
            {
                return !Library.PictureFiles.files.ContainsKey(x) && !Library.listAllObjects.ContainsKey(x);
            });



            foreach (Person person in Faces_GetPersons())
            {
                // Runs only after the index cleanup, for every person that `Faces_GetPersons`
                // returns.
                Faces_PersonEnsureCover(person, 0);
            }
        }

        /// <summary>
        /// Rebuild all indexes
        /// </summary>
        internal void RebuildIndexes()
        {
            // Clears only these four indexes; the tagged and favourited sets are not cleared or
            // rebuilt here.
            Library.PictureFiles.index_CameraModelToPictureFile.Clear();
            Library.PictureFiles.index_CreateDateToPictureFile.Clear();
            Library.PictureFiles.index_DiscriptionToPhysicalObject.Clear();
            Library.PictureFiles.index_KeyWordsToPictureFile.Clear();
            
            // collect objects in trash
            var trashIds = new Dictionary<int, object>();
            // Several trash records may name the same object, so only the first one per object id
            // is stored.
            foreach (var trashObject in Trash_GetAllTrashObjects())
            {
                if (!trashIds.ContainsKey(trashObject.DeletedObjectID))
                    trashIds.Add(trashObject.DeletedObjectID, trashObject);
            }

            foreach (var file in Library.PictureFiles.files.Values)
            {
                // Trashed files are left out of the rebuilt indexes; each remaining file goes
                // through the general index update and then the description index.
                if (!trashIds.ContainsKey(file.ObjID))
                {
                    UpdateNdxsWithNewFile(file);
                    Add_Ndx_DiscriptionToPhysicalObject(file, file.description);
                }
            }
        }
        
        public FirstPath EnsureFirstPath(string path)
        {
            return _library.PictureFiles.EnsureFirstPath(path, Fabric);
        }

        public void UpdateFirstPath(FirstPath obj, string value)
        {
            _library.PictureFiles.UpdateFirstPath(obj, value);
        }

        /// <summary>
        /// The `id` argument is not used; the whole thumbnail array is returned.
        /// </summary>
        public byte[] GetTumbnailArray(int id)
        {
            return _library.Thumbnails;
        }






        public FirstPath Pic_FileFirstPath(PictureFile pic)
        {
            // `fileFirstPath` is a key into the shared first-path table; many files can share one
            // first-path record.
            return _library.PictureFiles.FirstPath(pic.fileFirstPath);
        }

        public string Pic_FileFirstPathString(PictureFile pic)
        {
            return Pic_FileFirstPath(pic).Path;
        }

        /// <summary>
        /// A bare drive first path such as "D:" gets an explicit backslash, because
        /// `Path.Combine("D:", "photos\a.jpg")` would give the drive-relative "D:photos\a.jpg".
        /// With the backslash the result is "d:\photos\a.jpg" after lowercasing. Index 1 is read
        /// before the length is checked, so the first path must be at least two characters long.
        /// </summary>
        public string Pic_FullFilePath(PictureFile pic)
        {
            var fp = Pic_FileFirstPath(pic);

            string path;

            if (fp.Path[1] == ':' && fp.Path.Length == 2)
            {
                path = fp.Path + '\\' + pic.FileSecondPath;
            }
            else
            {
                path = Path.Combine(fp.Path, pic.FileSecondPath);
            }

            // The result is lowercased, so it suits comparisons but not case-sensitive file
            // systems; `Pic_OriginalFullFilePath` keeps the original case.
            return path.ToLower();
        }

        /// <summary>
        /// Builds exactly the same lowercased path as `Pic_FullFilePath`.
        /// </summary>
        public string Pic_GetFullFilePath(PictureFile pic)
        {
            var fp = Pic_FileFirstPath(pic);

            string path;

            if (fp.Path[1] == ':' && fp.Path.Length == 2)
            {
                path = fp.Path + '\\' + pic.FileSecondPath;
            }
            else
            {
                path = Path.Combine(fp.Path, pic.FileSecondPath);
            }

            return path.ToLower();
        }

        public string Pic_GetFileFirstPath(PictureFile pic)
        {
            return Pic_FileFirstPath(pic).Path;
        }


        /// <summary>
        /// Same composition as `Pic_FullFilePath` but without lowercasing; the existence checks
        /// below use this form.
        /// </summary>
        public string Pic_OriginalFullFilePath(PictureFile pic)
        {
            var fp = Pic_FileFirstPath(pic);

            string path;

            if (fp.Path[1] == ':' && fp.Path.Length == 2)
            {
                path = fp.Path + '\\' + pic.FileSecondPath;
            }
            else
            {
                path = Path.Combine(fp.Path, pic.FileSecondPath);
            }

            return path;
        }


        public FirstPath Pic_GetFileFirstPathObj(PictureFile pic)
        {            
            return Pic_FileFirstPath(pic);
        }


        /// <summary>
        /// By default the file system is always asked. When `skipNetwork` is set, UNC paths are
        /// reported as existing without touching the network, and local paths are still checked.
        /// </summary>
        public bool Pic_TestPictureStreamExists(PictureFile pic, bool skipNetwork = false)
        {
            if (IsNullOrEmpty(Pic_FullFilePath(pic)))
            {
                return false;
            }

            if (!skipNetwork)
            {
                return FileSystem.IsFileExists(Pic_OriginalFullFilePath(pic));
            }

            // A leading double backslash marks a UNC network share path.
            if (Pic_OriginalFullFilePath(pic).StartsWith("\\\\"))
            {
                return true;
            }

            return FileSystem.IsFileExists(Pic_OriginalFullFilePath(pic));
        }


        public bool FaceViewModel_TestPictureStreamExists(FaceViewModel f, bool skipNetwork = false)
        {
            // A face with no file has no picture stream to test.
            if (f.File == null) return false;
            return Pic_TestPictureStreamExists(f.File, skipNetwork);
        }

        /// <summary>
        /// Compares the file on disk with the values recorded on `pic` and writes some of them back
        /// onto `pic`. If the file does not exist, both change flags stay at their defaults.
        /// </summary>
        public FileChanges Check_LastWriteTimeOfFile_IsChanged(PictureFile pic)
        {
            FileChanges fileChanges = new ();

            var file = new FileInfoExt(Pic_FullFilePath(pic));

            if (file.Exists)
            {
                // On the first check the write time is only recorded, so that field alone does not
                // count as a change.
                if (pic.LastWriteTimeOfFile == DateTime.MinValue)
                {
                    pic.LastWriteTimeOfFile = file.LastWriteTime;
                }

                // The file counts as changed if its write time, its creation time or its size
                // differs from the recorded values.
                fileChanges.FileChanged = pic.LastWriteTimeOfFile != file.LastWriteTime ||
                                           pic.CreationTimeOfFile != file.CreationTime ||
                                           pic.MetaDataArray.Length != file.Length;

                // check sidecar
                var sidecarfile = FileInfoExt.GetXMPSidecar(file);
                if (sidecarfile != null)
                {
                    // If no sidecar object is returned, the previous presence flag is kept.
                    pic.SidecarXMPPresent = sidecarfile.Exists;
                }

                if (pic.SidecarXMPPresent)
                {
                    var sidecarAttribs = FileInfoExt.FastLastWriteTimeCheckSidecar(file);

                    // A sidecar seen for the first time has its time recorded and is reported as
                    // changed, so it gets processed once.
                    if (pic.XMPSidecarLastWriteTime == DateTime.MinValue)
                    {
                        pic.XMPSidecarLastWriteTime = sidecarAttribs.Changed;
                        fileChanges.SidecarChanged = true;
                    }
                    else
                    {
                        fileChanges.SidecarChanged = pic.XMPSidecarLastWriteTime != sidecarAttribs.Changed;
                    }
                }
            }

            return fileChanges;
        }


        /// <summary>
        /// Returns, in order: total files (videos included, despite the variable name), videos,
        /// persons, faces and total bytes.
        /// </summary>
        public (uint, uint, uint, uint, ulong) Stat()
        {
            var photos_cnt = (uint)_library.PictureFiles.files.Count;
            var video_cnt = (uint)_library.PictureFiles.files.Values.Where(x => x is VideoFile).Count();

            return (
                photos_cnt,
                video_cnt,
                (uint)_library.PictureFiles.persons.Count,
                (uint)_library.PictureFiles.faces.Count,
                (ulong)_library.PictureFiles.files.Values.Sum(x => x.MetaDataArray.Length) // Total size
            );
        }


        public Dictionary<string, int> StatFormats()
        {
            // Counts files by extension, lowercased and without the dot, using a parallel query:
            // "IMG.JPG" counts toward "jpg". "unknown" is used only when `GetExtension` returns
            // null, so a file with no extension is counted under the empty string.
            var formats = _library.PictureFiles.files.Values.AsParallel().Select(x =>
            {
                string ext = Path.GetExtension(x.FileSecondPath);

                if (ext != null)
                {
                    ext = ext.TrimStart('.').ToLower();
                }
                else
                {
                    ext = "unknown";
                }

                return ext;
            }).GroupBy(ext => ext, result => result, (key, group) => new { k=key, v=group.Count() }).ToDictionary(x => x.k, x => x.v);

            return formats;
        }



        /// <summary>
        /// Reads the cached value rather than counting; neither refresh method below writes this
        /// key.
        /// </summary>
        public int Cached_FilesCount
        {
            get => MediaTypesCache[CollectionType.File];
        }


        public IEnumerable<Album> AlbumsSet_AlbumsWithoutProtected()
        {
            // Albums that are closed safes are left out.
            var closed = Safe_GetAllClosedAlbums();
            return Albums.Where(x => !closed.Contains(x));
        }

        /// <summary>
        /// Recounts every media-type bucket over the files that are in no closed safe and not
        /// removed or trashed. Each bucket is a separate pass over that list.
        /// </summary>
        internal void Cache_RefreshMediaTypes()
        {
            var closedFiles = new HashSet<PictureFile>();
            foreach (var file in Safe_GetAllClosedPictureFiles())
            {
                closedFiles.Add(file);
            }

            var allFiles = Filter_RemovedTrashedFiles(_library.PictureFiles.files.Values.Where(x => !closedFiles.Contains(x))).ToList();

            // Only files with a lens model are used for the lens test, so `ToLower` is never
            // called on a null model.
            var allWithLens = allFiles.Where(x => !IsNullOrEmpty(x.MetaDataArray.EXIF.LensModel)).ToList();

            MediaTypesCache[CollectionType.MediaType_Selfie] = allFiles.Count(x => x.MetaDataArray.EXIF.CustomRendered == 3);
            MediaTypesCache[CollectionType.MediaType_Instagram] = allFiles.Count(x => "Instagram".Equals(x.MetaDataArray.EXIF.SoftwareUsed));
            MediaTypesCache[CollectionType.MediaType_Exposure] = allFiles.Count(x => x.MetaDataArray.EXIF.ShutterSpeed >= (decimal)0.4);
            MediaTypesCache[CollectionType.MediaType_Pano] = allFiles.Count(x => x.MetaDataArray.Panorama);
            MediaTypesCache[CollectionType.MediaType_Pano2] = allFiles.Count(x => x.MetaDataArray.EXIF.CustomRendered == 8);
            // The lowercased name prefix test makes "IMG_" and "img_" match alike.
            MediaTypesCache[CollectionType.MediaType_iphone] = allFiles.Count(x => (x.FileFormat == BinaryFormat.Png) && x.Name.ToLower().StartsWith("img_"));
            // All the lens model text tests ignore case.
            MediaTypesCache[CollectionType.MediaType_iphonefront_1] = allWithLens.Count(x => (x.MetaDataArray.EXIF.LensModel.ToLower().Contains("iphone") || x.MetaDataArray.EXIF.LensModel.ToLower().Contains("ipad")) && x.MetaDataArray.EXIF.LensModel.ToLower().Contains("front"));
            MediaTypesCache[CollectionType.MediaType_Video] = allFiles.Count(x => x is IVideoFile);
            MediaTypesCache[CollectionType.MediaType_HEIC] = allFiles.Count(x => x.PictureFormat == BinaryFormat.Heic);
        }


        internal void Cache_RefreshLightTypes()
        {
            // Favorites counts favourited files plus favourited albums.
            MediaTypesCache[CollectionType.Flagged] = GetContentOfTaggedAlbum().Count;
            MediaTypesCache[CollectionType.Favorites] = GetContentOfFavouritesAlbum().Count + GetFavouritedAlbums().Count;
            MediaTypesCache[CollectionType.Trash] = Trash_Count();
            MediaTypesCache[CollectionType.Safes] = Safes.Count();
        }


        public List<CalendarYearQueryAlbum> Calendar_GetYears()
        {
            // Picks year albums out of the mixed element list by type.
            return _library.elements.OfType<CalendarYearQueryAlbum>().ToList();            
        }


        public List<CalendarMonthQueryAlbum> Calendar_GetMonths()
        {
            return _library.elements.OfType<CalendarMonthQueryAlbum>().ToList();
        }

        public List<PictureFile> CalendarMonth_FilesWithOutProtected(CalendarMonthQueryAlbum obj)
        {
            // The range runs from midnight on the 1st to the last second of the month; for
            // February in a leap year, dt2 is the 29th at 23:59:59. Month must be 1–12, or the
            // `DateTime` constructor throws.
            var dt1 = new DateTime(obj.Year, obj.Month, 1);
            var dt2 = dt1.AddMonths(1).AddSeconds(-1);
            // Protected files are removed first, then files that no longer exist.
            return Filter_PictureFile_RemoveNonExisted(Filter_PictureFile_RemoveProtected(GetPicturesByDates(dt1, dt2).Cast<PictureFile>())).ToList();
        }



        /// <summary>
        /// Build album by each year/month presented in _instance.ImageStoragesListAlbums collection
        /// </summary>
        public void Calendar_BuildAlbums(IEnumerable<DateTime> affectedDates = null)
        {
            // A null `affectedDates` is passed on unchanged to the internal builder.
            Calendar_BuildAlbumsInternal(affectedDates);
        }
    }
}
