/*
 * Picture-file operations of InstanceExecutor, built on the library's link table that pairs
 * picture files with parent objects. Metadata setters change a file's MetaDataArray or tag flag
 * and then update the matching secondary index (creation date, keywords, tagged files); keyword
 * edits also drop the file's entry from _cachedKeywords. Queries scan linksPictureFiles to go
 * between files and parents, and many of them then strip files returned by
 * Safe_GetAllClosedPictureFiles or referenced by TrashObject elements. ResetCache rebuilds
 * counters and calendar albums on a background task.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Threading.Tasks;
using uCoreServices;
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;
using uCoreServices.TreeView;
using uStorage.Data;

namespace uStorage
{



    public partial class InstanceExecutor
    {
        #region PRIVATE FUNCTIONS
        internal static IEnumerable<PictureFile> Filter_PictureFile_RemoveNonExisted(IEnumerable<PictureFile> input)
        {
            return input;
        }
        internal static IEnumerable<IThumbObject> Filter(IEnumerable<IThumbObject> input)
        {
            return input;
        }
        /// <summary>
        /// Builds a set of parent ids, then scans every link in parallel for those whose B is in
        /// the set. A file linked to several of the given parents is returned once per link, the
        /// order is not kept, and an object that is not a PictureFile comes back as null.
        /// </summary>
        internal IEnumerable<PictureFile> GetFilesOfParents(IEnumerable<PictureFileParent> parents)
        {
            ConcurrentDictionary<int, string> hashset = new ConcurrentDictionary<int, string>();
            // The dictionary serves only as a concurrent set of ids: on a duplicate parent the
            // update delegate keeps the old value, so nothing changes.
            parents.ForEach(p => hashset.AddOrUpdate(p.ObjID, string.Empty, (key, oldval) => oldval));
            return _library.PictureFiles.linksPictureFiles.AsParallel()
                .Where(x => hashset.ContainsKey(x.Key.B))
                .Select(x => Obj(x.Key.FileId) as PictureFile).ToList();
        }

        /// <summary>
        /// Materializes the input once and then drops every file in the closed set.
        /// </summary>
        internal List<PictureFile> Filter_PictureFile_RemoveProtected(IEnumerable<PictureFile> Files)
        {
            var result = Files.ToList();
            var closed = new HashSet<PictureFile>(Safe_GetAllClosedPictureFiles());
            // With no closed files the filter is skipped and the materialized copy is returned as
            // it is.
            if (closed.Count == 0) return result; //SPEED UP
            return result.Where(x => !closed.Contains(x)).ToList();
        }
        #endregion

        #region PUBLIC FUNCTIONS ToOptimize
        public string GetCaption(DbBase obj)
        {
            // The picture-file branch is tested before the DbPhysical one, so a picture file
            // yields its metadata caption rather than a name; any other object gives null.
            if (obj is PictureFile)
            {
                return (obj as PictureFile).MetaDataArray.Caption;
            }
            else if (obj is DbPhysical)
            {
                return (obj as DbPhysical).name;
            }
            return null;
        }
        public void PictureFile_SetDescription(PictureFile obj, string value)
        {
            // The description is written twice: through DbPhysical_SetDescription and into the
            // file's metadata.
            DbPhysical_SetDescription(obj, value);
            obj.MetaDataArray.Description = value;
        }
        public void PictureFile_SetCaptionDescription(List<PictureFile> files, string caption, string description)
        {
            // A null caption or description leaves that field unchanged; an empty string is still
            // written.
            foreach (PictureFile pic in files)
            {
                if (description != null)
                {
                    DbPhysical_SetDescription(pic, description);
                    pic.MetaDataArray.Description = description;
                }

                if (caption != null)
                {
                    pic.MetaDataArray.Caption = caption;
                }
            }
        }
        public void PictureFile_SetCreationTime(PictureFile obj, DateTime value)
        {
            // An unchanged time returns early, so the date index is not rebuilt needlessly.
            if (obj.MetaDataArray.EXIF_TimeDigitized == value)
            {
                return;
            }

            var newValue = value;
            // The old value is captured before it is overwritten, because the index entry must be
            // removed under the old date and re-added under the new one.
            var oldValue = obj.MetaDataArray.EXIF_TimeDigitized;
            obj.MetaDataArray.EXIF_TimeDigitized = newValue;
            Del_Ndx_CreateDateToPictureFile(obj, oldValue);
            Add_Ndx_CreateDateToPictureFile(obj, newValue);
        }
        public void PictureFile_SetRating(PictureFile obj, int rating)
        {
            // Clamps to the range 0..5, e.g. 7 becomes 5 and -2 becomes 0.
            rating = Math.Max(rating, 0);
            rating = Math.Min(rating, 5);

            obj.MetaDataArray.Rating = rating;
        }
        public void PictureFile_SetRatingAndWrite(PictureFile obj, int rating)
        {
            rating = Math.Max(rating, 0);
            rating = Math.Min(rating, 5);

            obj.MetaDataArray.Rating = rating;
        }
        /// <summary>
        /// Writes the flag and refreshes the tagged-files index only when the value actually
        /// changes.
        /// </summary>
        public void PictureFile_SetTag(PictureFile obj, bool value)
        {
            if (obj.tagged == value)
            {
                return;
            }

            obj.tagged = value;
            Upd_Ndx_indexTagedPictureFiles(obj);
        }
        /// <summary>
        /// Commas and semicolons both separate keywords: "sun,sea" becomes "sun;sea" and then the
        /// two keywords "sun" and "sea". Entries in multiple are added as given, without trimming
        /// or splitting. A null word throws at Trim.
        /// </summary>
        public void AddKeyword(PictureFile obj, string word, out bool doWrite, List<string> multiple = null)
        {
            doWrite = false;
            word = word.Trim();
            word = word.Replace(',', ';');
            // An empty word still goes on when multiple has entries; splitting "" yields one empty
            // string, which the loop skips.
            if (word == string.Empty)
            {
                if (multiple == null || multiple.Count == 0)
                {
                    return;
                }
            }

            List<string> _keywords = word.Split(';').ToList();
            if (multiple != null)
            {
                _keywords.AddRange(multiple);
            }

            foreach (var k in _keywords)
            {
                if (k == null || k == string.Empty)
                {
                    continue;
                }

                // Keywords already on the file are not added or indexed again.
                if (!obj.MetaDataArray.IPTC_Keywords.Contains(k))
                {
                    obj.MetaDataArray.IPTC_Keywords.Add(k);
                    Add_Ndx_KeyWordsToPictureFile(obj, k);
                }

                // doWrite becomes true for any non-empty keyword, even one the file already had.
                doWrite = true;
            }

            // Dropping the cached keyword entry makes the next reader rebuild it from the changed
            // metadata.
            if (_cachedKeywords.ContainsKey(obj))
            {
                _cachedKeywords.Remove(obj);
            }
        }
        /// <summary>
        /// Does nothing unless the file has the word; otherwise it removes it from the metadata and
        /// the index and clears the cache entry.
        /// </summary>
        internal void RemoveKeyword(PictureFile obj, string word)
        {
            if (obj.MetaDataArray.IPTC_Keywords.Contains(word))
            {
                obj.MetaDataArray.IPTC_Keywords.Remove(word);
                Del_Ndx_KeyWordsToPictureFile(obj, word);
                if (_cachedKeywords.ContainsKey(obj))
                {
                    _cachedKeywords.Remove(obj);
                }
            }
        }
        internal void ReplaceKeyword(PictureFile obj, string oldWord, string newWord)
        {
            if (obj.MetaDataArray.IPTC_Keywords.Contains(oldWord))
            {
                RemoveKeyword(obj, oldWord);
                // The new word goes through AddKeyword, so it is trimmed and may be split into
                // several keywords.
                AddKeyword(obj, newWord, out _);
            }

            // The cache entry is cleared even when oldWord was not present.
            if (_cachedKeywords.ContainsKey(obj))
            {
                _cachedKeywords.Remove(obj);
            }
        }
        public List<IThumbObject> PictureFile_GetParents(PictureFile obj)
        {
            // Scans all links for those whose A equals the file's ObjID. The cast to IThumbObject
            // throws for any parent object that does not implement it.
            return _library.PictureFiles.linksPictureFiles.Where(x => x.Key.A == obj.ObjID).Select(x => Obj(x.Key.ParentId)).Cast<IThumbObject>().ToList();
        }
        public List<IThumbObject> PictureFile_GetParents_NoDeleted(PictureFile obj)
        {
            // Except also removes duplicate parents, since LINQ's Except returns distinct
            // elements.
            return _library.PictureFiles.linksPictureFiles.Where(x => x.Key.A == obj.ObjID).Select(x => Obj(x.Key.ParentId)).Cast<IThumbObject>().Except(GetDelObjects()).ToList();
        }
        #endregion
        #region PUBLIC FUNCTIONS BulkObject
        public List<PictureFile> PictureFileParent_Files(PictureFileParent obj)
        {
            // Links whose file id no longer resolves are skipped through ObjectNullable; a
            // resolved object that is not a PictureFile makes the cast throw.
            return _library.PictureFiles.linksPictureFiles.Where(x => x.Key.B == obj.ObjID).Select(x => ObjectNullable(x.Key.FileId)).Where(x => x != null).Cast<PictureFile>().ToList();
        }
        public List<PictureFile> PictureFileParent_FilesWithOutProtected(PictureFileParent obj)
        {
            var Files = PictureFileParent_Files(obj);
            return Filter_PictureFile_RemoveNonExisted(Filter_PictureFile_RemoveProtected(Files)).ToList();
        }
        public List<PictureFile> PictureFileParent_GetPictures(PictureFileParent obj)
        {
            return PictureFileParent_FilesWithOutProtected(obj);
        }
        public int PictureFileParent_FilesCount(PictureFileParent obj)
        {
            return PictureFileParent_FilesWithOutProtected(obj).Count;
        }
        /// <summary>
        /// A caller-supplied list skips the lookup. Sizes are summed from the metadata lengths,
        /// e.g. files of 100 and 250 give size 350 and count 2, and both values are stored in the
        /// parent's cached fields.
        /// </summary>
        public List<PictureFile> PictureFileParent_Get_FilesSizeAndCount(PictureFileParent obj, out long size, out int count, List<PictureFile> list = null)
        {
            size = 0;
            if (list == null)
            {
                list = PictureFileParent_FilesWithOutProtected(obj);
            }
            foreach (var file in list)
            {
                size += file.MetaDataArray.Length;
            }
            count = list.Count;

            obj.Cached_FilesCount = count;
            obj.Cached_FilesSize = size;
            return list;
        }
        public long PictureFileParent_GetFilesSize(PictureFileParent obj, List<PictureFile> files = null)
        {
            // Zero counts as not yet computed, so a parent whose files total zero bytes is
            // recomputed on every call. The files argument is used only in that case.
            if (obj.Cached_FilesSize == 0)
            {
                obj.Cached_FilesSize = PictureFile.GetFilesSize(files ?? PictureFileParent_FilesWithOutProtected(obj));
            }

            return obj.Cached_FilesSize;
        }
        public bool PictureFileParent_Contains(PictureFileParent obj, PictureFile pic)
        {
            // A direct key lookup, so it depends on the link key comparing by the file and parent
            // ids given here.
            return _library.PictureFiles.linksPictureFiles.ContainsKey(new Link_PictureFile_To_Parent(pic.ObjID, obj.ObjID));
        }
        public List<int> PictureFileParent_BulkGetParents(IEnumerable<DbPhysical> pics)
        {
            var sources = pics.Select(x => x.objID).ToHashSet();
            HashSet<int> r = new HashSet<int>();

            // The result holds each B once, for links whose A matches one of the given objects;
            // its order is not specified.
            foreach (var item in _library.PictureFiles.linksPictureFiles.Where(x => sources.Contains(x.Key.A)).ToList()) //OPTIMIZED!!
            {
                if (!r.Contains(item.Key.B))
                {
                    r.Add(item.Key.B);
                }
            }

            return r.ToList();
        }
        /// <summary>
        /// Groups the given objects under each B of their links and reports the rest as orphans.
        /// Example: pics {1,2,3} with links (1,10), (1,11), (2,10) give {10:[1,2], 11:[1]}, and 3
        /// becomes an orphan if it resolves to a PictureFile.
        /// </summary>
        public Dictionary<int, List<PictureFile>> PictureFileParent_BulkGetParentsMap(List<IThumbObject> pics, out List<PictureFile> orphans)
        {
            orphans = new List<PictureFile>();
            var sources = new HashSet<int>(pics.Select(x => x.ObjID));
            var files = new HashSet<int>(pics.Select(x => x.ObjID));
            var r = new Dictionary<int, List<PictureFile>>();

            foreach (var item in _library.PictureFiles.linksPictureFiles.Where(x => sources.Contains(x.Key.A)).ToList()) //OPTIMIZED!!
            {
                if (!r.ContainsKey(item.Key.B))
                {
                    r.Add(item.Key.B, new List<PictureFile>());
                }

                r[item.Key.B].Add((PictureFile)Obj(item.Key.A));
                // Every id that has at least one link leaves files, so what remains afterwards has
                // no link.
                files.Remove(item.Key.A);
            }

            foreach (var item in files)
            {
                var orphan = ObjectNullable(item);
                // Leftover ids that no longer resolve, or that resolve to something other than a
                // PictureFile, are dropped instead of being reported.
                if (orphan is PictureFile)
                {
                    orphans.Add(orphan as PictureFile);
                }
            }

            return r;
        }
        public Dictionary<int, HashSet<int>> PictureFiles_BulkParentsMap(List<PictureFile> pics)
        {
            HashSet<int> files = new HashSet<int>();
            foreach (var item in pics.Select(x => x.ObjID))
            {
                files.Add(item);
            }

            var r = new Dictionary<int, HashSet<int>>();

            // Only parents still present in listAllObjects are kept; files with no such parent get
            // no entry in the map.
            foreach (var item in _library.PictureFiles.linksPictureFiles.Where(x => files.Contains(x.Key.FileId) &&  _library.listAllObjects.ContainsKey(x.Key.ParentId)).ToList()) //OPTIMIZED!!
            {
                if (!r.ContainsKey(item.Key.FileId))
                {
                    r.Add(item.Key.FileId, new HashSet<int>());
                }

                if (!r[item.Key.FileId].Contains(item.Key.ParentId))
                {
                    r[item.Key.FileId].Add(item.Key.ParentId);
                }
            }

            return r;
        }
        public Dictionary<int, List<IThumbObject>> PictureFileParent_GetFilesInGroups(IEnumerable<int> parentIds)
        {
            // Dictionary.Add throws on a repeated id, both here and for repeated parentIds below.
            Dictionary<int, int> dic_closed = new Dictionary<int, int>();
            Safe_GetAllClosedPictureFiles().Select(x => x.ObjID).ToList().ForEach(x =>
            {
                dic_closed.Add(x, x);
            });

            Dictionary<int, List<IThumbObject>> dic = new Dictionary<int, List<IThumbObject>>();
            parentIds.ForEach(x => dic.Add(x, new List<IThumbObject>()));
            foreach (var rel in _library.PictureFiles.linksPictureFiles.Where(x => dic.ContainsKey(x.Key.B) && !dic_closed.ContainsKey(x.Key.FileId)).ToList())
            {
                var a = rel.Key.FileId;
                // The file is read straight from the files table, which throws if the link points
                // to an id missing there.
                var pic = _library.PictureFiles.files[a];
                dic[rel.Key.B].Add(pic);
            }

            Dictionary<int, List<IThumbObject>> res = new Dictionary<int, List<IThumbObject>>();
            foreach (var item in dic.Keys)
            {
                // For a SmartAlbum the files gathered from links are discarded and replaced by
                // SmartAlbum_GetPictures.
                if (Obj(item) is SmartAlbum)
                {
                    res.Add(item, SmartAlbum_GetPictures(Obj(item) as SmartAlbum).Select(x => x as IThumbObject).ToList());
                }
                else
                {
                    res.Add(item, dic[item]);
                }
            }
            return res;
        }
        #endregion

        /// <summary>
        /// Exposes the library's live keyword index rather than a copy, so callers see and can
        /// change the same dictionaries.
        /// </summary>
        public ConcurrentDictionary<string, ConcurrentDictionary<int, uint>> Index_KeywordsToPictureFile => _library.PictureFiles.index_KeyWordsToPictureFile;

        #region IMPLEMENTED FROM PictureFilesSet
        internal List<PictureFile> PictureFilesSet_GetPictureFiles()
        {
            return _library.Files.ToList();
        }
        internal List<PictureFile> GetTaggedFiles()
        {
            return PictureFilesSet_GetPictureFiles().Where(p => p.Tagged == true).ToList();
        }
        public List<PictureFile> Get_FilesOfParents(IEnumerable<PictureFileParent> parents)
        {
            return Filter_PictureFile_RemoveProtected(GetFilesOfParents(parents)).ToList();
        }
        public int Get_CompatibleFiles()
        {
            // Counts only files whose format is Image.
            return PictureFilesSet_GetPictureFiles().Count(x => x.FileFormat == BinaryFormat.Image);
        }
        #endregion
        #region IMPLEMENTED FROM PictureFilesSet
        public List<FirstPath> GetActualFirstPaths()
        {
            // Collects the distinct first-path ids of all files and resolves each one; an id that
            // does not resolve to a FirstPath gives null.
            return Library.PictureFiles.files.AsParallel().Select(x => x.Value.fileFirstPath).ToHashSet().Select(x => Obj(x) as FirstPath).ToList();
        }
        public List<PictureFile> GetPictureFiles_NotDeleted()
        {
            // An object counts as deleted when some TrashObject refers to it through
            // DeletedObjectID.
            var deletedItems = _library.elements.OfType<TrashObject>().Select(x => x.DeletedObjectID).Distinct().ToHashSet();
            // The parallel query does not keep the library's order; the protection filter then
            // materializes the result.
            var files = _library.PictureFiles.files.Values.AsParallel().Where(x => !deletedItems.Contains(x.ObjID));
            return Filter_PictureFile_RemoveProtected(files);
        }
        public List<PictureFile> Filter_RemovedTrashedFiles(IEnumerable<PictureFile> files)
        {
            var deletedItems = _library.elements.OfType<TrashObject>().Select(x => x.DeletedObjectID).Distinct().ToHashSet();
            // Same trash test as above, but sequential, so the input order is kept.
            return files.Where(x => !deletedItems.Contains(x.ObjID)).ToList();
        }
        #endregion

        public List<PictureFile> GetAllFiles()
        {
            return PictureFilesSet_GetPictureFiles();
        }

        public Task ResetCache(IEnumerable<DateTime> affectedDates = null)
        {
            // The work runs on the thread pool, and any exception surfaces through the returned
            // task.
            return Task.Run(() =>
            {
                using (var dblock = new DBSessionRead(Db))
                {
                    CountDuplicates();

                    Cache_RefreshMediaTypes();
                    Cache_RefreshLightTypes();
                    {
                        // The not-deleted list is computed once and serves both the AllFiles count
                        // and the holiday refresh.
                        var res = GetPictureFiles_NotDeleted();
                        MediaTypesCache[CollectionType.AllFiles] = res.Count;
                        Cache_RefreshHolidays(res);
                    }
                }

                // Album building runs after the read session has been disposed and receives
                // affectedDates as given, null included.
                Calendar_BuildAlbums(affectedDates);
            });
        }
    }

}
