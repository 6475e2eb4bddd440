/*
 * Brings a loaded library up to the current schema, repairs it, and answers a few event-set
 * queries. RunEvolution raises _library.SchemaAge one step at a time toward GetSchemaAge and calls
 * EvolutionSchema with each new age, so every migration step runs once and in ascending order.
 * After that it runs the repair passes and Maintenance on every call, even when no migration was
 * due. The steps change shared state: the _library collections and indexes, and the global
 * uCoreServices.Settings.ProjectSettings.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GraphicProcessor;
using uCoreServices;
using uCoreServices.FAL;
using uCoreServices.IO;
using uStorage.Command;
using uStorage.Data;
using uStorage.Data.Albums;

namespace uStorage
{
    public partial class InstanceExecutor
	{
        /// <summary>
        /// Finds the events linked to the set by Link_Event_To_EventSet links whose B is the set's
        /// id, resolves each A side, drops nulls, and removes closed events. Except also collapses
        /// repeated events into one, and ToList returns a materialized copy.
        /// </summary>
        public IEnumerable<Event> EventSet_EventsWithOutProtected(EventSet obj)
        {
            // Closed events are cast to DbBase so both sides of Except share one element type.
            var list = Safe_GetClosedObjectByType<Event>().Cast<DbBase>();
            return 
                Library.links.Where(x => x is Link_Event_To_EventSet && ((Link_Event_To_EventSet)x).B == obj.ObjID).Select(x => x.GetA(this)).Where(x => x != null).Except(list).Cast<Event>().ToList();
        }

        /// <summary>
        /// Only the first link whose A is the file counts. If there is no such link, or the parent
        /// of that first link is not an Event, `as` yields null, even when a later link points to
        /// an Event.
        /// </summary>
        public Event EventSet_GetEventOfFile(PictureFile file)
        {
            return Library.PictureFiles.linksPictureFiles.Where(x => x.Key.A == file.ObjID).Select(x => Obj(x.Key.ParentId)).FirstOrDefault() as Event;
        }

        /// <summary>
        /// An event is kept when its span touches the range in any of four ways: it lies inside the
        /// range, it overlaps the start, it overlaps the end, or it encloses the range. The
        /// conditions are tested in turn and each event is kept at most once.
        /// </summary>
        public List<Event> EventSet_GetEventsByDates(EventSet obj, DateTime dtBegin, DateTime dtEnd)
		{
			var list = new List<Event>();
			foreach (var annual in EventSet_Events(obj))
			{
				// All bounds are inclusive. With a range of 1–10 Jan, an event on 5–20 Jan fails
				// the first two tests and is kept by the third. An event ending exactly on 1 Jan
				// is kept by the second test. Events lying wholly before or after the range match
				// no branch and are dropped.
				if (annual.DtStart >= dtBegin && annual.DtEnd <= dtEnd)
					list.Add(annual);
				else if (annual.DtStart <= dtBegin && annual.DtEnd <= dtEnd && annual.DtEnd >= dtBegin)
					list.Add(annual);
				else if (annual.DtStart >= dtBegin && annual.DtEnd >= dtEnd && annual.DtStart <= dtEnd)
					list.Add(annual);
				else if (annual.DtStart <= dtBegin && annual.DtEnd >= dtEnd)
					list.Add(annual);
			}
			return list;
		}

        /// <summary>
        /// A library at age 88 runs the steps for 89, 90 and 91. A library already at 91 or above
        /// runs no migration but still gets the repair passes below, in this fixed order, with
        /// Maintenance last.
        /// </summary>
        internal void RunEvolution()
        {
            while (_library.SchemaAge < GetSchemaAge())
            {
                // The age is raised before its step runs, so the in-memory age already counts a
                // step that throws.
                _library.SchemaAge++;
                EvolutionSchema(_library.SchemaAge);
            }

            Init_RemoveGhostTrashedFiles();
            Init_FixProtobufBug();
            FixCorruptedIndexesCommand();
            FixLinksToMissingFiles();

            Maintenance();
        }

		/// <summary>
		/// Each age is tested by its own if. Ages without a branch, such as 10–13, are no-ops apart
		/// from the age increment in RunEvolution. Several branches replace a collection or
		/// settings object with a new empty one, which discards its earlier contents.
		/// </summary>
		private void EvolutionSchema(int EvaluateWithAge)
		{
			if (EvaluateWithAge == 9)
			{
                // At age 9 the object registry becomes empty, and every entry it held is dropped.
                _library.listAllObjects = new Dictionary<int, DbBase>();
			}
			if (EvaluateWithAge == 14) //bug with protobuf bugfix
			{
                // RunEvolution calls this fix again after the migration loop.
                Init_FixProtobufBug();
			}
			if (EvaluateWithAge == 18) //ghost photos
			{
                // Memory-card tracking starts over empty, and the tracked folders setting is
                // cleared.
                _library.PictureFiles.photos_from_memorycards = new HashSet<RemovableFile>();

                uCoreServices.Settings.ProjectSettings.TrackingFolders = null;
                // The scan runs only when a local store path is set. It considers photos whose
                // first path starts with that path or contains the default local store name, and
                // whose file exists on disk.
                if (uCoreServices.Settings.ProjectSettings.DB.LocalPhotoStorePath!=null)
                {
                    var dpath = uCoreServices.Settings.ProjectSettings.DB.LocalPhotoStorePath;
                    foreach (var photo in _library.PictureFiles.files.Values)
                    {
                        if (Pic_FileFirstPath(photo).Path.StartsWith(dpath) || Pic_FileFirstPath(photo).Path.Contains(uPhoto.BasicConstant.Path_LocalStoreDefault))
                        {
                            if (File.Exists(Pic_FullFilePath(photo)))
                            {
                                FileInfo info = new FileInfo(Pic_FullFilePath(photo));

                                RemovableFile fis = new RemovableFile();
                                fis.LastWriteTime = info.LastWriteTime;
                                fis.Name = photo.FileSecondPath;
                                fis.PictureFileId = photo.ObjID;
                                fis.Size = info.Length;
                            }
                        }
                    }
                }

                // After these lines constr_FilePath is an empty dictionary.
                _library.PictureFiles.constr_FilePath = new ConcurrentDictionary<string, int>();
                foreach (var key in _library.PictureFiles.constr_FilePath.Keys)
                {
                    _library.PictureFiles.constr_FilePath.TryAdd(key, _library.PictureFiles.constr_FilePath[key]);
                }
                _library.PictureFiles.constr_FilePath.Clear();
            }
			if (EvaluateWithAge == 19) //metadata
			{
                // At age 19 the file timestamps and the stored length are refreshed from disk.
                // Photos whose file is missing keep their old values.
                foreach (var photo in _library.PictureFiles.files.Values)
                {
                    if (uCoreServices.IO.FileSystem.IsFileExists(Pic_FullFilePath(photo)))
                    {
                        FileInfoExt fi = new FileInfoExt(Pic_FullFilePath(photo));
                        photo.LastWriteTimeOfFile = fi.LastWriteTime;
                        photo.CreationTimeOfFile = fi.CreationTime;
                        photo.MetaDataArray.Length = fi.Length;
                    }
                }
            }
			if (EvaluateWithAge == 20) //keyword articulate
			{
                // At age 20 the keyword settings are replaced with a new default object.
                uCoreServices.Settings.ProjectSettings.Keywords = new Settings_Keywords();
            }
			if (EvaluateWithAge == 21) //applications to edit
			{
                // At age 21 the edit-application settings and the backup settings become new
                // defaults, and the path list is explicitly empty.
                uCoreServices.Settings.ProjectSettings.ApplicationsToEdit = new Settings_ApplicationsToEdit();
                uCoreServices.Settings.ProjectSettings.ApplicationsToEdit.ApplicationPaths = new List<string>();
                uCoreServices.Settings.ProjectSettings.LibraryBackup = new Settings_LibraryBackup();
            }

			if (EvaluateWithAge == 23) //photo/video files count bugfix
			{
                // At age 23, path entries whose mapped file id is no longer in files are removed.
                // For example, "a.jpg"→7 is dropped when file 7 is absent. Keys are collected
                // first and removed afterwards.
                List<string> toDelete = new List<string>();
                foreach(var key in _library.PictureFiles.constr_FilePath.Keys)
                {
                    if(!_library.PictureFiles.files.ContainsKey(_library.PictureFiles.constr_FilePath[key]))
                    {
                        toDelete.Add(key);
                    }
                }
                toDelete.ForEach(x=> { _library.PictureFiles.constr_FilePath.Remove(x, out _); });
            }
            if (EvaluateWithAge == 25) //removed and corrupted photos fix
            {
                foreach (var albu in _library.elements.Where(x => x is Album && ((Album)x).thambPicturyFile != 0))
                {
                    if (_library.PictureFiles.files.ContainsKey(((Album)albu).thambPicturyFile))
                    {
                        PictureFile item = _library.PictureFiles.files[((Album)albu).thambPicturyFile];
                    }
                }
                // At age 25 removed files are shown again in views.
                uCoreServices.Settings.ProjectSettings.ViewAndSorting.HideRemovedFiles = false;
            }
            if (EvaluateWithAge == 26) //image processing settings
            {
                uCoreServices.Settings.ProjectSettings.ImageProcessing = new Settings_ImageProcessing();
            }
            if (EvaluateWithAge == 27) //enable flickr web sett
            {
                // At age 27 the task queue and the web accounts start empty before the Flickr
                // album set is built.
                _library.tasks = new Queue<DBTask>();
                _library.web_accounts = new List<WebAccount>();
                Fabric.ConstructFlickrAlbumsSet(uPhoto.TR.Tree.Flickr);
            }
            if (EvaluateWithAge == 28) //enable google
            {
                Fabric.ConstructGoogleAlbumsSet(uPhoto.TR.Tree.Google);
            }

            if (EvaluateWithAge == 30)
            {
                uCoreServices.Settings.ProjectSettings.TreePanel.ShowNode_WEB = true;
            }

            if (EvaluateWithAge == 33)
            {
                // At age 33 registry entries holding a null object are removed, and so are links
                // into the root folder whose A side is 0.
                _library.listAllObjects.RemoveAll(x => x == null);
                _library.links.RemoveAll(x => x.B == this.RootFolder.ObjID && x.A == 0);
            }

            if (EvaluateWithAge == 34)
            {
                // At age 34 all Google web accounts are removed. Age 40 removes them again.
                _library.web_accounts.RemoveAll(x => x is WebAccountGoogle);
            }

            if (EvaluateWithAge == 37)
            {
                uCoreServices.Settings.ProjectSettings.ApplicationsToEdit.DefaultEditProgram = new Dictionary<string, string>();
            }

            if (EvaluateWithAge == 38)
            {
                // At age 38 every folder is given a cover if it lacks one.
                _library.elements.Where(x => x is Folder).ForEach(x => this.Folder_EnsureCover(x as Folder));
            }

            if (EvaluateWithAge == 39)
            {
                foreach (var sa in this._library.elements.Where(x => x is SmartAlbum).Select(x => x as SmartAlbum).ToList())
                {
                    // At age 39 AnyText conditions are stripped from every smart album. The albums
                    // are listed first, so the element sequence is not walked while it changes.
                    sa.conditions.RemoveAll(x => x.attribute == SAAttribute.AnyText);
                }
            }

            if (EvaluateWithAge == 40)
            {
                uCoreServices.Settings.ProjectSettings.ThumbViewer.Thumbnails_ShowBadges = true;
                _library.web_accounts.RemoveAll(x => x is WebAccountGoogle);
                // At age 40 the indexes are rebuilt after the badge setting and the account
                // change.
                this.RebuildIndexes();
            }

            if (EvaluateWithAge == 41)
            {
                // Null descriptions become empty strings, so later string handling sees non-null
                // values.
                foreach (var phf in _library.Files.Where(x => x.MetaDataArray.Description == null))
                {
                    phf.MetaDataArray.Description = string.Empty;
                }
            }

            if (EvaluateWithAge == 42)
            {
                uCoreServices.Settings.ProjectSettings.Hints = new Settings_Hints();
            }

            if (EvaluateWithAge == 43)
            {
                // At age 43 the media-types folder tree is removed first. Then null SoftwareUsed
                // values are normalized to empty strings.
                MediaTypesRemove();
                foreach (var phf in _library.Files.Where(x => x.MetaDataArray.EXIF.SoftwareUsed == null))
                {
                    phf.MetaDataArray.EXIF.SoftwareUsed = string.Empty;
                }
            }

            if (EvaluateWithAge == 47) // performance change - faces indeksed in memory
            {
                // At age 47 the in-memory face and person stores start empty.
                _library.PictureFiles.faces = new ConcurrentDictionary<int, Face>();
                _library.PictureFiles.persons = new Dictionary<int, Person>();
            }

            if (EvaluateWithAge == 49)
            {
                // The chained assignments set every listed flag to true.
                uCoreServices.Settings.ProjectSettings.InfoPanel.Basic = 
                uCoreServices.Settings.ProjectSettings.InfoPanel.Faces =
                uCoreServices.Settings.ProjectSettings.InfoPanel.Keywords =
                uCoreServices.Settings.ProjectSettings.InfoPanel.LCD =
                uCoreServices.Settings.ProjectSettings.InfoPanel.Metadata = true;

                uCoreServices.Settings.ProjectSettings.TreePanel.ShowRecent =
                uCoreServices.Settings.ProjectSettings.TreePanel.ShowTimeline =
                uCoreServices.Settings.ProjectSettings.TreePanel.ShowMediaTypes = true;

                uCoreServices.Settings.ProjectSettings.ViewAndSorting.Description =
                uCoreServices.Settings.ProjectSettings.ViewAndSorting.Ratings =
                uCoreServices.Settings.ProjectSettings.ViewAndSorting.Timestamp = true;
            }

            if (EvaluateWithAge == 51)
            {
                uCoreServices.Settings.ProjectSettings.ImageProcessing.AddPersonNameToKeywords = true;
                uCoreServices.Settings.ProjectSettings.InfoPanel.AppearsIn = true;
            }

            if (EvaluateWithAge == 71)
            {
                this.Fabric.ConstructSmugMugAlbumsSet("SmugMug");
            }
            
            if(EvaluateWithAge == 80)
            {
                // At age 80 every album's thumbnail file is reset to 0, the value that the age-25
                // branch treats as no thumbnail.
                _library.elements.OfType<AlbumBase>().ForEach(x => x.thambPicturyFile = 0);
                uCoreServices.Settings.ProjectSettings.ThumbViewer.TitleTextSize = uCoreServices.TitleTextSize.Small;
            }
            if(EvaluateWithAge == 90)// Decoder swithing
            {
                // At age 90 only files without a decoder get one. It is built from the stored
                // height, width and orientation, using Automatic decoding from Pixels. Existing
                // decoders are left unchanged.
                _library.PictureFiles.files.Values.Where(x => x.MetaDataArray.Decoder == null).ForEach(x => x.MetaDataArray.Decoder = new DecodeProperties()
                {
                    Decoder = Decoder.Automatic,
                    ImageHeight = x.MetaDataArray.Height,
                    ImageWidth = x.MetaDataArray.Width,
                    Orientation = x.MetaDataArray.EXIF_Orientation,
                    Source = DecoderSource.Pixels
                });
            }

            if (EvaluateWithAge == 91)
            {
                // At age 91 the step is skipped when locations is null. Otherwise every failed
                // reverse lookup is reset to None.
                _library.PictureFiles.locations?.Values.Where(x => x.ReverseResult == GeoApiResult.Failed)
                    .ForEach(x => x.ReverseResult = GeoApiResult.None);
            }
        }
        
        /// <summary>
        /// Runs after every migration pass. Most steps write only when a value is missing or
        /// invalid, so repeated runs leave the data as it was. The root-folder flag, person
        /// cleanup, score rebuild and keyword pruning run every time.
        /// </summary>
        private void Maintenance()
        {
            if (Library.FilterSettings == null)
                Library.FilterSettings = new Dictionary<string, SortFilter>();

            if (uCoreServices.Settings.ProjectSettings.ShareEvents == null)
                uCoreServices.Settings.ProjectSettings.ShareEvents = new Settings_ShareEvents();
            
            // Gives any live album without a failed-import list an empty one.
            this._library.elements.OfType<LiveAlbum>().ForEach(x =>
            {
                if (x.FailedToImport == null)
                    x.FailedToImport = new List<string>();
            });
            
            // Null camera models become empty strings.
            _library.Files.Where(x => x.MetaDataArray.EXIF_CameraModel == null).ForEach(x =>
            {
                x.MetaDataArray.EXIF_CameraModel = string.Empty;
            });

            // Keyword keys that are blank after CleanNonAscii are removed. They are listed before
            // removal, so the index is not walked while it changes.
            var deprecated_keys = _library.PictureFiles.index_KeyWordsToPictureFile.Keys.Where(x => string.IsNullOrWhiteSpace(x.CleanNonAscii())).ToList();
            deprecated_keys.ForEach(x => _library.PictureFiles.index_KeyWordsToPictureFile.Remove(x, out _));

            // The favorites album is built only when none exists, so repeated runs do not add
            // duplicates.
            if (_library.elements.FirstOrDefault(x => x is FavoritesQueryAlbum) == null)
                this.Fabric.ConstructFavoritesAlbum();

            RootFolder.Customizable = true;

            if (_library.PictureFiles.locations == null)
                _library.PictureFiles.locations = new Dictionary<int, Location>();
            if (_library.PictureFiles.index_LocationsFiles == null)
                _library.PictureFiles.index_LocationsFiles = new Dictionary<int, HashSet<int>>();
            
            if (uCoreServices.Settings.ProjectSettings.GpxTracks == null)
                uCoreServices.Settings.ProjectSettings.GpxTracks = new uCoreServices.Settings_GpxTracks();

            if (uCoreServices.Settings.ProjectSettings.Family == null)
                uCoreServices.Settings.ProjectSettings.Family = new uCoreServices.Settings_Family();

            if (uCoreServices.Settings.ProjectSettings.Family.HolidayFilter == null)
                uCoreServices.Settings.ProjectSettings.Family.HolidayFilter = new HolidayFilter();

            this.Faces_PersonsCleanup();

            // Scores are rebuilt over a snapshot list of all picture files.
            new PictureFile_ScoreRebuild(_library.PictureFiles.files.Values.ToList()).Exec();

            // A people size of 0 counts as unset and becomes 210.
            if (uCoreServices.Settings.ProjectSettings.ThumbViewer.PeopleSize == 0)
                uCoreServices.Settings.ProjectSettings.ThumbViewer.PeopleSize = 210;

            // Contains is a substring test, so "K", "gX" or "KgXa" are all kept. "Z", null or an
            // empty format is reset to "K".
            if (string.IsNullOrEmpty(uCoreServices.Settings.ProjectSettings.InfoPanel.DateFormat) || !"KgXa".Contains(uCoreServices.Settings.ProjectSettings.InfoPanel.DateFormat))
                uCoreServices.Settings.ProjectSettings.InfoPanel.DateFormat = "K";
        }

        /// <summary>
        /// Edits each list in place so that each duplicated id keeps a single copy, moved to the
        /// end. For example, [3,5,3,7] becomes [5,7,3]. The second pass for the repeated 3 removes
        /// and re-adds it again. The count per element makes the work quadratic in list length.
        /// </summary>
        private void DeleteDuplicatedEntriesInIndex(IEnumerable<List<int>> values)
        {
            foreach (List<int> intset in values)
            {
                List<int> duplist = new List<int>();
                foreach (int instance in intset)
                {
                    if (intset.Count((int x) => x == instance) > 1)
                    {
                        duplist.Add(instance);
                    }
                }
                foreach (int duph in duplist)
                {
                    intset.RemoveAll((int x) => x == duph);
                    intset.Add(duph);
                }
            }
        }

        /// <summary>
        /// RunEvolution migrates up to this value. It equals the highest age with a branch in
        /// EvolutionSchema.
        /// </summary>
        internal static int GetSchemaAge()//dont change it on unspecified age
        {
            return 91;
        }

        /// <summary>
        /// A trash record is removed by its own id when the object it refers to is absent from both
        /// the registry and the files. ToList takes all trash objects before any is removed.
        /// </summary>
        private void Init_RemoveGhostTrashedFiles()
        {
            foreach (var trob in Trash_GetAllTrashObjects().ToList())
            {
                if(!_library.listAllObjects.ContainsKey(trob.DeletedObjectID) && !_library.PictureFiles.files.ContainsKey(trob.DeletedObjectID))
                {
                    _library.listAllObjects.Remove(trob.objID);
                }
            }
        }

        /// <summary>
        /// Replaces null index sets with empty ones and removes index keys whose value is null.
        /// Keys are listed before removal. Null location sets are replaced with empty sets instead
        /// of being removed.
        /// </summary>
        private void Init_FixProtobufBug()
        {
            if (_library.PictureFiles.index_TagedPictureFiles == null)
                _library.PictureFiles.index_TagedPictureFiles = new HashSet<int>();

            _library.PictureFiles.index_CreateDateToPictureFile.Keys.Where(x=> _library.PictureFiles.index_CreateDateToPictureFile[x] == null).ToList()
                .ForEach(x => _library.PictureFiles.index_CreateDateToPictureFile.Remove(x, out _));
            _library.PictureFiles.index_KeyWordsToPictureFile.Keys.Where(x => _library.PictureFiles.index_KeyWordsToPictureFile[x] == null).ToList()
                .ForEach(x => _library.PictureFiles.index_KeyWordsToPictureFile.Remove(x, out _));
            _library.PictureFiles.index_DiscriptionToPhysicalObject.Keys.Where(x => _library.PictureFiles.index_DiscriptionToPhysicalObject[x] == null).ToList()
                .ForEach(x => _library.PictureFiles.index_DiscriptionToPhysicalObject.Remove(x, out _));
            _library.PictureFiles.index_CameraModelToPictureFile.Keys.Where(x => _library.PictureFiles.index_CameraModelToPictureFile[x] == null).ToList()
                .ForEach(x => _library.PictureFiles.index_CameraModelToPictureFile.Remove(x, out _));

            if (_library.PictureFiles.index_FavouritedPictureFiles == null)
                _library.PictureFiles.index_FavouritedPictureFiles = new HashSet<int>();

            foreach (var kv in _library.PictureFiles.index_LocationsFiles.Where(x => x.Value == null).ToList())
                this._library.PictureFiles.index_LocationsFiles[kv.Key] = new HashSet<int>();
        }

        /// <summary>
        /// Locates the link that places the built-in MEDIATYPES folder under the root. If that link
        /// is missing, nothing changes. Otherwise the built-in HDR, Videos, Panoramas and Portrait
        /// smart albums are removed from the registry, along with their links into that folder.
        /// Last, the folder object and its root link are removed.
        /// </summary>
        internal void MediaTypesRemove()
        {
            var mediaTypesLink = this._library.links.Where(x => x is Link_FolderA_Inside_FolderB).Cast<Link_FolderA_Inside_FolderB>().Where(x => ((Folder)x.GetA(this)).BuiltIn && ((Folder)x.GetA(this)).name == uPhoto.TR.Tree.MEDIATYPES && x.B == RootFolder.ObjID).FirstOrDefault();
            if (mediaTypesLink != null)
            {
                var mediaTypesSubfolders = this._library.elements.Where(x => x is SmartAlbum).Cast<SmartAlbum>().Where(x => x.builtIn && (x.name == uPhoto.TR.Tree.HDR || x.name == uPhoto.TR.Tree.Videos || x.name == uPhoto.TR.Tree.Panoramas || x.name == uPhoto.TR.Tree.Portrait)).ToList();
                this._library.listAllObjects.RemoveAll(x => mediaTypesSubfolders.Contains<DbBase>(x));
                this._library.links.RemoveAll(x => mediaTypesSubfolders.Contains<DbBase>(x.GetA(this)) && x.B == mediaTypesLink.A);

                this._library.listAllObjects.RemoveAll(x=>x==mediaTypesLink.GetA(this));
                this._library.links.Remove(mediaTypesLink);
            }
        }
	}
}
