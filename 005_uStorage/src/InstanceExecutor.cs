/*
 * Keeps a photo library's in-memory stores in step: a map from lowercased full path to object ID,
 * a map from ID to file, date, keyword and camera indexes, faces, links and trash records.
 * Built-in collections such as the trash, the events and the cloud album sets are found by
 * scanning the library's elements or links on each access. Adding a file checks the path map,
 * builds the file through a create command, stores it under a DB write session, registers its
 * path, then writes the thumbnail and rebuilds its indexes. Deleting files reverses this, clearing
 * indexes, faces, paths, links and trash records before removing the files.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Cloud.Unum.USearch;
using uCoreServices;
using uCoreServices.Enumerations;
using uCoreServices.FAL;
using uCoreServices.Interfaces;
using uCoreServices.TreeView;
using uStorage.Data;
using uStorage.Data.Albums;
using uStorage.Data.SmartAlbumValues;
using uStorage.ViewModel;

namespace uStorage
{
    /// <summary>
    /// Thin facade over <see cref="Instance"/> hosting all legacy public APIs
    /// while delegating to injected dependencies.
    /// </summary>
    public partial class InstanceExecutor
    {
        private Instance _library;
        internal Logic Logic;
        public readonly Fabric Fabric;
        internal readonly CommandRunner Runner;
        internal readonly SearchIndexHost IndexHost;

        internal readonly DB Db;

        /// <summary>
        /// IDBToBusinessLogic implementation injected at application setup.
        /// </summary>
        public static uCoreServices.BusinessLogic.IDBToBusinessLogic DBToBusinessLogic;

        private const float SameFaceOverlap = 0.3f;
        private const float FaceMovedTolerance = 0.0001f;

        private List<PictureFile> _closedPictureFilesCache;
        private readonly object _closedPictureFilesCacheLock = new();
        private long _closedPictureFilesCacheVersion = -1;

        /// <summary>
        /// Default folder-cover content.
        /// </summary>
        public static Func<List<DbBase>, byte[]> DefaultBuildFolderCover;

        /// <summary>
        /// Default virtual-folder-cover content.
        /// </summary>
        public static Func<List<DbBase>, byte[]> DefaultBuildVirtualFolderCover;

        private Func<List<DbBase>, byte[]> _buildFolderCover;

        public Instance Library => _library;
        public object _syncRoot = new object();
        private VirtualFolderNode _foldersTree = CreateFoldersRoot();
        internal Dictionary<PictureFile, string> _cachedKeywords = new Dictionary<PictureFile, string>();

        /// <summary>
        /// Logic and Fabric are built last, so they get an executor whose Db, library, runner and
        /// index host are already set.
        /// </summary>
        internal InstanceExecutor(DB db, Instance instance, CommandRunner runner, SearchIndexHost indexHost)
        {
            Db = db;
            _library = instance;
            Runner = runner;
            IndexHost = indexHost;
            _cachedKeywords = new();
            Logic = new Logic { Instance = instance, Executor = this };
            Fabric = new Fabric(this);
        }

        internal void ExecCommand(uStorage.Command.BaseCommand cmd) => Runner.Run(cmd, _library, this, false);
        /// <summary>
        /// The runner is asked to keep a return value, and the command's ReturnValue is read only
        /// after Run has returned.
        /// </summary>
        internal T ExecCommand<T>(uStorage.Command.CommandWithReturnValue<T> cmd)
        {
            Runner.Run(cmd, _library, this, wantReturnValue: true);
            return cmd.ReturnValue;
        }

        // -----------------------------------------------------------------
        // Predefined collections
        // -----------------------------------------------------------------

        public Folder RootFolder => (Folder)_library.links.First(x => x.Type == LinkType.FolderA_Inside_FolderB && x.B == 0).GetA(this);

        /// <summary>
        /// FirstOrDefault followed by a cast gives null when the library has no element of this
        /// type, so callers must handle null; the same holds for the other sets below.
        /// </summary>
        public Last12MonthsQueryAlbum Last12MonthsQueryAlbum
            => (Last12MonthsQueryAlbum)_library.elements.FirstOrDefault(x => x is Last12MonthsQueryAlbum);

        public TaggedQueryAlbum TaggedQueryAlbum
            => (TaggedQueryAlbum)_library.elements.FirstOrDefault(x => x is TaggedQueryAlbum);

        public FavoritesQueryAlbum FavoritesQueryAlbum
            => (FavoritesQueryAlbum)_library.elements.FirstOrDefault(x => x is FavoritesQueryAlbum);

        public FlickrAlbumsSet FlickrAlbumsSet
            => (FlickrAlbumsSet)_library.elements.FirstOrDefault(x => x is FlickrAlbumsSet);

        public GoogleAlbumsSet GoogleAlbumsSet
            => (GoogleAlbumsSet)_library.elements.FirstOrDefault(x => x is GoogleAlbumsSet);

        public SmugMugAlbumsSet SmugMugAlbumsSet
            => (SmugMugAlbumsSet)_library.elements.FirstOrDefault(x => x is SmugMugAlbumsSet);

        /// <summary>
        /// A new list is built on every get, with Flickr albums first, then Google, then SmugMug.
        /// </summary>
        public IEnumerable<PictureFileParent> AllSharedAlbums
        {
            get
            {
                var result = new List<PictureFileParent>();
                result.AddRange(Flickr_GetAlbums());
                result.AddRange(Google_GetAlbums());
                result.AddRange(Smugmug_GetAlbums());
                return result;
            }
        }

        public Trash Trash => (Trash)_library.elements.FirstOrDefault(x => x is Trash);
        public EventSet EventsSet => (EventSet)_library.elements.FirstOrDefault(x => x is EventSet);
        public SafeSet SafeSet => (SafeSet)_library.elements.FirstOrDefault(x => x is SafeSet);
        public EventSet_LastImport LastImport => (EventSet_LastImport)_library.elements.FirstOrDefault(x => x is EventSet_LastImport);

        /// <summary>
        /// Each call returns a new list, so changing it does not change the library.
        /// </summary>
        public List<Album> Albums => _library.elements.OfType<Album>().ToList();
        public List<LiveAlbum> LiveAlbums => _library.elements.OfType<LiveAlbum>().ToList();

        private List<Data.Albums.HolidayAlbum> HolidaysCache = new List<Data.Albums.HolidayAlbum>();

        /// <summary>
        /// Every listed collection type starts at a count of zero.
        /// </summary>
        public Dictionary<CollectionType, int> MediaTypesCache = new Dictionary<CollectionType, int>()
        {
            { CollectionType.Channel, 0 },
            { CollectionType.Graph, 0 },
            { CollectionType.Image, 0 },
            { CollectionType.LiveAlbum, 0 },
            { CollectionType.MapArea, 0 },
            { CollectionType.MediaLibrary, 0 },
            { CollectionType.MediaTrail, 0 },
            { CollectionType.Monument, 0 },
            { CollectionType.Movie, 0 },
            { CollectionType.MP3, 0 },
            { CollectionType.Music, 0 },
            { CollectionType.MusicVideos, 0 },
            { CollectionType.Party, 0 },
            { CollectionType.PhotoAlbum, 0 },
            { CollectionType.Photos, 0 },
        };

        public IEnumerable<RemovableFile> PhotosFromMemoryCards => _library.PictureFiles.photos_from_memorycards;

        /// <summary>
        /// Interlocked.Increment lets concurrent callers each get a distinct ID. The value returned
        /// is the counter after the increment, so a counter at 41 yields 42.
        /// </summary>
        internal int GenerateObjID() => Interlocked.Increment(ref _library.objIDGenerator);

        // -----------------------------------------------------------------
        // Storage operations
        // -----------------------------------------------------------------

        internal void DbPhysical_SetDescription(DbPhysical obj, string value)
        {
            // A null description is stored as empty. An unchanged value returns before the
            // description index is touched; otherwise the old index entry is removed before the
            // new one is added.
            if (value == null) value = string.Empty;
            if (value.Equals(obj.description)) return;
            obj.description = value;
            Del_Ndx_DiscriptionToPhysicalObject(obj);
            Add_Ndx_DiscriptionToPhysicalObject(obj, value);
        }

        public IEnumerable<PictureFile> FilesWithOutProtected()
            => Filter_PictureFile_RemoveProtected(_library.PictureFiles.files.Values);

        /// <summary>
        /// Path keys are lowercased. The old key is always removed, but the new path is added only
        /// when no file already holds it, so an existing entry keeps its ID.
        /// </summary>
        public void ChangeConstraint(string oldConstraint, PictureFile pf)
        {
            _library.PictureFiles.constr_FilePath.Remove(oldConstraint.ToLower(), out _);
            if (!_library.PictureFiles.constr_FilePath.ContainsKey(Pic_FullFilePath(pf).ToLower()))
                _library.PictureFiles.constr_FilePath.TryAdd(Pic_FullFilePath(pf).ToLower(), pf.ObjID);
        }

        public bool IsPictureFileExists(int id) => _library.PictureFiles.files.ContainsKey(id);

        /// <summary>
        /// The indexer throws KeyNotFoundException for an unknown ID; use IsPictureFileExists or
        /// ObjectNullable when the ID may be missing.
        /// </summary>
        public PictureFile GetPictureFileByID(int id) => _library.PictureFiles.files[id];

        /// <summary>
        /// Matching is case-insensitive because both the stored keys and the lookup are lowercased.
        /// Returns null when the path is unknown.
        /// </summary>
        public PictureFile GetPictureFileByPath(string path)
        {
            if (!_library.PictureFiles.constr_FilePath.ContainsKey(path.ToLower())) return null;
            return _library.PictureFiles.files[_library.PictureFiles.constr_FilePath[path.ToLower()]];
        }

        public List<string> GetAllCameraModels() => _library.PictureFiles.index_CameraModelToPictureFile.Keys.ToList();

        /// <summary>
        /// With an empty date index, both outputs stay DateTime.MinValue, so callers cannot tell
        /// "no files" from a real range by a null check.
        /// </summary>
        public void GetMinMaxDate_PictureFile(out DateTime min, out DateTime max)
        {
            min = DateTime.MinValue;
            max = DateTime.MinValue;
            if (_library.PictureFiles.index_CreateDateToPictureFile.Keys.Count > 0)
            {
                min = _library.PictureFiles.index_CreateDateToPictureFile.Keys.Min();
                max = _library.PictureFiles.index_CreateDateToPictureFile.Keys.Max();
            }
        }

        /// <summary>
        /// Returns the already stored file for this path, or null if the path is not yet known.
        /// </summary>
        public PictureFile sCheckFileBeforeAdd(FileInfoExt fileInfo)
        {
            if (_library.PictureFiles.constr_FilePath.TryGetValue(fileInfo.FullName.ToLower(), out var value))
                return _library.PictureFiles.files[value];
            return null;
        }

        /// <summary>
        /// Files detected as video go through the video create command and all others through the
        /// picture one. Both commands run directly through Exec, not through the CommandRunner.
        /// </summary>
        public PictureFile ExtractOneFile(FileInfoExt fi)
        {
            if (uCoreServices.IO.FileSystem.FastDetectFileFormat(fi) == BinaryFormat.Video)
            {
                var cmdVideo = new uStorage.Command.VideoFile_CreateNew(fi) { Executor = this, Library = _library };
                cmdVideo.Exec();
                return cmdVideo.ReturnValue;
            }
            var cmd = new uStorage.Command.PictureFile_CreateNew(fi) { Executor = this, Library = _library };
            cmd.Exec();
            return cmd.ReturnValue;
        }

        /// <summary>
        /// A null import result returns null with existing false. A known path returns the stored
        /// file with existing true and skips all extraction.
        /// </summary>
        public PictureFile sAddFile(FileInfoExt fileInfo, uCoreServices.BusinessLogic.FileImportResult cmd, out bool existing)
        {
            existing = false;
            if (cmd == null) return null;

            if (_library.PictureFiles.constr_FilePath.TryGetValue(fileInfo.FullName.ToLowerInvariant(), out int pfID))
            {
                existing = true;
                return _library.PictureFiles.files[pfID];
            }

            // A new file is stored in the ID map and gets its first-path ID inside one write
            // session. Dictionary.Add throws if the ID is already present. The path entry is added
            // only after the file is in the map.
            var pf = ExtractOneFile(fileInfo);
            using (new DBSessionWrite(Db))
            {
                _library.PictureFiles.files.Add(pf.ObjID, pf);
                pf.fileFirstPath = _library.PictureFiles.EnsureFirstPath(fileInfo.DirectoryName, Fabric).objID;
            }
            _library.PictureFiles.constr_FilePath.TryAdd(fileInfo.FullName.ToLowerInvariant(), pf.ObjID);

            // The import's metadata, video metadata, stream and face chips are handed over here;
            // that method disposes the stream.
            UpdateThumbnailAndIndexes(pf, fileInfo, true, cmd.Metadata, cmd.VideoMetadata, cmd.MemoryStream, cmd.FaceChips);

            return pf;
        }

        /// <summary>
        /// Removes only the path and ID entries; indexes, faces and links are left as they are.
        /// </summary>
        public void sDeleteFileConstraint(PictureFile file)
        {
            _library.PictureFiles.constr_FilePath.Remove(Pic_FullFilePath(file).ToLower(), out int _);
            _library.PictureFiles.files.Remove(file.ObjID);
        }

        public void DeleteFiles(IEnumerable<PictureFile> files) => sDeleteFiles(files, false, true);

        /// <summary>
        /// Indexes are updated first, while the files are still registered. The files sequence is
        /// enumerated several times, so it should not change between passes. DeleteFiles passes
        /// updateNdxs true and refrashDuplicateNdx false.
        /// </summary>
        internal void sDeleteFiles(IEnumerable<PictureFile> files, bool refrashDuplicateNdx, bool updateNdxs)
        {
            if (updateNdxs) files.ForEach(x => UpdateNdxsBecauseDeleteFile(x));

            var ids = new HashSet<int>(files.Select(x => x.ObjID).Distinct());

            // Each face ID is resolved through Obj, which throws ArgumentException if a face ID is
            // not found in any store.
            var facesToDelete = files.SelectMany(x => x.Faces.Select(a => Obj(a) as Face)).ToList();
            Faces_Delete(facesToDelete, files);

            // The remaining records are removed in this order: path keys, safe links pointing at
            // the files, trash records naming them, memory-card records, and finally the files
            // themselves.
            files.ForEach(x => _library.PictureFiles.constr_FilePath.Remove(Pic_FullFilePath(x).ToLower(), out _));
            _library.links.RemoveAll(x => x.Type == LinkType.Safe_To_DbBase && ids.Contains((int)x.B));
            _library.listAllObjects.RemoveAll(x => x is TrashObject xo0 && ids.Contains(xo0.DeletedObjectID));
            _library.PictureFiles.photos_from_memorycards.RemoveWhere(x => ids.Contains(x.PictureFileId));
            files.ForEach(x => _library.PictureFiles.files.Remove(x.objID));
            if (refrashDuplicateNdx)
            {
                ResetCache();
            }
        }

        /// <summary>
        /// Both ends are inclusive and compared on the full DateTime, so an end at midnight leaves
        /// out later times on that day.
        /// </summary>
        public List<IThumbObject> GetPicturesByDates(DateTime start, DateTime end)
        {
            var result = new List<IThumbObject>();
            foreach (var x in _library.PictureFiles.index_CreateDateToPictureFile.Keys)
            {
                if (x >= start && x <= end)
                {
                    if (_library.PictureFiles.index_CreateDateToPictureFile[x] != null)
                        result.AddRange(_library.PictureFiles.index_CreateDateToPictureFile[x].Keys.Select(x => ObjectNullable(x)).Where(x => x != null).Cast<IThumbObject>());
                }
            }
            // Items that have a trash record in the library elements are removed from the result.
            var trashed = new HashSet<int>(_library.elements.OfType<TrashObject>().Select(x => x.DeletedObjectID));
            result.RemoveAll(x => trashed.Contains(x.ObjID));
            return result;
        }

        /// <summary>
        /// Each picture link to a source album is replaced by a link to the target. The ToList
        /// snapshot lets the concurrent dictionary be changed inside the loop. If a picture is
        /// already in the target, TryAdd returns false, so it is not added twice.
        /// </summary>
        internal void MergeAlbums(Album targetAlbum, List<Album> sourceAlbums)
        {
            var sources = sourceAlbums.Select(x => x.objID).ToHashSet();
            foreach (var x in _library.PictureFiles.linksPictureFiles.Where(x => sources.Contains(x.Key.B)).ToList())
            {
                _library.PictureFiles.linksPictureFiles.TryRemove(x);
                _library.PictureFiles.linksPictureFiles.TryAdd(new Link_PictureFile_To_Parent(x.Key.A, targetAlbum.objID), 0);
            }
            // The source albums are then removed from the object list, together with their
            // album-to-folder links.
            foreach (var item in sourceAlbums)
            {
                Library.listAllObjects.Remove(item.objID);
                Library.links.RemoveAll(x => x is Link_Album_To_Folder && x.A == item.objID);
            }
        }

        public List<string> GetKeywords() => _library.PictureFiles.index_KeyWordsToPictureFile.Keys.ToList();
        public int GetFilesCount() => _library.PictureFiles.files.Count;

        public List<BaseValue> SmartAlbum_GetCameraModels()
            => _library.PictureFiles.index_CameraModelToPictureFile.Keys.OrderBy(x => x).Select(x => (BaseValue)new CameraValue() { Value = x })
              .ToList();

        /// <summary>
        /// The query runs in parallel over files that have metadata. Distinct lens names are then
        /// sorted, so the result order does not depend on that parallelism.
        /// </summary>
        public List<BaseValue> SmartAlbum_GetLens()
           => _library.PictureFiles.files.Values.AsParallel().Where(x => x.MetaDataArray != null).Select(x => x.MetaDataArray.EXIF.LensModel)
               .Distinct()
               .Select(x => new LensValue() { Value = x }).OrderBy(x => x.Value).Cast<BaseValue>().ToList();

        /// <summary>
        /// Type checks run in the order written, so the first matching type decides the parent. For
        /// an AlbumBase, First throws if the album has no folder link.
        /// </summary>
        public DbPhysical GetObjectParent(DbPhysical obj)
        {
            if (obj is Event) return null;
            if (obj is FlickrAlbum) return FlickrAlbumsSet;
            if (obj is GoogleAlbum) return GoogleAlbumsSet;
            if (obj is SmugMugAlbum) return SmugMugAlbumsSet;
            if (obj is Data.Albums.AlbumBase) return (Folder)(_library.links.Where(x => x is Link_Album_To_Folder && x.A == obj.ObjID).Select(x => x.GetB(this)).First());
            if (obj is Folder) return Folder_GetParent(obj as Folder);
            return null;
        }

        /// <summary>
        /// Throws ArgumentException instead of returning null when no store holds the ID.
        /// </summary>
        public DbBase Obj(int id)
            => ObjectNullable(id) ?? throw new ArgumentException(@"Object with requested ID is not found in the DB");

        public DbBase ObjFace(int id)
        {
            if (_library.PictureFiles.faces.TryGetValue(id, out var face))
                return face;
            throw new ArgumentException(@"Object with requested ID is not found in the DB");
        }

        /// <summary>
        /// The stores are searched in a fixed order: objects, files, first paths, locations,
        /// persons, then faces. The first store that holds the ID decides what is returned.
        /// </summary>
        public DbBase ObjectNullable(int id)
        {
            if (_library.listAllObjects.TryGetValue(id, out var obj)) return obj;
            if (_library.PictureFiles.files.TryGetValue(id, out var file)) return file;
            if (_library.PictureFiles.FirstPath(id, out var firstPath)) return firstPath;
            if (_library.PictureFiles.locations.TryGetValue(id, out var location)) return location;
            if (_library.PictureFiles.persons.TryGetValue(id, out var person)) return person;
            if (_library.PictureFiles.faces.TryGetValue(id, out var face)) return face;
            return null;
        }


        public IEnumerable<Data.Event> TimelineEvents_GetExcluded()
        {
            return Logic.Timeline_GetExcluded();
        }

        /// <summary>
        /// Returns false and disposes the stream if it is null, unreadable or empty. The thumbnail
        /// is written, then the stream's length and xxHash are recorded before it is disposed.
        /// </summary>
        internal bool UpdateThumbnailAndIndexes(PictureFile file, FileInfoExt fileInfo, bool updateIndexes, GraphicProcessor.MetaData_GeneralItem newMetadata, GraphicProcessor.MetaData_VideoItem newVideoMetadata, MemoryStream ms, Dictionary<GraphicProcessor.MetaData_Face, byte[]> chips)
        {
            if (ms == null || !ms.CanRead || ms.Length == 0)
            {
                ms?.Dispose();
                return false;
            }
            var thumbRes = ThumbnailsEngine.WriteThumbnail(ms, file.ObjID);
            file.ThumbnailLength = ms.Length;
            file.Hash = FileUtilite.GetxxHash(ms);
            ms.Dispose();
            // When the thumbnail write fails, the length and hash have already been updated but
            // metadata and indexes have not.
            if (!thumbRes)
            {
                return false;
            }

            if (updateIndexes)
            {
                // Old date, keyword and camera index entries are removed only when the file had
                // metadata before; a new file has none to remove. The new metadata is then stored
                // and indexed again.
                if (file.MetaDataArray != null)
                {
                    Del_Ndx_CreateDateToPictureFile(file, file.CreationTime);
                    Del_Ndx_KeyWordsToPictureFile(file);
                    Del_Ndx_CameraModelToPictureFile(file);
                }
                file.MetaDataArray = newMetadata;
                Add_Ndx_CreateDateToPictureFile(file, file.CreationTime);
                Add_Ndx_KeyWordsToPictureFile(file);
                Add_Ndx_CameraModelToPictureFile(file);
                PictureFile_SetDescription(file, file.MetaDataArray.Description);
                if (file is VideoFile video)
                {
                    video.MetaDataArrayVideo = newVideoMetadata;
                }
            }
            else
            {
                file.MetaDataArray = newMetadata;
                PictureFile_SetDescription(file, file.MetaDataArray.Description);
                if (file is VideoFile) (file as VideoFile).MetaDataArrayVideo = newVideoMetadata;
            }
            file.InvalidateScore();

            // Only non-video files are handled here. Face indexes are updated inside a write
            // session, and the resulting changes then drive face-chip writing outside it.
            if (file is uStorage.Data.VideoFile == false)
            {
                List<FileFaceChange> faceChanges;
                using (new DBSessionWrite(Db))
                {
                    faceChanges = Upd_Ndx_Faces(file);
                }
                Thumbnails_WriteFaceChips(file, faceChanges, chips, null);
            }

            using (new DBSessionWrite(Db))
            {
                Upd_Ndx_Locations(file);
            }

            file.SetFileTimeAttributes(fileInfo.FullName);

            // Sidecar fields are set only when an XMP sidecar path is returned; otherwise they
            // keep their earlier values.
            var xmpSidecar = fileInfo.GetXMPSidecar();
            if (xmpSidecar != null)
            {
                file.SidecarXMPPresent = xmpSidecar.Exists;
                file.XMPSidecarLastWriteTime = xmpSidecar.LastWriteTime;
            }

            // The score is invalidated again after the face, location and time updates. Reading it
            // forces a new calculation now, rather than on a later access.
            file.InvalidateScore();
            _ = file.Score;
            return true;
        }
    }
}
