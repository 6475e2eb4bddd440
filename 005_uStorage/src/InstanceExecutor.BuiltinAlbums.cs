/*
 * Builds the contents of the built-in and special albums by filtering the library's picture files
 * and indexes, and manages safes, whose linked objects are left out of those albums while the safe
 * is closed. Most album getters read _library.PictureFiles or its indexes. They then pass the
 * result through the Filter_PictureFile_RemoveNonExisted and Filter_PictureFile_RemoveProtected
 * pair, or through Filter_RemovedTrashedFiles after excluding files from
 * Safe_GetAllClosedPictureFiles. A safe's contents come from Safe_To_DbBase links, and closed
 * safes feed the exclusion sets. Cache_RefreshHolidays rebuilds HolidaysCache by grouping files by
 * creation year and mapping each year through HolidayEngine, and Get_Holidays only filters that
 * cache, so the refresh must run first.
 */
using Calretec.BusinessLogic.Holidays;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using uCoreServices;
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;
using uCoreServices.Logger;
using static uCoreServices.Settings;
using uStorage.Data;
using uStorage.Data.Albums;

namespace uStorage
{
    public partial class InstanceExecutor
    {
        //+======================= Year
        public List<PictureFile> GetContentOfLast12MonthsAlbum()
        {
            // If GetMonthsCount returns 12, dt is midnight twelve months before today, and every
            // index key on or after that moment is included.
            var dt = System.DateTime.Today.AddMonths(-1 * Settings.ProjectSettings.TreePanel.GetMonthsCount());
            // Each index entry maps a creation date to a dictionary whose keys are object IDs, so
            // the keys are flattened into one ID list.
            var ids = _library.PictureFiles.index_CreateDateToPictureFile.Where(x => x.Key >= dt).
                SelectMany(x => x.Value.Keys).ToList();
            // The IDs are resolved with Obj and cast directly to PictureFile, then filtered for
            // non-existing files first and protected files second.
            return Filter_PictureFile_RemoveProtected(Filter_PictureFile_RemoveNonExisted(ids.Select(x => (PictureFile)Obj(x)).ToList())).ToList();
        }
        public List<PictureFile> GetContentOfTaggedAlbum()
        {
            // The tagged index holds IDs. ObjectNullable may return null, and the `is PictureFile`
            // test drops both nulls and non-picture objects before the cast.
            return Filter_PictureFile_RemoveProtected(
               Filter_PictureFile_RemoveNonExisted(
                 _library.PictureFiles.index_TagedPictureFiles.Select(x => ObjectNullable(x)).
                    Where(x => x is PictureFile).Cast<PictureFile>().
                      ToList())).
                        ToList();
        }

        public List<PictureFile> GetContentOfFavouritesAlbum()
        {

            // Only picture files are kept here; favourited albums in the same index are returned
            // by GetFavouritedAlbums instead.
            var res = Filter_PictureFile_RemoveProtected(
               Filter_PictureFile_RemoveNonExisted(
                 _library.PictureFiles.index_FavouritedPictureFiles.Select(x => ObjectNullable(x)).
                    Where(x => x is PictureFile).Cast<PictureFile>().
                      ToList())).
                        ToList();
            return res;
        }

        public bool IsFavouritedObject(int objId)
        {
            // This is a plain ID membership test, so it is true for favourited albums and for
            // objects in trash or closed safes as well.
            return _library.PictureFiles.index_FavouritedPictureFiles.Contains(objId);
        }

        public List<IThumbObject> GetFavouritedAlbums()
        {
            // These are the IDs recorded as deleted by TrashObject elements; favourites whose IDs
            // appear here are dropped.
            var trashed = new HashSet<int>(_library.elements.OfType<TrashObject>().Select(x => x.DeletedObjectID));
            // HashSets make each Contains check in the query below constant time.
            var closed = new HashSet<int>(Safe_GetAllClosedAlbums().Select(x => x.ObjID));

            // ObjectNullable may return null; the type checks reject null before ObjID is read.
            // Albums placed directly in a closed safe and albums inside a closed safe's folders
            // are both excluded here.
            return _library.PictureFiles.
                index_FavouritedPictureFiles.Select(x => ObjectNullable(x)).
                      Where(x => (x is Event || x is Album || x is SmartAlbum) && !trashed.Contains(x.ObjID) &&
                     !closed.Contains(x.ObjID)).
                      ToList().Cast<IThumbObject>().ToList();
        }

