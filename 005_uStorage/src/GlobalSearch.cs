/*
 * Searches the photo library with a free-text query and returns the matching thumbnail objects.
 * The query is split on commas into terms. GetThumbByWord matches each term against many sources
 * and yields MidSearchResult entries. The sources are ratings, event and holiday names, folder and
 * album names, file paths and names, keywords, descriptions, captions, camera models, locations,
 * years, weekdays and people. GetMidSearchResultByString combines the per-term lists, subtracts
 * "!" terms, drops objects held in closed safes and sorts by type. GetThumbByString then removes
 * duplicates and filters the result.
 */
using uStorage.Query;
using System.Linq;
using System;
using System.Collections.Generic;
using uCoreServices.Interfaces;
using uCoreServices.Logger;
using uStorage.Data;
using uStorage.Data.Albums;
using uStorage.ViewModel;

namespace uStorage
{
    public class GlobalSearch
    {
        private static List<DayOfWeek> days = [DayOfWeek.Sunday, DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday,
            DayOfWeek.Thursday, DayOfWeek.Friday, DayOfWeek.Saturday];
        /// <summary>
        /// Lower-case weekday names in the current culture, computed once when the class is first
        /// used. Their order follows days, so an index in this list equals the DayOfWeek value
        /// (Sunday is 0).
        /// </summary>
        private static List<string> day_names = days.Select(x => System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(x).ToLower()).ToList();

        private readonly InstanceExecutor _executor;

        public GlobalSearch(InstanceExecutor executor)
        {
            _executor = executor;
        }

        /// <summary>
        /// Collapses runs of spaces to single spaces, then returns the distinct matched objects
        /// passed through InstanceExecutor.Filter, or an empty list when nothing matches.
        /// </summary>
        public List<IThumbObject> GetThumbByString(string str)
        {
            while (str.IndexOf("  ") != -1) str = str.Replace("  ", " ");

            IEnumerable<MidSearchResult> result = GetMidSearchResultByString(str);

            if (!result.Any()) return [];

            return [.. InstanceExecutor.Filter(result.Select(a => a.searchResult).Distinct())];
        }

        /// <summary>
        /// A query such as "[a,b]" (brackets with at least one character inside) is an aggregate:
        /// its terms are OR-ed and an object gains rank for each further term it matches. "[]"
        /// alone stays a plain term. Without brackets the terms are AND-ed, so "beach,2015" keeps
        /// only objects found by both terms.
        /// </summary>
        private IEnumerable<MidSearchResult> GetMidSearchResultByString(string str)
        {
            IEnumerable<MidSearchResult> result = new List<MidSearchResult>();
            bool aggregate = str.StartsWith("[") && str.EndsWith("]") && str.Length > 2;
            if (aggregate) str = str[1..^1];

            string[] words = str.Split(',');

            if (words.Length == 0) return result;

            string operand = words[0];

            // A leading negated term has nothing to subtract from, so the set starts from every
            // file, event, unprotected folder and album and then removes the term's matches. For
            // example, "!cat,2015" yields 2015 items that do not match cat.
            if (operand.StartsWith("!"))
            {
                operand = operand[1..];
                var exeptedResult = GetThumbByWord(operand);
                // An empty name filter keeps all unprotected folders and albums in the
                // universe.
                result = _executor.Library.Files.Select(f => new MidSearchResult(f, operand))
                    .Concat(_executor.EventSet_Events(_executor.EventsSet).Select(e => new MidSearchResult(e, operand)))
                    .Concat(ChildrenOfFolder([.. _executor.Folder_FoldersWithOutProtected(_executor.RootFolder)], ""))
                    .Concat(ChildrenOfAlbum([_executor.RootFolder], ""));
                result = result.Except(exeptedResult, new MidSearchResultComparer());
            }
            else result = GetThumbByWord(operand);

            for (int i = 1; i < words.Length; i++)
            {
                // Later negated terms subtract from what the earlier terms built. In aggregate
                // mode a positive term that follows can bring an excluded object back, because its
                // Union comes after the Except.
                if (words[i].StartsWith("!")) result = result.Except(GetThumbByWord(words[i][1..]), new MidSearchResultComparer());
                else
                {
                    IEnumerable<MidSearchResult> elements = GetThumbByWord(words[i]);

                    if (aggregate)
                    {
                        // Objects already in the result that this term matches again gain one rank
                        // point. The new matches are then merged in, with duplicates decided by
                        // MidSearchResultComparer.
                        foreach (var elem in elements)
                        {
                            MidSearchResult? modify_elemenr = result.FirstOrDefault(x => x.searchResult == elem.searchResult);

                            if (modify_elemenr != null) modify_elemenr.rank++;
                        }
                        result = result.Union(elements, new MidSearchResultComparer());
                    }
                    else result = result.Intersect(elements, new MidSearchResultComparer());
                }
            }

            // Objects whose ObjID belongs to a closed safe are removed from every result,
            // whichever term matched them.
            var safedObjects = _executor.Safe_GetAllAllClosed().Select(x => x.ObjID);

            result = result.Where(r => !safedObjects.Contains(r.searchResult.ObjID));

            // OrderBy is a stable sort, so in aggregate mode the type order becomes the primary
            // key and the rank order survives only among results that MidSearchResultTypeComparer
            // treats as equal.
            if (aggregate) result = result.OrderByDescending(x => x.rank).OrderBy(x => x, new MidSearchResultTypeComparer());
            else result = result.OrderBy(x => x, new MidSearchResultTypeComparer());

            return result;
        }

