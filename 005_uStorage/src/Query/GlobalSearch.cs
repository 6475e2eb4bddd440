/*
 * Provides free-text search across events, folders, picture files, keywords and descriptions, an
 * exact keyword AND-query, and duplicate detection by file hash. GetThumbByString collapses
 * repeated spaces and splits the query into words. For each word, GetThumbByWord gathers match
 * records from every source and caches them under the lower-cased word in a static dictionary. The
 * per-word lists are intersected, so an object survives only if every word matched it with the
 * same matched text, and objects in closed safes are dropped. GetThumbByString then scores matched
 * texts that start with the first word to choose a suggestion and candidate list, and returns the
 * distinct, filtered objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using uCoreServices.Interfaces;
using static uStorage.DB;
using uStorage.Data;

namespace uStorage.Query {
    internal class MidSearchResultComparer : IEqualityComparer<MidSearchResult> {
        public bool Equals(MidSearchResult x, MidSearchResult y) {
            if (Object.ReferenceEquals(x, y))
                return true;

            if (Object.ReferenceEquals(x, null) || Object.ReferenceEquals(y, null))
                return false;

            // Two records are equal when they point at the same object and carry the same matched
            // text; searchAtribute is ignored. For "sea trip", a folder named "Sea trip" found by
            // both words yields (folder, "Sea trip") twice and survives Intersect, while a folder
            // matched by name for one word and by keyword for the other does not.
            return x.searchResult == y.searchResult && x.founded == y.founded;
        }

        public int GetHashCode(MidSearchResult o) {
            if (Object.ReferenceEquals(o, null))
                return 0;

            int hashResult = o.searchResult == null ? 0 : o.searchResult.GetHashCode();
            int hashFounded = o.founded.GetHashCode();
            // XOR of the two hashes gives equal records (same object, same text) the same hash, as
            // Intersect requires.
            return hashResult ^ hashFounded;
        }
    }

    /// <summary>
    /// One hit from a single source: the matched object, the matched attribute when known, and the
    /// exact text that matched (a name, path, keyword, description or year).
    /// </summary>
    internal class MidSearchResult {
        public IThumbObject searchResult;
        public MatchedAtribure searchAtribute;
        public string founded;

        /// <summary>
        /// Used for keyword, description and date hits, which leave searchAtribute at its default.
        /// </summary>
        public MidSearchResult(IThumbObject _searchResult, string _searchedWord) {
            searchResult = _searchResult;
            founded = _searchedWord;
        }

        public MidSearchResult(IThumbObject _searchResult, MatchedAtribure _searchAtribute, string _searchedWord) {
            searchResult = _searchResult;
            searchAtribute = _searchAtribute;
            founded = _searchedWord;
        }
    }

    public class GlobalSearch {
        public List<IThumbObject> GetThumbByString(string str) {
            List<string> a = new List<string>();
            string b;
            // Only the returned list is kept; a and b just satisfy the out parameters.
            return this.GetThumbByString(str, out a, out b);
        }

        internal IEnumerable<MidSearchResult> GetMidSearchResultByString(string str) {
            // Collapsing runs of spaces stops Split from producing empty tokens between words, so
            // "sea   trip" becomes "sea trip" and splits into two words.
            while (str.IndexOf("  ") != -1)
                str = str.Replace("  ", " ");

            string[] strs = str.Split(' ');
            if (strs.Length == 0)
                return null;

            // Each GetThumbByWord call runs at once and fills the cache, but Intersect is deferred
            // until the caller enumerates the result.
            IEnumerable<MidSearchResult> result = GetThumbByWord(strs[0]);
            for (int i = 1; i < strs.Length; ++i) {
                result = result.Intersect(GetThumbByWord(strs[i]), new MidSearchResultComparer());
            }
            // Objects closed in a safe are excluded by ObjID; this Select is deferred, so the
            // closed list is read when the result is enumerated.
            IEnumerable<int> safedObjects = DB.DBInstance.Executor.Safe_GetAllAllClosed().Select(x => x.ObjID);
            result = result.Where(r => !safedObjects.Contains(r.searchResult.ObjID));
            return result;
        }
 
        /// <summary>
        /// Static, so it is shared by every GlobalSearch instance; keys are lower-cased words, and
        /// a cached word returns the list stored at its first search.
        /// </summary>
        internal static Dictionary<string, List<MidSearchResult>> searchedResultChash = new Dictionary<string, List<MidSearchResult>>();

        public class IThumbComparer : IComparer<IThumbObject> {
            public int Compare(IThumbObject x, IThumbObject y) {
                // A null left operand sorts first and a null right operand sorts last.
                if (x == null)
                    return int.MinValue;

                if (y == null)
                    return int.MaxValue;

                int idX = GetOrderID(x);
                int idY = GetOrderID(y);
                // Ranks lie in 0..4, so the difference cannot overflow; an Event (1) against a
                // PictureFile (4) gives -3, which puts events before albums, folders and files.
                if (idX != idY)
                    return idX - idY;
                return String.Compare(x.GetName(), y.GetName(), StringComparison.OrdinalIgnoreCase);
            }

            /// <summary>
            /// The checks run in this order, so an object is ranked by the first type it matches.
            /// </summary>
            int GetOrderID(IThumbObject i) {
                if (i is PictureFile)
                    return 4;
                else if (i is Folder)
                    return 3;
                else if (i is Album)
                    return 2;
                else if (i is Event)
                    return 1;
                else
                    return 0;
            }
        }

        public List<IThumbObject> GetThumbByString(string str, out List<string> stingCandidate, out string goldString) {
            while (str.IndexOf("  ") != -1)
                str = str.Replace("  ", " ");

            string[] strs = str.Split(' ');
            stingCandidate = new List<string>();
            goldString = String.Empty;

            IEnumerable<MidSearchResult> queryResult = GetMidSearchResultByString(str);

            // Count() enumerates the deferred query, and the steps below enumerate it again.
            if (queryResult == null || queryResult.Count() == 0) {
                return new List<IThumbObject>();
            }

            // Counts how many surviving hits share each matched text, e.g. three photos matched by
            // the keyword "seaside" give seaside → 3.
            Dictionary<string, int> duplicateWordCount = (
                from r in queryResult.Select(r => r.founded)
                group r by r into g
                select new { Key = g.Key, Count = g.Count() }).ToDictionary(g => g.Key, g => g.Count);

            Dictionary<int, List<string>> wordScore = new Dictionary<int, List<string>>();
            // Only texts that start with the first query word are scored (case-sensitive, on the
            // text as stored), at ten points per hit, and grouped by score.
            foreach (string s in duplicateWordCount.Keys.Where(a => a.StartsWith(strs[0]))) {
                int score = duplicateWordCount[s] * 10;

                if (wordScore.ContainsKey(score))
                    wordScore[score].Add(s);
                else
                    wordScore.Add(duplicateWordCount[s] * 10, new List<string>() { s });
            }

            if (wordScore.Count != 0) {
                // The suggestion is the first text in the highest-scoring group: with seaside at
                // 30 and season at 10, goldString is "seaside".
                goldString = wordScore[wordScore.Keys.Max()].FirstOrDefault();

                // compare first world of searching string with goldString
                if (!goldString.StartsWith(strs[0]))
                    goldString = String.Empty;
            }

            // Candidates are every scored text, group by group.
            foreach (List<string> ss in wordScore.Values) {
                stingCandidate.AddRange(ss);
            }

            // An object matched through several texts appears once, then the set passes through
            // InstanceExecutor.Filter.
            return new List<IThumbObject>(InstanceExecutor.Filter(queryResult.Select(a => a.searchResult).Distinct()));
        }

        private IEnumerable<MidSearchResult> GetThumbByWord(string str) {
            // Lower-casing here makes the cache key and every Contains test case-insensitive,
            // since each source value is lowered too.
            str = str.ToLower();
            Instance dbI = DB.DBInstance.uInstance;
            List<MidSearchResult> result = new List<MidSearchResult>();
            if (!searchedResultChash.ContainsKey(str)) {
                #region Searching
                // Events, folders and files match by substring on their lowered name, and the hit
                // keeps the original name as its matched text.
                result.AddRange(DB.DBInstance.Executor.EventSet_Events(DB.DBInstance.Executor.EventsSet).Where(e => e.Name.ToLower().Contains(str)).Select(e => new MidSearchResult(e, MatchedAtribure.Album, e.Name)));
                // Starts at the root's non-protected subfolders and descends recursively.
                result.AddRange(ChildrenOfFolder(DB.DBInstance.Executor.Folder_FoldersWithOutProtected(DB.DBInstance.Executor.RootFolder).ToArray(), str));
                // Checks the root folder's own name, then descends through ChildrenOfFolder.
                result.AddRange(ChildrenOfAlbum(new Folder[] { DB.DBInstance.Executor.RootFolder }, str));
                // Files match on FileSecondPath and on Name separately, so one file can yield two
                // hits with different texts.
                result.AddRange(dbI.Files.Where(f => f.FileSecondPath.ToLower().Contains(str)).Select(f => new MidSearchResult(f, MatchedAtribure.PuctureFile, f.FileSecondPath)));
                result.AddRange(dbI.Files.Where(f => f.Name.ToLower().Contains(str)).Select(f => new MidSearchResult(f, MatchedAtribure.PuctureFile, f.Name)));
                // Index keys are keywords, and each value's keys are object IDs resolved through
                // Obj; the hit records the keyword as written in the index.
                result.AddRange(from e in dbI.PictureFiles.index_KeyWordsToPictureFile
                                     where e.Key.ToLower().Contains(str)
                                     from file in e.Value
                                     select new MidSearchResult((IThumbObject)DB.DBInstance.Executor.Obj(file.Key), e.Key));
                result.AddRange(from e in dbI.PictureFiles.index_DiscriptionToPhysicalObject
                                     where e.Key.ToLower().Contains(str)
                                     from file in e.Value
                                     select new MidSearchResult((IThumbObject)DB.DBInstance.Executor.Obj(file.Key), e.Key));
                #endregion


                #region Date Search
                int year;
                // A word that parses as a year from 1901 to 2099 also pulls in pictures and events
                // dated in that year.
                if (int.TryParse(str, out year)) {
                    if (year > 1900 && year < 2100) {
                        DateTime dtBegin = new DateTime(year, 1, 1);
                        // For a year Y, the range runs from 00:00 on 1 January of Y to 23:59 on 31
                        // December of Y, one minute before the next year begins.
                        DateTime dtEnd = new DateTime(year + 1, 1, 1).AddMinutes(-1);
                        // These hits record the year text as their matched text.
                        result.AddRange(new DateSearch().GetPicturesByDateInterval(dtBegin, dtEnd).Select(pi => new MidSearchResult(pi, year.ToString())));
                        result.AddRange(DB.DBInstance.Executor.EventSet_GetEventsByDates(DB.DBInstance.Executor.EventsSet, dtBegin, dtEnd).Select(e => new MidSearchResult(e, year.ToString())));
                    }
                }
                #endregion
                // The whole list, date hits included, is cached under the lowered word.
                searchedResultChash.Add(str, result);
            } else
                result = searchedResultChash[str];
            return result;
        }

        /// <summary>
        /// Recursive: matches the given folders' names, then repeats for each folder's
        /// non-protected subfolders, ending at folders that have none.
        /// </summary>
        private List<MidSearchResult> ChildrenOfFolder(IEnumerable<Folder> folders, string str) {
            List<MidSearchResult> r = new List<MidSearchResult>();
            r.AddRange(folders.Where(f => f.Name.ToLower().Contains(str)).
                Select(f => new MidSearchResult(f, MatchedAtribure.Album, f.Name)));
            r.AddRange(folders.SelectMany(f => this.ChildrenOfFolder(DB.DBInstance.Executor.Folder_FoldersWithOutProtected(f), str)));
            return r;
        }
        /// <summary>
        /// Applies the same name test to the given folders and hands the descent to
        /// ChildrenOfFolder.
        /// </summary>
        private List<MidSearchResult> ChildrenOfAlbum(IEnumerable<Folder> folders, string str) {
            List<MidSearchResult> r = new List<MidSearchResult>();
            r.AddRange(folders.Where(f => f.Name.ToLower().Contains(str)).
                Select(f => new MidSearchResult(f, MatchedAtribure.Album, f.Name)));
            r.AddRange(folders.SelectMany(f => this.ChildrenOfFolder(DB.DBInstance.Executor.Folder_FoldersWithOutProtected(f), str)));
            return r;
        }
    }

    [Serializable]
    [ProtoBuf.ProtoContract(SkipConstructor = true)]
    public static class KeyWordsQuery {
        /// <summary>
        /// Exact-key AND query over the keyword index. Words missing from the index are skipped
        /// rather than emptying the result. The first present word seeds the set, each later one
        /// intersects it, and the loop stops early once nothing remains. E.g. [beach, sunset, xyz]
        /// with xyz unindexed returns files tagged both beach and sunset; if no word is present,
        /// the result is empty.
        /// </summary>
        public static List<PictureFile> getPictureFileByWords_And(List<string> strs) {
            IEnumerable<int> fileInside = new List<int>();
            bool first = false;
            foreach (string s in strs) {
                if (DB.DBInstance.uInstance.PictureFiles.index_KeyWordsToPictureFile.ContainsKey(s)) {
                    if (!first) {
                        fileInside = DB.DBInstance.uInstance.PictureFiles.index_KeyWordsToPictureFile[s].Keys;
                        first = true;
                    }
                    else {
                        fileInside = fileInside.Intersect(DB.DBInstance.uInstance.PictureFiles.index_KeyWordsToPictureFile[s].Keys);
                        if (fileInside.Count() == 0)
                            break;
                    }
                }
            }
            IEnumerable<PictureFile> result = (from x in fileInside
                                               select (PictureFile)DB.DBInstance.Executor.Obj(x));
            // Protected files are removed first, then files that no longer exist.
            return InstanceExecutor.Filter_PictureFile_RemoveNonExisted(DB.DBInstance.Executor.Filter_PictureFile_RemoveProtected(result)).ToList();
        }
    }


    [Serializable]
    [ProtoBuf.ProtoContract(SkipConstructor = true)]
    public static class SimpleQuery {
        /// <summary>
        ///  Exclusive with delete objects
        /// </summary>
        public static List<Duplicate> GetDuplicate() {
            InstanceExecutor dbI = DB.DBInstance.Executor;
            // Groups non-protected, non-deleted files by content hash, skipping hash 0; each hash
            // shared by two or more files becomes one Duplicate. E.g. three files with hash H and
            // one with hash K give one Duplicate of three files.
            var g = from file in dbI.FilesWithOutProtected()
                    where file.Hash != 0 && !(dbI.GetDelObjects().Contains(file))
                    group file by file.Hash into a
                    select a;
            var s = from gg in g
                    where gg.Count() > 1
                    select new Duplicate(gg.ToList());
            var result = new List<Duplicate>(s);
            // The number of duplicate groups, not files, is stored in MediaTypesCache under
            // Duplicates, so the example above stores 1.
            dbI.MediaTypesCache[uCoreServices.TreeView.CollectionType.Duplicates] = result.Count;
            return result;
        }
    }
}
