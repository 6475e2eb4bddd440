/*
 * Keeps the calendar year and month query albums in step with the pictures' creation dates, picks
 * each album's cover by picture score and renders cover thumbnails under a per-album lock. It also
 * clones albums, folders and smart albums, finds and counts pictures that share a hash, and
 * splits, merges or converts events by rewriting picture-to-parent links.
 * Calendar_BuildAlbumsInternal reads library state in short read sessions and deletes stale albums
 * in write sessions. It then creates missing albums through Fabric and refreshes covers through
 * Calendar_GetYearCover and Calendar_GetMonthCover, passing each changed album to
 * Thumbnails_CalendarGet. Shared state includes _library's collections, _coverLocks,
 * ThumbnailsEngine and MediaTypesCache.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using uCoreServices;
using uCoreServices.BusinessLogic;
using uCoreServices.Interfaces;
using uCoreServices.TreeView;
using uPhoto;
using uStorage.Data;
using uStorage.Data.Albums;
using uStorage.Data.Interfaces;
using uStorage.Query;

namespace uStorage
{
    public partial class InstanceExecutor
    {
        #region Calendar

        /// <summary>
        /// Runs a year pass, then a month pass. Creating missing albums and deleting albums with no
        /// pictures happen whatever affectedDates holds; only the cover refresh of existing albums
        /// is filtered. For example, dates 2021-03-05 and 2021-07-01 give affectedYears {2021} and
        /// affectedMonths {(2021,3),(2021,7)}.
        /// </summary>
        internal void Calendar_BuildAlbumsInternal(IEnumerable<DateTime> affectedDates = null)
        {
            HashSet<int> affectedYears = null;
            HashSet<(int Year, int Month)> affectedMonths = null;

            // A null argument leaves both sets null, which the refresh loops treat as "check every
            // album"; an empty sequence gives empty sets, so no existing album is refreshed.
            if (affectedDates != null)
            {
                affectedYears = new HashSet<int>();
                affectedMonths = new HashSet<(int Year, int Month)>();

                foreach (DateTime date in affectedDates)
                {
                    affectedYears.Add(date.Year);
                    affectedMonths.Add((date.Year, date.Month));
                }
            }

            HashSet<int> unavailableCoverFileIds;

            using (new DBSessionRead(this.Db))
            {
                // Ids of trashed objects and of closed picture files; a user-chosen cover that
                // points to one of these is dropped further down.
                unavailableCoverFileIds = new HashSet<int>(
                    _library.elements.OfType<TrashObject>().Select(x => x.DeletedObjectID));
            }

            unavailableCoverFileIds.UnionWith(Safe_GetAllClosedPictureFiles().Select(x => x.ObjID));

            HashSet<int> existYears;

            using (new DBSessionRead(this.Db))
            {
                // Every year that has at least one picture, taken from the keys of the create-date
                // index.
                existYears = _library.PictureFiles.index_CreateDateToPictureFile.Select(e => e.Key.Year).Distinct().ToHashSet();
            }

            using (new DBSessionWrite(Db))
            {
                // Deletes year albums whose year no longer has pictures; this happens before
                // existYearAlbums is read, so deleted albums are not refreshed.
                _library.listAllObjects.RemoveAll(x => x is CalendarYearQueryAlbum && !existYears.Contains((x as CalendarYearQueryAlbum).Year));
            }

            List<CalendarYearQueryAlbum> existYearAlbums;
            using (new DBSessionRead(this.Db))
            {
                existYearAlbums = _library.elements.OfType<CalendarYearQueryAlbum>().ToList();
            }

            HashSet<int> existingYears = existYearAlbums.Select(x => x.Year).ToHashSet();
            // New albums are not in existYearAlbums, so they get their cover here and skip the
            // refresh loop below; the empty using block only forces the thumbnail to be rendered
            // and disposes the returned stream at once.
            foreach (var year in existYears.Where(x => !existingYears.Contains(x)))
            {
                CalendarYearQueryAlbum yearAlbum;

                using (new DBSessionWrite(this.Db))
                {
                    yearAlbum = this.Fabric.ConstructCalendarYearQueryAlbum();
                }

                yearAlbum.Year = year;
                yearAlbum.thambPicturyFile = this.Calendar_GetYearCover(year);

                using (this.Thumbnails_CalendarGet(yearAlbum)) { }
            }

            foreach (var album in existYearAlbums)
            {
                if (affectedYears != null && !affectedYears.Contains(album.Year))
                    continue;

                // A user cover is kept while its id still resolves to a PictureFile that is
                // neither trashed nor closed; otherwise the flag is cleared and the automatic
                // cover takes over.
                if (album.UserCover)
                {
                    if (Calendar_UserCoverIsValid(album.thambPicturyFile, unavailableCoverFileIds))
                        continue;

                    album.UserCover = false;
                }

                int cover = this.Calendar_GetYearCover(album.Year);

                // UpdateCoverBitmap makes CalendarCoverIsToMake re-render even though a stored
                // thumbnail exists; a year with no pictures yields cover 0.
                if (album.thambPicturyFile != cover)
                {
                    album.UpdateCoverBitmap = true;
                    album.thambPicturyFile = cover;

                    using (this.Thumbnails_CalendarGet(album)) { }
                }
            }

            // The month pass follows the year pass step by step, keyed on (Year, Month) pairs.
            HashSet<(int Year, int Month)> existMonths;
            using (new DBSessionRead(this.Db))
            {
                existMonths = _library.PictureFiles.index_CreateDateToPictureFile
                    .Select(e => (e.Key.Year, e.Key.Month))
                    .Distinct()
                    .ToHashSet();
            }

            using (new DBSessionWrite(Db))
            {
                _library.listAllObjects.RemoveAll(x => x is CalendarMonthQueryAlbum && !existMonths.Contains(((x as CalendarMonthQueryAlbum).Year, (x as CalendarMonthQueryAlbum).Month)));
            }

            List<CalendarMonthQueryAlbum> existMonthAlbums;
            using (new DBSessionRead(this.Db))
            {
                existMonthAlbums = _library.elements.OfType<CalendarMonthQueryAlbum>().ToList();
            }

            HashSet<(int Year, int Month)> existingMonths = existMonthAlbums.Select(x => (x.Year, x.Month)).ToHashSet();
            foreach (var year in existMonths.Where(x => !existingMonths.Contains(x)))
            {
                CalendarMonthQueryAlbum yearAlbum;

                using (new DBSessionWrite(this.Db))
                {
                    yearAlbum = this.Fabric.ConstructCalendarMonthQueryAlbum();
                }

                yearAlbum.Year = year.Year;
                yearAlbum.Month = year.Month;
                yearAlbum.thambPicturyFile = this.Calendar_GetMonthCover(year.Year, year.Month);

                using (this.Thumbnails_CalendarGet(yearAlbum)) { }
            }

            foreach (var album in existMonthAlbums)
            {
                if (affectedMonths != null && !affectedMonths.Contains((album.Year, album.Month)))
                    continue;

                if (album.UserCover)
                {
                    if (Calendar_UserCoverIsValid(album.thambPicturyFile, unavailableCoverFileIds))
                        continue;

                    album.UserCover = false;
                }

                int cover = this.Calendar_GetMonthCover(album.Year, album.Month);

                if (album.thambPicturyFile != cover)
                {
                    album.UpdateCoverBitmap = true;
                    album.thambPicturyFile = cover;

                    using (this.Thumbnails_CalendarGet(album)) { }
                }
            }
        }

        /// <summary>
        /// False when the id no longer resolves to a PictureFile or is in the unavailable set.
        /// </summary>
        private bool Calendar_UserCoverIsValid(int coverFileId, HashSet<int> unavailableFileIds)
        {
            if (!(ObjectNullable(coverFileId) is PictureFile))
                return false;

            return !unavailableFileIds.Contains(coverFileId);
        }

        // Parallel impl
        private int Calendar_GetYearCover(int year)
        {
            // Covers 1 January 00:00:00 through 31 December 23:59:59; for 2020 that is 2020-01-01
            // 00:00:00 to 2020-12-31 23:59:59.
            using (new DBSessionRead(this.Db))
            {
                var files = this.GetPicturesByDates(new DateTime(year, 1, 1), new DateTime(year + 1, 1, 1).AddSeconds(-1)).Cast<PictureFile>().ToList();

                // Reads Score on several threads for files whose CacheState is 0, so those scores
                // are evaluated before the single-threaded sort.
                Parallel.ForEach(files, x =>
                {
                    if (x.CacheState == 0)
                    {
                        double y = x.Score;
                    }
                });

                // The highest Score wins, and ties go to the lower DateScore; with no pictures the
                // result is 0.
                var list = files.OrderByDescending(x => x.Score).ThenBy(x => x.DateScore).ToList();

                return list.Any() ? list[0].objID : 0;
            }
        }

        // Parallel impl
        private int Calendar_GetMonthCover(int year, int month)
        {
            // For February 2024, DaysInMonth is 29, so end goes 2024-02-29 00:00, then 2024-03-01
            // 00:00, then 2024-02-29 23:59:59, the last second of the month.
            var end = new DateTime(year, month, DateTime.DaysInMonth(year, month));
            end = end.AddDays(1);
            end = end.AddSeconds(-1);

            using (new DBSessionRead(this.Db))
            {
                var files = this.GetPicturesByDates(new DateTime(year, month, 1), end).Cast<PictureFile>().ToList();

                Parallel.ForEach(files, x =>
                {
                    if (x.CacheState == 0)
                    {
                        double y = x.Score;
                    }
                });

                // The month cover sorts by ScoreCached with no tiebreak; because OrderByDescending
                // is stable, equal scores keep the query's order.
                var list = files.OrderByDescending(x => x.ScoreCached).ToList();

                return list.Any() ? list[0].objID : 0;
            }
        }

        /// <summary>
        /// Uses double-checked creation: the unlocked check returns an existing valid thumbnail
        /// quickly, and the check is repeated under the album's lock because another thread may
        /// have written the thumbnail meanwhile. The caller owns the returned stream.
        /// </summary>
        public Stream Thumbnails_CalendarGet(QueryAlbum album)
        {
            if (!CalendarCoverIsToMake(album, out PictureFile cover))
            {
                return ThumbnailsEngine.GetThumbnail(album.objID);
            }

            // Reached when the cover id is 0 or does not resolve to a PictureFile; no thumbnail
            // can be made, so null is returned.
            if (cover == null)
            {
                return null;
            }

            // One lock object per album id; under a race GetOrAdd may run the factory more than
            // once, but only one object is stored, so every thread locks the same instance.
            object coverLock = _coverLocks.GetOrAdd(album.ObjID, _ => new object());

            lock (coverLock)
            {
                if (!CalendarCoverIsToMake(album, out cover))
                {
                    return ThumbnailsEngine.GetThumbnail(album.objID);
                }

                // On success the square thumbnail is stored under the album id, its length is
                // recorded and the update flag is cleared, so later calls take the fast path; if
                // conversion fails, null is returned and the flag stays set.
                DBToBusinessLogic.SquareThumbSized(this, cover, BasicConstant.ThumbnailSize, true, out bool converted, out MemoryStream t);

                if (converted)
                {
                    ThumbnailsEngine.WriteThumbnail(t, album.objID);
                    album.ThumbnailLength = t.Length;
                    album.UpdateCoverBitmap = false;
                    t.Close();

                    return ThumbnailsEngine.GetThumbnail(album.objID);
                }

                return null;
            }
        }

        /// <summary>
        /// A thumbnail must be made when there is no resolvable cover, no stored thumbnail for the
        /// album, or the album is flagged for a cover update.
        /// </summary>
        private bool CalendarCoverIsToMake(QueryAlbum album, out PictureFile cover)
        {
            cover = album.thambPicturyFile > 0 ? ObjectNullable(album.thambPicturyFile) as PictureFile : null;
            return cover == null || !ThumbnailsEngine.ThumbnailExists(album.ObjID) || album.UpdateCoverBitmap;
        }

        #endregion

        /// <summary>
        /// Switch arms are tested from top to bottom, so LiveAlbum is matched before the Album arm.
        /// A non-clonable object throws ArgumentException, and any other clonable type throws
        /// NotImplementedException.
        /// </summary>
        public DbBase Clone(DbBase obj)
        {
            // Check if obj is clonable
            if (!(obj is IDBObjectClonable))
                throw new ArgumentException("Passed object is not of IDBObjectClonable");

            // Clone clonables
            return obj switch
            {
                LiveAlbum la => Clone_LiveAlbum(la),
                Album a => Clone_Album(a),
                SmartAlbum sa => Clone_SmartAlbum(sa),
                Folder f => Clone_Folder(f),
                _ => throw new NotImplementedException("Cloning method for " + obj.GetType().Name +
                                                       " is not implemented yet")
            };
        }
        /// <summary>
        /// The copy shares the source's pictures: each file is registered as a child of the new
        /// album as well, not duplicated. The source's thumbnail bytes are copied under the new
        /// album's id.
        /// </summary>
        public Album Clone_Album(Album source)
        {
            Album album = Fabric.ConstructAlbum().Init(source.Name);
            album.thambPicturyFile = source.thambPicturyFile;
            album.description = source.description;

            this.PictureFileParent_Files(source).ForEach(x => Logic.RegisterParent(x, album));

            using MemoryStream memStream = new MemoryStream(ThumbnailsEngine.GetThumbnailBytes(source.objID));
            ThumbnailsEngine.WriteThumbnail(memStream, album.objID);
            album.ThumbnailLength = memStream.Length;

            return album;
        }
        public LiveAlbum Clone_LiveAlbum(LiveAlbum source)
        {
            LiveAlbum album = (LiveAlbum)Fabric.ConstructLiveAlbum().Init(source.Name);
            album.thambPicturyFile = source.thambPicturyFile;
            album.description = source.description;

            this.PictureFileParent_Files(source).ForEach(x => Logic.RegisterParent(x, album));

            using MemoryStream memStream = new MemoryStream(ThumbnailsEngine.GetThumbnailBytes(source.objID));
            ThumbnailsEngine.WriteThumbnail(memStream, album.objID);
            album.ThumbnailLength = memStream.Length;

            return album;
        }
        /// <summary>
        /// Recurses depth first through child folders, skips protected folders and albums, and
        /// silently leaves out child albums that are not clonable instead of throwing.
        /// </summary>
        public Folder Clone_Folder(Folder source)
        {
            Folder folder = Fabric.ConstructFolder(source.name);

            foreach (var childFolder in this.Folder_FoldersWithOutProtected(source))
            {
                Folder newChildFolder = this.Clone_Folder(childFolder);
                Logic.Folders_AddFolderIntoFolder(newChildFolder, folder);
            }

            foreach (var childAlbum in this.Folder_AlbumsWithOutProtected(source))
            {
                if (childAlbum is IDBObjectClonable)
                {
                    AlbumBase newChildAlbum = (AlbumBase)Clone(childAlbum);
                    Logic.Folders_MoveAlbumToFolder(newChildAlbum, folder);
                }
            }

            return folder;
        }
        /// <summary>
        /// Each condition is cloned so that editing the copy does not alter the source's
        /// conditions; no thumbnail is copied.
        /// </summary>
        public SmartAlbum Clone_SmartAlbum(SmartAlbum source)
        {
            SmartAlbum album = Fabric.ConstructSmartAlbum().Init(source.name);
            album.description = source.description;
            album.matchAll = source.matchAll;
            album.conditions = new List<SmartAlbumCondition>();

            foreach (SmartAlbumCondition condition in source.Conditions)
            {
                album.conditions.Add(condition.Clone());
            }

            return album;
        }
        /// <summary>
        /// Drops deleted files and files with hash 0, then groups the rest by hash; each group with
        /// two or more files becomes one Duplicate. MediaTypesCache stores the number of groups;
        /// hashes A,A,A,B,B,C give 2.
        /// </summary>
        public List<Duplicate> GetDuplicate()
        {
            var deleted = this.GetDelObjects().ToList();

            var list = new List<Duplicate>(FilesWithOutProtected().Where(pi => pi.Hash != 0 && !deleted.Contains(pi))
                        .GroupBy(pi => pi.Hash, pi => pi)
                        .Where(a => a.Count() > 1)
                        .Select(a => new Duplicate(a.ToList())));

            this.MediaTypesCache[CollectionType.Duplicates] = list.Count;

            return list;
        }
        /// <summary>
        /// Counts the files whose hash was already seen, that is, the extra copies: A,A,A,B,B,C
        /// gives 3. TryAdd makes exactly one file per hash the first, and Interlocked keeps the
        /// count right across parallel iterations.
        /// </summary>
        public void CountDuplicates()
        {
            var files = FilesWithOutProtected().ToList();

            int cnt = 0;
            ConcurrentDictionary<ulong, string> hashes = new ConcurrentDictionary<ulong, string>();

            Parallel.For(0, files.Count, i =>
            {
                if (files[i].Hash != 0 && !hashes.TryAdd(files[i].Hash, string.Empty))
                    Interlocked.Increment(ref cnt);
            });

            this.MediaTypesCache[CollectionType.Duplicates] = cnt;
        }
        /// <summary>
        /// Without a file list it uses the event's non-protected files; dates, size and count are
        /// written straight into the event's fields through out parameters.
        /// </summary>
        public void Event_RecalcDates(Event obj, List<PictureFile> files = null)
        {
            if (files == null)
                files = this.PictureFileParent_FilesWithOutProtected(obj);

            PictureFile.Calculate_Dates(files, out obj.dtStart, out obj.dtEnd);
            this.PictureFileParent_Get_FilesSizeAndCount(obj, out obj.Cached_FilesSize, out obj.Cached_FilesCount, files);
        }

        /// <summary>
        /// Each file's first link to an Event parent is moved to the new event, and files with no
        /// event link are skipped. The dictionary indexer throws if the map has no entry for a
        /// file.
        /// </summary>
        internal Event SplitEvent(List<PictureFile> fileList, string eventName)
        {
            Event newEvent = this.Fabric.ConstructEvent();
            newEvent.Name = eventName;

            HashSet<Event> processedEvents = new();
            Dictionary<int, List<Link_PictureFile_To_Parent>> linksMap = this.Logic.GetParentsToFilesMap(fileList);

            for (int i = 0; i < fileList.Count; i++)
            {
                var link = linksMap[fileList[i].objID].Where(x => this.Obj(x.ParentId) is Event).FirstOrDefault();
                if (link != null)
                {
                    var oldEvent = (Event)this.Obj(link.ParentId);

                    if (!processedEvents.Contains(oldEvent))
                        processedEvents.Add(oldEvent);

                    // Links are replaced by a remove and an add; the new link keeps the picture
                    // end (A) and points to the new event.
                    _ = _library.PictureFiles.linksPictureFiles.TryRemove(link, out _);
                    _ = _library.PictureFiles.linksPictureFiles.TryAdd(new Link_PictureFile_To_Parent(link.A, newEvent.objID), 0);
                }
            }

            // The new event's dates and cached totals are computed from the moved links before it
            // is added to the set and its thumbnail is built; the events that lost files get their
            // covers and dates refreshed.
            this.Event_RecalcDates(newEvent);
            processedEvents.ForEach(x => this.Thumbnails_EventCoverAndDates(x));
            this.Logic.EventSet_AddEvent(newEvent, this.EventsSet);
            this.Thumbnails_EventUpdate(newEvent);

            return newEvent;
        }
        internal void MergeEvent(Event targetEvent, List<Event> sourceEvents)
        {
            var sources = sourceEvents.Select(x => x.objID).ToHashSet();

            // The links are copied to a list first, so the removals and additions below do not
            // change the sequence being walked.
            foreach (var link in _library.PictureFiles.linksPictureFiles.Where(x => sources.Contains(x.Key.B)).ToList())
            {
                _ = _library.PictureFiles.linksPictureFiles.TryRemove(link);
                _ = _library.PictureFiles.linksPictureFiles.TryAdd(new Link_PictureFile_To_Parent(link.Key.A, targetEvent.objID), 0);
            }

            // Sources are removed from the event set only after all their links have moved, so no
            // picture is left without a parent event; the target's dates are then recalculated.
            foreach (var sourceEvent in sourceEvents)
            {
                this.Logic.EventSet_RemoveEvent(sourceEvent);
            }

            this.Event_RecalcDates(targetEvent);
        }
        internal void ConvertEvent(Event sourceEvent, Album targetAlbum)
        {
            // Moves every picture link of the event to the album, then removes the event from the
            // event set.
            foreach (var link in _library.PictureFiles.linksPictureFiles.Where(x => sourceEvent.objID == x.Key.B).ToList())
            {
                _ = _library.PictureFiles.linksPictureFiles.TryRemove(link);
                _ = _library.PictureFiles.linksPictureFiles.TryAdd(new Link_PictureFile_To_Parent(link.Key.A, targetAlbum.objID), 0);
            }

            this.Logic.EventSet_RemoveEvent(sourceEvent);
        }

        /// <summary>
        /// Scans all links for Link_Event_To_EventSet entries whose B end is this set and resolves
        /// their A ends; ends that resolve to null are dropped.
        /// </summary>
        public IEnumerable<Event> EventSet_Events(EventSet obj) => this.Library.links.Where(x => x is Link_Event_To_EventSet && x.B == obj.ObjID).Select(x => x.GetA(this)).Where(x => x != null).Cast<Event>();

        public Dictionary<string, List<Event>> EventSet_EventTags()
        {
            // Events whose Tag is null are left out; each key maps to every event carrying that
            // tag.
            var mapTagToEvents = Library.elements.OfType<Event>().Where(x => x.Tag != null).GroupBy(e => e.Tag).ToDictionary(k => k.Key, k => k.ToList());
            return mapTagToEvents;
        }
    }
}