        public List<PictureFile> GetContentOfGPSTaggedAlbum()
        {
            // The query scans every library file, not an index, and keeps those whose GPS metadata
            // is non-null.
            var res = Filter_PictureFile_RemoveProtected(
               Filter_PictureFile_RemoveNonExisted(
                 _library.PictureFiles.files.Values.
                 Where(x => x.MetaDataArray.GPS != null))).ToList();

            return res;
        }

        public List<PictureFile> AlbumBase_GetContentWithoutProtected(AlbumBase obj)
        {
            // PictureFileParent is tested before SmartAlbum. A null obj fails both `is` tests and
            // reaches the null branch, while any other subtype is logged by type name. Both of
            // those cases return an empty list.
            if (obj is PictureFileParent)
                return PictureFileParent_GetPictures(obj as PictureFileParent);

            if (obj is SmartAlbum)
                return SmartAlbum_GetPictures(obj as SmartAlbum);

            if (obj == null)
            {
                Logger.Append("AlbumBase_GetContentWithoutProtected: null");
                return new List<PictureFile>();
            }

            Logger.Append("AlbumBase_GetContentWithoutProtected: " + obj.GetType().ToString());
            return new List<PictureFile>();
        }


        //+================== Special albums
        public List<WebAlbum> Flickr_GetAlbums()
        {
            // This getter and the SmugMug and Google ones below each return the library elements
            // of one WebAlbum subtype as a new list.
            return _library.elements.OfType<FlickrAlbum>().Cast<WebAlbum>().ToList();

        }

        public void WebAlbum_AddToSet(WebAlbum album)
        {

        }


        public List<WebAlbum> Smugmug_GetAlbums()
        {
            return _library.elements.OfType<SmugMugAlbum>().Cast<WebAlbum>().ToList();
        }


        public List<WebAlbum> Google_GetAlbums()
        {
            return _library.elements.OfType<GoogleAlbum>().Cast<WebAlbum>().ToList();
        }

        public List<PictureFile> Builtin_HDR()
        {
            // The set of pictures in closed safes is built once per call, so each file is checked
            // against it in constant time.
            var safed = new HashSet<PictureFile>(Safe_GetAllClosedPictureFiles());

            // Only files whose CustomRendered value is exactly 3 are kept.
            return Filter_RemovedTrashedFiles(
                  _library.PictureFiles.files.Values.
                  Where(x => !safed.Contains(x) && x.MetaDataArray.EXIF.CustomRendered == 3)).ToList();
        }

        public List<PictureFile> Builtin_Panoramas()
        {
            var safed = new HashSet<PictureFile>(Safe_GetAllClosedPictureFiles());

            return Filter_RemovedTrashedFiles(
                 _library.PictureFiles.files.Values.
                 Where(x => !safed.Contains(x) && x.MetaDataArray.Panorama)).ToList();
        }


        public List<PictureFile> Builtin_Portrait()
        {
            var safed = new HashSet<PictureFile>(Safe_GetAllClosedPictureFiles());

            // The CustomRendered == 8 test is applied after the trash filter here, which yields
            // the same set as testing it first.
            return Filter_RemovedTrashedFiles(
                 _library.PictureFiles.files.Values.
                 Where(x => !safed.Contains(x))).Where(x => x.MetaDataArray.EXIF.CustomRendered == 8).ToList();
        }

        public List<PictureFile> Builtin_Videos()
        {
            var safed = new HashSet<PictureFile>(Safe_GetAllClosedPictureFiles());

            // Videos are picked by type, as files that implement IVideoFile, not by metadata.
            return Filter_RemovedTrashedFiles(
                 _library.PictureFiles.files.Values.
                 Where(x => !safed.Contains(x))).Where(x => x is IVideoFile).ToList();
        }

        public List<PictureFile> Builtin_Selfies()
        {
            var safed = new HashSet<PictureFile>(Safe_GetAllClosedPictureFiles());

            // Files with a null or empty LensModel are dropped first, so the ToLower calls below
            // never see null.
            var dd = _library.PictureFiles.files.Values.
                 Where(x => !safed.Contains(x) && !String.IsNullOrEmpty(x.MetaDataArray.EXIF.LensModel));


            // The match is case-insensitive and needs "front" plus either "iphone" or "ipad". For
            // example, "iPhone 8 front camera" matches, while "iPhone 8 back camera" does not.
            dd = dd.Where(x => (x.MetaDataArray.EXIF.LensModel.ToLower().Contains("iphone") ||
                                x.MetaDataArray.EXIF.LensModel.ToLower().Contains("ipad"))
                               && x.MetaDataArray.EXIF.LensModel.ToLower().Contains("front"));

            dd = Filter_RemovedTrashedFiles(dd);


            return dd.ToList();
        }