        /// <summary>
        /// Collects every match of one term across all sources into one list, so an object can
        /// appear once for each source that matched it. The term is lower-cased and trimmed, and
        /// most sources test it with Contains against lower-cased text.
        /// </summary>
        private IEnumerable<MidSearchResult> GetThumbByWord(string str)
        {
            List<MidSearchResult> result = [];

            str = str.ToLower().Trim();

            // The number of '*' is the rating, and a leading '>' or '<' picks the comparison:
            // ">**" finds files rated above 2 and "***" finds files rated exactly 3. The same term
            // still goes through every source below.
            if (str.Contains('*'))
            {
                int rating = str.Count(x => x == '*');

                if (str[0] == '>')
                {
                    result.AddRange(
                        _executor.Library.Files.Where(f => f.MetaDataArray.Rating > rating)
                            .Select(f => new MidSearchResult(f, MatchedAtribure.PuctureFile, f.Name)));
                }
                else if (str[0] == '<')
                {
                    result.AddRange(
                        _executor.Library.Files.Where(f => f.MetaDataArray.Rating < rating)
                            .Select(f => new MidSearchResult(f, MatchedAtribure.PuctureFile, f.Name)));
                }
                else
                {
                    result.AddRange(
                        _executor.Library.Files.Where(f => f.MetaDataArray.Rating == rating)
                            .Select(f => new MidSearchResult(f, MatchedAtribure.PuctureFile, f.Name)));
                }
            }

            result.AddRange(
                _executor.EventSet_Events(_executor.EventsSet).Where(e => e.Name.ToLower().Contains(str))
                    .Select(e => new MidSearchResult(e, MatchedAtribure.Album, e.Name)));

            result.AddRange(
                ChildrenOfFolder([.. _executor.Folder_FoldersWithOutProtected(_executor.RootFolder)], str));

            result.AddRange(
                ChildrenOfAlbum([_executor.RootFolder], str));

            result.AddRange(
                _executor.Library.Files.Where(f => f.FileSecondPath.ToLower().Contains(str))
                    .Select(f => new MidSearchResult(f, MatchedAtribure.PuctureFile, f.FileSecondPath)));

            result.AddRange(
                _executor.Library.Files.Where(f => f.Name.ToLower().Contains(str))
                    .Select(f => new MidSearchResult(f, MatchedAtribure.PuctureFile, f.Name)));

            // The keyword and description indexes yield object ids, and ids with no live object
            // are skipped before Obj is cast to IThumbObject.
            result.AddRange(
                _executor.Library.PictureFiles.MatchingKeywordsFiles(str, true).Where(x => _executor.ObjectNullable(x) != null)
                    .Select(f => new MidSearchResult((IThumbObject)_executor.Obj(f), str)));

            List<KeyValuePair<int, uint>> objectsByDescription = _executor.Library.PictureFiles.index_DiscriptionToPhysicalObject
                .Where(e => e.Key.ToLower().Contains(str)).SelectMany(x => x.Value).Where(x => _executor.ObjectNullable(x.Key) != null).ToList();

            result.AddRange(
                objectsByDescription.Select(file => new MidSearchResult((IThumbObject)_executor.Obj(file.Key), str)));

            // The caption, camera model and person lookups each sit in their own try block, so a
            // failure is logged and the search goes on with the remaining sources.
            try
            {
                result.AddRange(
                _executor.Library.Files.Where(f => !string.IsNullOrEmpty(f.MetaDataArray.Caption) && (f.MetaDataArray.Caption.ToLower().Contains(str)))
                    .Select(f => new MidSearchResult(f, MatchedAtribure.PuctureFile, str)));
            }
            catch (Exception ex)
            {
                Logger.Append("======== Search caption exception");
                Logger.Append(ex.ToString());
            }

            try
            {
                result.AddRange(
                _executor.Library.Files.Where(f => !string.IsNullOrEmpty(f.MetaDataArray.EXIF_CameraModel) && f.MetaDataArray.EXIF_CameraModel.ToLower().Contains(str))
                    .Select(f => new MidSearchResult(f, MatchedAtribure.PuctureFile, str)));
            }
            catch (Exception ex)
            {
                Logger.Append("========= Search EXIF_CameraModel exception");
                Logger.Append(ex.ToString());
            }
            result.AddRange(_executor.Library.PictureFiles.MatchingLocations(str).Select(f => new MidSearchResult(f, str)));

            // A term from 1901 to 2099 is also read as a year, covering January 1 of that year up
            // to one minute before January 1 of the next, for both pictures and events.
            if (int.TryParse(str, out int year) && year > 1900 && year < 2100)
            {
                DateTime time1 = new DateTime(year, 1, 1);
                DateTime time2 = new DateTime(year + 1, 1, 1).AddMinutes(-1);
                result.AddRange(_executor.SearchDate_ByDateInterval(time1, time2)
                    .Select(pi => new MidSearchResult(pi, year.ToString())));
                result.AddRange(_executor.EventSet_GetEventsByDates(_executor.EventsSet, time1, time2)
                    .Select(e => new MidSearchResult(e, year.ToString())));
            }

            // A full weekday name in the current culture, such as "monday" under English, finds
            // pictures whose creation date falls on that day through the create-date index.
            if (day_names.IndexOf(str) >= 0)
            {
                DayOfWeek day = (DayOfWeek)day_names.IndexOf(str);

                List<int> objs = [
                    .. _executor.Library.PictureFiles.index_CreateDateToPictureFile.Keys
                            .Where(x => x.DayOfWeek == day)
                            .SelectMany(x => _executor.Library.PictureFiles.index_CreateDateToPictureFile[x].Keys)
                            .Where(x => _executor.ObjectNullable(x) != null)
                ];

                result.AddRange(objs.Select(x => new MidSearchResult((IThumbObject)_executor.Obj(x), str)));
            }

            try
            {
                // Each person whose name contains the term adds the files of all of that person's
                // faces.
                _executor.Faces_GetPersons().Where(x => x.Name.ToLower().Contains(str)).ToList().ForEach(x =>
                {
                    result.AddRange(_executor.Faces_PersonGetAllFaces(x, false)
                        .Select(y => new MidSearchResult(y.File, str)));
                });
            }
            catch (Exception ex)
            {
                Logger.Append("Search persons exception");
                Logger.Append(ex.ToString());
            }

            result.AddRange(Search_Holidays(str));

            return result;
        }

