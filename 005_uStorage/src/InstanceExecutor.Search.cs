/*
 * Finds closed items for safes, lists protected objects, and answers searches: free-text thumbnail
 * search that hides trashed objects, capped suggestion lists per category, creation-date range and
 * year queries, smart album pictures, and a text bundle per picture. Safe_GetAllClosedPictureFiles
 * keeps a cache under a lock, tagged with DBSessionWrite.Version, and always hands out a copy. The
 * suggestion and closed-file reads run inside a DBSessionRead scope.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using uCoreServices.Interfaces;
using uStorage.Data;
using uStorage.Data.Albums;

namespace uStorage
{
    public partial class InstanceExecutor
    {
        public List<PictureFile> Safe_GetAllClosedPictureFiles()
        {
            lock (_closedPictureFilesCacheLock)
            {
                // The cache is reused only while no write session has changed the version since it
                // was built; returning ToList keeps callers from mutating the cached list.
                if (_closedPictureFilesCache != null && _closedPictureFilesCacheVersion == DBSessionWrite.Version)
                    return _closedPictureFilesCache.ToList();

                using (new DBSessionRead(Db))
                {
                    var files = new ConcurrentDictionary<int, string>();
                    // The set starts with picture files that are closed directly; the update
                    // function keeps the existing value, so duplicate ids are harmless.
                    Safe_GetClosedObjectByType<PictureFile>().Select(x => x.objID).ForEach(x => files.AddOrUpdate(x, string.Empty, (k, v) => v));
                    var byEvents = Safe_GetClosedObjectByType<Event>().Select(x => x.objID);
                    var byAlbums = Safe_GetAllClosedAlbums().Select(x => x.objID);
                    var parents = new ConcurrentDictionary<int, string>();
                    // Closed events and closed albums act as parents whose linked files count as
                    // closed too; Union drops ids present in both.
                    byEvents.Union(byAlbums).ForEach(x => parents.AddOrUpdate(x, string.Empty, (k, v) => v));
                    
                    // With no closed files and no closed parents the link scan is skipped and an
                    // empty cache is stored.
                    if(files.Count > 0 || parents.Count > 0)
                    {
                        // The links are scanned in parallel, so both sets are concurrent
                        // dictionaries; if two threads pass the check for the same file,
                        // AddOrUpdate keeps the first entry.
                        Parallel.ForEach(_library.PictureFiles.linksPictureFiles, link =>
                        {
                            if (parents.ContainsKey(link.Key.ParentId) && !files.ContainsKey(link.Key.FileId))
                            {
                                files.AddOrUpdate(link.Key.FileId, string.Empty, (k, v) => v);
                            }
                        });

                        // Ids whose lookup does not give a PictureFile are dropped from the cached
                        // list.
                        _closedPictureFilesCache = files.Keys.Select(x => ObjectNullable(x)).Where(x => x is PictureFile).Cast<PictureFile>().ToList();
                    }
                    else
                    {
                        _closedPictureFilesCache = [];
                    }

                    // The version is stamped only after the rebuild, so a later call sees a valid
                    // cache.
                    _closedPictureFilesCacheVersion = DBSessionWrite.Version;
                    return _closedPictureFilesCache.ToList();
                }
            }
        }

        public IEnumerable<DbBase> Safe_GetAllAllClosed()
        {
            // Union compares the combined DbBase objects with default equality, so an object
            // returned by two of the sources appears once.
            return Safe_GetAllClosedPictureFiles().Cast<DbBase>().Union(Safe_GetAllClosedFoldersTree().Cast<DbBase>()).Union(Safe_GetAllClosedAlbums().Cast<DbBase>()).Union(Safe_GetClosedObjectByType<Event>().Cast<DbBase>());
        }

        public List<DbPhysical> Safe_GetAllProtected()
        {
            return _library.links.Where(x => x is Link_Safe_To_DbBase).Select(x => x.GetB(this)).Cast<DbPhysical>().ToList();
        }

        internal void Safe_ChangePassword(Safe s, string pass)
        {
            s.Pass = pass;
        }

        public List<IThumbObject> Search(string str)
        {
            var searcher = new GlobalSearch(this);
            var result = searcher.GetThumbByString(str);
            var dummyParents = new HashSet<int>();
            // Ids referenced by trash objects are collected so matches for deleted objects are
            // filtered out of the result.
            foreach (var item in _library.elements.OfType<TrashObject>().Select(x => x.DeletedObjectID).Distinct())
                dummyParents.Add(item);
            return result.Where(x => !dummyParents.Contains(x.ObjID)).ToList();
        }

        public Task<List<SearchObject>> Search_QueryAsync(string text, CancellationToken cancellation)
        {
            // The suggestion query runs on the thread pool so the caller can await it.
            return Task.Run(() => { return Search_Suggestions(text); });
        }

        public List<SearchObject> Search_Suggestions(string str)
        {
            using (new DBSessionRead(Db))
            {
                return Search_SuggestionsCore(str);
            }
        }

        private List<SearchObject> Search_SuggestionsCore(string str)
        {
            var result = new List<SearchObject>();
            // Each category adds at most five entries, so five categories give at most 25
            // suggestions, in the order parents, folders, persons, holidays, locations.
            result.AddRange(_library.listAllObjects.Values.OfType<PictureFileParent>().Where(x => x.name != null && x.name.Contains(str, StringComparison.OrdinalIgnoreCase)).Select(x => new SearchObject() { Id = x.objID, Name = x.Name, Type = MatchedObject.PictureParent }).Take(5));
            // A folder's display name is the last non-empty segment split on backslashes, e.g.
            // "C:\Photos\2019\" gives "2019"; folder entries carry Id 0 and the FirstPath stored
            // in the index instead.
            result.AddRange(Library.PictureFiles.index_FirstPath.Where(x => x.Key.Split(['\\'], StringSplitOptions.RemoveEmptyEntries).Last().Contains(str, StringComparison.OrdinalIgnoreCase)).Select(x => new SearchObject() { Id = 0, Name = x.Key.Split(['\\'], StringSplitOptions.RemoveEmptyEntries).Last(), Type = MatchedObject.Folder, Path = Obj(x.Value) as FirstPath }).Take(5));
            result.AddRange(Faces_GetPersons().Where(x => x.Name.Contains(str, StringComparison.OrdinalIgnoreCase)).Select(x => new SearchObject() { Id = x.objID, Name = x.Name, Type = MatchedObject.Person }).Take(5));
            // Holiday entries carry only a name and type, with no object id.
            result.AddRange(Get_Holidays().Where(x => x.Name.Contains(str, StringComparison.OrdinalIgnoreCase)).Select(x => new SearchObject() { Name = x.Name, Type = MatchedObject.Holiday }).Take(5));
            var locations = Geo_GetLocations(str);
            var s0 = locations.Select(x => x.IPTC.Country).Distinct().Where(x => !string.IsNullOrEmpty(x));
            var s1 = locations.Select(x => x.IPTC.ProvinceState).Distinct().Where(x => !string.IsNullOrEmpty(x));
            var s2 = locations.Select(x => x.IPTC.City).Distinct().Where(x => !string.IsNullOrEmpty(x));
            var s3 = locations.Select(x => x.IPTC.SubLocation).Distinct().Where(x => !string.IsNullOrEmpty(x));
            // Unlike the other categories, locations must start with the text; Distinct after
            // concatenating country, province, city and sublocation lists a name shared by two
            // levels once.
            var geo = s0.Concat(s1).Concat(s2).Concat(s3).Where(x => x.StartsWith(str, StringComparison.OrdinalIgnoreCase)).Distinct().Select(x => new SearchObject() { Name = x, Type = MatchedObject.Location }).Take(5);
            result.AddRange(geo);
            return result;
        }

        internal List<PictureFile> SearchDate_ByDateInterval(DateTime dtBegin, DateTime dtEnd)
        {
            var list = new List<PictureFile>();
            // Both interval ends are inclusive, and the files are then passed through the filter
            // that removes non-existing ones.
            var files = _library.PictureFiles.index_CreateDateToPictureFile.Where(e => e.Key >= dtBegin && e.Key <= dtEnd).SelectMany(e => e.Value).Select(x => (PictureFile)Obj(x.Key));
            list.AddRange(Filter_PictureFile_RemoveNonExisted(new List<PictureFile>(files)));
            return list;
        }

        public List<int> SearchDate_GetYearsWithPhotos()
        {
            // Years come from the creation-date index keys, one per year, in the index's order.
            return new List<int>(_library.PictureFiles.index_CreateDateToPictureFile.Select(e => e.Key.Year).Distinct());
        }

        internal SmartAlbum SmartAlbum_Duplicate(SmartAlbum album)
        {
            return Clone_SmartAlbum(album);
        }

        public List<PictureFile> SmartAlbum_GetPictures(SmartAlbum obj)
        {
            var files = Filter_PictureFile_RemoveNonExisted(SmartAlbum_GetPictureFilesByConditions(obj));
            // The filtered count is stored on the album as a side effect before the list is
            // returned.
            obj.cashedFileCount = files.Count();
            return files.ToList();
        }

        public List<string> AnyText(PictureFile pic) 
        {
            // Name, description and both paths are lowercased; keywords and camera model are added
            // as stored.
            var result = new List<string>() { pic.name.ToLower() };
            if (pic.description != null) result.Add(pic.description.ToLower());
            result.Add(Pic_FileFirstPath(pic).Path.ToLower());
            result.Add(pic.FileSecondPath.ToLower());
            result.AddRange(pic.MetaDataArray.IPTC_Keywords);
            result.Add(pic.MetaDataArray.EXIF_CameraModel);

            return result;
        }
    }
}