        public List<PictureFile> Builtin_LongExposure()
        {
            var safed = new HashSet<PictureFile>(Safe_GetAllClosedPictureFiles());

            var dd = _library.PictureFiles.files.Values.
                 Where(x => !safed.Contains(x));

            // The threshold is inclusive, so ShutterSpeed values of 0.4 and 0.5 qualify and 0.25
            // does not.
            dd = Filter_RemovedTrashedFiles(dd.Where(x => x.MetaDataArray.EXIF.ShutterSpeed >= 0.4m));

            return dd.ToList();
        }

        public List<PictureFile> Builtin_Screenshots()
        {
            var safed = new HashSet<PictureFile>(Safe_GetAllClosedPictureFiles());

            var dd = _library.PictureFiles.files.Values.
                 Where(x => !safed.Contains(x));

            // Both conditions must hold. "IMG_0042.png" in PNG format qualifies, while
            // "Screenshot.png" or a JPEG named "img_1" does not.
            dd = dd.Where(x => x.FileFormat == BinaryFormat.Png && x.Name.ToLower().StartsWith("img_"));

            dd = Filter_RemovedTrashedFiles(dd);

            return dd.ToList();
        }

        public List<PictureFile> Builtin_Instagram()
        {
            var safed = new HashSet<PictureFile>(Safe_GetAllClosedPictureFiles());

            var dd = _library.PictureFiles.files.Values.
                 Where(x => !safed.Contains(x));

            // This is an exact, case-sensitive comparison, so "instagram" or "Instagram 2" would
            // not match.
            dd = dd.Where(x => x.MetaDataArray.EXIF.SoftwareUsed == "Instagram");

            dd = Filter_RemovedTrashedFiles(dd);

            return dd.ToList();
        }



        public List<PictureFile> Builtin_RAW()
        {
            var safed = new HashSet<PictureFile>(Safe_GetAllClosedPictureFiles());

            // This getter tests PictureFormat, while Builtin_Screenshots tests FileFormat.
            var dd = _library.PictureFiles.files.Values.
                    Where(x => !safed.Contains(x)).
                    Where(x => x.PictureFormat == BinaryFormat.Raw);

            dd = Filter_RemovedTrashedFiles(dd);

            return dd.ToList();
        }

        //+======================= Holidays

        public List<HolidayAlbum> Get_Holidays()
        {
            // The cache is built with a default filter, and the user's holiday filter from
            // settings is applied only here, when albums are read.
            var filter = Settings.ProjectSettings.Family.HolidayFilter;

            return HolidaysCache.Where(x => filter.Matches(x.Holiday)).ToList();
        }

        internal void Cache_RefreshHolidays(List<PictureFile> files = null)
        {
            // Without loaded years the method returns early and HolidaysCache keeps its previous
            // value.
            if (HolidayEngine.Years == null)
                return;

            // Callers may pass a subset. Otherwise all non-deleted picture files are used.
            if (files == null)
                files = GetPictureFiles_NotDeleted();

            var filter = new HolidayFilter();

            Dictionary<int, List<ICalendarObject_2>> groups = new Dictionary<int, List<ICalendarObject_2>>();

            foreach (var f in files)
            {
                // Files are bucketed by creation year. A file whose year is not in
                // HolidayEngine.Years is skipped, so it can never appear in a holiday album.
                var year = f.CreationTime.Year;

                if (HolidayEngine.Years.ContainsKey(year))
                {
                    List<ICalendarObject_2> items;
                    if (!groups.TryGetValue(year, out items))
                    {
                        items = new List<ICalendarObject_2>();
                        groups.Add(year, items);
                    }
                    items.Add(f);
                }
            }

            Dictionary<Holiday, HolidayGroup> dres = new Dictionary<Holiday, HolidayGroup>();
            foreach (var g in groups.Keys)
            {
                // Each year maps its own files. Dictionary.Add throws ArgumentException if the
                // same Holiday key is produced twice across years.
                HolidayEngine.Years[g].Map(groups[g], filter, null).ForEach(x =>
                {
                    dres.Add(x.Key, x.Value);
                });
            }

            // Start and End are both the group's single date. Only holidays with photos are
            // kept; the cover is the first item.
            HolidaysCache = dres.Where(x => x.Value.Items.Count > 0).Select(x => new HolidayAlbum
            {
                Start = x.Value.Date,
                End = x.Value.Date,
                Holiday = x.Key,
                Name = x.Key.Name,
                Items = x.Value.Items,
                CoverFileId = (x.Value.Items[0] as PictureFile).ObjID
            }).ToList();

        }