        /// <summary>
        /// Terms shorter than three characters find no holidays.
        /// </summary>
        private List<MidSearchResult> Search_Holidays(string keyword)
        {
            if (keyword.Length < 3) return [];

            return [.. _executor.Get_Holidays().Where(x => x.Name.ToLower().Contains(keyword))
                .Select(x => new MidSearchResult(x, MatchedAtribure.Album, x.Name))];
        }

        /// <summary>
        /// Matches the given folders by name, then recurses into each folder's unprotected
        /// subfolders, so the whole tree below is searched depth first and the matches come back as
        /// one flat list.
        /// </summary>
        private List<MidSearchResult> ChildrenOfFolder(IEnumerable<Folder> folders, string str)
        {
            List<MidSearchResult> result = [];

            result.AddRange(folders.Where(f => f.Name.ToLower().Contains(str))
                .Select(f => new MidSearchResult(f, MatchedAtribure.Album, f.Name)));
            result.AddRange(folders.SelectMany(f => ChildrenOfFolder(_executor.Folder_FoldersWithOutProtected(f), str)));

            return result;
        }

        /// <summary>
        /// Matches unprotected albums directly inside each given folder, then recurses through
        /// unprotected subfolders, so albums at any depth below the starting folders are found.
        /// </summary>
        private List<MidSearchResult> ChildrenOfAlbum(IEnumerable<Folder> folders, string str)
        {
            List<MidSearchResult> result = [];

            folders.ForEach(x =>
                result.AddRange(
                _executor.Folder_AlbumsWithOutProtected(x).Where(y => y.Name.ToLower().Contains(str)).Select(a =>
                new MidSearchResult(a, MatchedAtribure.Album, a.Name))));
            result.AddRange(folders.SelectMany(f => ChildrenOfAlbum(_executor.Folder_FoldersWithOutProtected(f), str)));

            return result;
        }
    }
}