        //+======================= Safes

        public IEnumerable<DbPhysical> Safe_GetSafedObjects(Safe safe)
        {
            // This is a lazy parallel query, so it is re-run on each enumeration and its order is
            // not fixed. It keeps links of type Safe_To_DbBase whose A end is this safe, and `as`
            // turns any B end that is not DbPhysical into null.
            return _library.links.AsParallel().Where(x => x.Type == LinkType.Safe_To_DbBase && x.A == safe.objID).
                Select(x => x.GetB(this) as DbPhysical);
        }

        internal IEnumerable<Safe> safes
        {
            get
            {
                // The elements are re-scanned on every access, so newly added safes show up
                // without any cache update.
                return _library.elements.Where(x => x is Safe).Cast<Safe>();
            }
        }

        public IEnumerable<Safe> Safes
        {
            get
            {
                return safes.AsEnumerable();
            }
        }

        internal Safe Safe_Add(string name, string pass)
        {
            // The Fabric-built safe is initialised with its name and password before it is
            // returned.
            var res = Fabric.ConstructSafe();
            res.Init(name, pass);
            return res;
        }

        internal void Safe_Remove(Safe s)
        {
            // Only the entry under the safe's ID is removed from listAllObjects; its links are not
            // touched here.
            _library.listAllObjects.Remove(s.objID);
        }

        internal void Safe_Open(string Name)
        {
            // Every safe with a matching name is opened, so duplicate names open together and an
            // unknown name changes nothing.
            safes.ForEach(s =>
            {
                if (s.Name == Name)
                    s.Status = Safe.SafeStatus.Open;
            });
        }

        internal void Safe_Open(Safe safe)
        {
            // The target is found by == comparison against each safe from the element list.
            safes.ForEach(s =>
            {
                if (s == safe)
                    s.Status = Safe.SafeStatus.Open;
            });
        }

        internal void Safe_Close(string Name)
        {
            safes.ForEach(s =>
            {
                if (s.Name == Name)
                    s.Status = Safe.SafeStatus.Close;
            });
        }

        internal void Safe_Close(Safe safe)
        {
            safes.ForEach(s =>
            {
                if (s == safe)
                    s.Status = Safe.SafeStatus.Close;
            });
        }

        public IEnumerable<Safe> Safe_GetAllOpen()
        {
            return safes.Where(s => s.Status == Safe.SafeStatus.Open);
        }



        public IEnumerable<T> Safe_GetClosedObjectByType<T>()
        {
            var result = new List<DbPhysical>();

            // Closed safes are listed before their objects are collected. OfType<T> then drops
            // null link targets and objects of other types.
            safes.Where(s => s.Status == Safe.SafeStatus.Close).ToList().
                ForEach(x =>
                {
                    result.AddRange(Safe_GetSafedObjects(x).ToList());
                });

            return result.OfType<T>();

        }

        public IEnumerable<T> Safe_GetAllObjectsByType<T>()
        {
            var result = new List<DbPhysical>();

            // Unlike the method above, this collects objects from every safe regardless of Open or
            // Close status.
            safes.ForEach(x =>
            {
                result.AddRange(Safe_GetSafedObjects(x).ToList());
            });

            return result.OfType<T>();
        }

        public IEnumerable<Folder> Safe_GetAllClosedFoldersTree()
        {
            // Each folder placed directly in a closed safe is expanded with Folder_GetFolderTree,
            // so nested folders are included too.
            return this.Safe_GetClosedObjectByType<Folder>().SelectMany(f => Folder_GetFolderTree(f));
        }

        public IEnumerable<AlbumBase> Safe_GetAllClosedAlbums()
        {
            // Union removes duplicates, so an album reached both through a safe folder and through
            // a direct safe link appears once.
            return Safe_GetAllClosedFoldersTree().SelectMany(f => Folder_AlbumsAll(f)).Union(Safe_GetClosedObjectByType<AlbumBase>());
        }
    }
}
