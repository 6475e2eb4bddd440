/*
 * Holds a protobuf-serialized picture catalogue: picture files, their links, several search
 * indexes, faces, persons, locations and first paths, all in keyed collections. Keyword searches
 * scan the keys of the keyword index. Location searches go from IPTC text to location ids, then
 * through index_LocationsFiles to file ids, then to PictureFile objects. First paths live in two
 * maps that Ensure, Update and Delete keep in step: id to object, and lowercased path to id.
 * Several methods take the static _syncRoot lock, which every container instance shares.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using uCoreServices;
using System.Collections;
using System.Collections.Concurrent;
using uStorage.Data;

namespace uStorage
{
    /// <summary>
    /// container by dict
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class PictureFilesContainer
    {

        /// <summary>
        /// Copies the values into a new list while holding the lock, so the caller can enumerate
        /// the result even if firstPathSet changes afterwards.
        /// </summary>
        public List<FirstPath> FirstPaths()
        {
            lock(_syncRoot)
            {
                return firstPathSet.Values.ToList();   
            }
        }

        [ProtoBuf.ProtoMember(1)]
        internal Dictionary<int, PictureFile> files;
        [ProtoBuf.ProtoMember(2)]
        internal ConcurrentDictionary<Link_PictureFile_To_Parent, int> linksPictureFiles;
        /// <summary>
        /// Maps a keyword to an inner dictionary whose keys are file ids; the searches below read
        /// only those inner keys and ignore the uint values.
        /// </summary>
        [ProtoBuf.ProtoMember(3)]
        internal ConcurrentDictionary<string, ConcurrentDictionary<int, uint>> index_KeyWordsToPictureFile;
        [ProtoBuf.ProtoMember(4)]
        internal ConcurrentDictionary<DateTime, ConcurrentDictionary<int, uint>> index_CreateDateToPictureFile;
        [ProtoBuf.ProtoMember(5)]
        internal ConcurrentDictionary<string, ConcurrentDictionary<int, uint>> index_DiscriptionToPhysicalObject;
        [ProtoBuf.ProtoMember(6)]
        internal ConcurrentDictionary<string, ConcurrentDictionary<int, uint>> index_CameraModelToPictureFile;

        [ProtoBuf.ProtoMember(7)]
        internal HashSet<int> index_TagedPictureFiles;

        [ProtoBuf.ProtoMember(8)]
        internal HashSet<uStorage.Data.RemovableFile> photos_from_memorycards;

        [ProtoBuf.ProtoMember(9)]
        internal ConcurrentDictionary<string, int> constr_FilePath;

        [ProtoBuf.ProtoMember(10)]
        internal ConcurrentDictionary<int, Face> faces;

        [ProtoBuf.ProtoMember(11)]
        internal Dictionary<int, Person> persons;
    
        /// <summary>
        /// Paired with index_FirstPath: this map is keyed by objID, and the index maps the
        /// lowercased path to the same objID.
        /// </summary>
        [ProtoBuf.ProtoMember(12)]
        private Dictionary<int, uStorage.Data.FirstPath> firstPathSet;

        [ProtoBuf.ProtoMember(13)]
        internal Dictionary<string, int> index_FirstPath;

        [ProtoBuf.ProtoMember(14)]
        internal HashSet<int> index_FavouritedPictureFiles;


        [ProtoBuf.ProtoMember(15)]
        internal Dictionary<int, Location> locations;


        /// <summary>
        /// Maps a location objID to the set of file ids placed at that location; MatchingLocations
        /// uses it to go from a location to its files.
        /// </summary>
        [ProtoBuf.ProtoMember(16)]
        internal Dictionary<int, HashSet<int>> index_LocationsFiles;
    




        /// <summary>
        /// Creates every collection empty, so a new container has no null collections.
        /// </summary>
        internal PictureFilesContainer()
        {

            files = new Dictionary<int, PictureFile>();
            linksPictureFiles = new ConcurrentDictionary<Link_PictureFile_To_Parent, int>();
            index_CreateDateToPictureFile = new ConcurrentDictionary<DateTime, ConcurrentDictionary<int, uint>>();
            index_TagedPictureFiles = new HashSet<int>();
            index_FavouritedPictureFiles = new HashSet<int>();
            index_KeyWordsToPictureFile = new ConcurrentDictionary<string, ConcurrentDictionary<int, uint>>();
            index_DiscriptionToPhysicalObject = new ConcurrentDictionary<string, ConcurrentDictionary<int, uint>>();
            index_CameraModelToPictureFile = new ConcurrentDictionary<string, ConcurrentDictionary<int, uint>>();
            index_LocationsFiles = new Dictionary<int, HashSet<int>>();
            index_FirstPath = new Dictionary<string, int>();
            photos_from_memorycards = new HashSet<uStorage.Data.RemovableFile>();
            faces = new ConcurrentDictionary<int, Face>();
            persons = new Dictionary<int, Person>();
            firstPathSet = new Dictionary<int, uStorage.Data.FirstPath>();
            constr_FilePath = new ConcurrentDictionary<string, int>();
            locations = new Dictionary<int, Location>();
        }


        /// <summary>
        /// Fuzzy mode lowercases both sides and tests for a substring, so "sea" matches "Seaside".
        /// Exact mode uses OrdinalIgnoreCase equality, so "beach" returns both "Beach" and "beach"
        /// if both are stored as separate keys.
        /// </summary>
        internal List<string> MatchingKeywords(string str, bool fuzzySearch = false)
        {
            if(fuzzySearch)
            {
                var s = str.ToLower();
                return index_KeyWordsToPictureFile.Keys.Where(x => x.ToLower().Contains(s)).ToList();
            }
            else
            {
                return index_KeyWordsToPictureFile.Keys.Where(x => x.Equals(str, StringComparison.OrdinalIgnoreCase)).ToList();
            }
        }

        /// <summary>
        /// Flattens the file ids of every matching keyword without Distinct, so a file filed under
        /// two matching keywords appears twice in the result.
        /// </summary>
        internal List<int> MatchingKeywordsFiles(string str, bool fuzzySearch = false)
        {
            if (fuzzySearch)
            {
                var s = str.ToLower();
                return index_KeyWordsToPictureFile.Where(x => x.Key.ToLower().Contains(s)).Select(x=>x.Value).SelectMany(x => x.Keys).ToList();
            }
            else
            {
                return index_KeyWordsToPictureFile.Where(x => x.Key.Equals(str, StringComparison.OrdinalIgnoreCase)).Select(x => x.Value).SelectMany(x => x.Keys).ToList();
            }
        }

        /// <summary>
        /// Indexer lookup, so a missing id throws KeyNotFoundException; the overload below returns
        /// false instead.
        /// </summary>
        internal uStorage.Data.FirstPath FirstPath(int id)
        {
            return firstPathSet[id];
        }

        internal bool FirstPath(int id, out uStorage.Data.FirstPath path)
        {
            return firstPathSet.TryGetValue(id, out path);
        }


        /// <summary>
        /// Lookup is case-insensitive through the lowercased key, so "C:\Pics" and "c:\pics"
        /// resolve to the same FirstPath. A new object keeps both the lowercased and the original
        /// form. Its objID is read for both index entries only after fabric.InitNoAdd has run on
        /// it.
        /// </summary>
        internal uStorage.Data.FirstPath EnsureFirstPath(string path, Fabric fabric)
        {
            var p = path.ToLowerInvariant();

            if (index_FirstPath.ContainsKey(p))
            {
                return firstPathSet[index_FirstPath[p]];
            }
            
            var fp = new uStorage.Data.FirstPath(p, path);
            fabric.InitNoAdd(fp);

            index_FirstPath.Add(p, fp.objID);
            firstPathSet.Add(fp.objID, fp);

            return fp;
        }


        /// <summary>
        /// All three checks run before any change, so a throw leaves both maps as they were. A
        /// target that differs only in case from the current path, such as "C:\Pics" for "c:\pics",
        /// is already in the index and throws. The old key must be removed before Rewrite, because
        /// afterwards obj.Path yields the new key. firstPathSet needs no update because objID does
        /// not change.
        /// </summary>
        internal void UpdateFirstPath(uStorage.Data.FirstPath obj, string value)
        {
            lock (_syncRoot)
            {
                if (firstPathSet.ContainsKey(obj.objID) == false)
                {
                    throw new ArgumentException("UpdateFirstPath: First path does not exist by id");
                }

                if (index_FirstPath.ContainsKey(obj.Path) == false)
                {
                    throw new ArgumentException("UpdateFirstPath: First path does not exist in index");
                }

                if (index_FirstPath.TryGetValue(value.ToLowerInvariant(), out var _))
                {
                    throw new ArgumentException("UpdateFirstPath: target value exists already");
                }

                index_FirstPath.Remove(obj.Path);

                obj.Rewrite(value.ToLowerInvariant(), value);

                index_FirstPath.Add(obj.Path, obj.ObjID);
            }
        }

        /// <summary>
        /// Both checks come before either removal, so a failed check leaves both maps untouched.
        /// </summary>
        internal void DeleteFirstPath(uStorage.Data.FirstPath obj)
        {
            lock (_syncRoot)
            {
                if (firstPathSet.ContainsKey(obj.objID) == false)
                {
                    throw new ArgumentException("DeleteFirstPath: First path does not exist by id");
                }

                if (index_FirstPath.ContainsKey(obj.Path) == false)
                {
                    throw new ArgumentException("DeleteFirstPath: First path does not exist in index");
                }

                index_FirstPath.Remove(obj.Path);
                firstPathSet.Remove(obj.ObjID);
            }
        }


        /// <summary>
        /// The search text is trimmed and lowercased. A location matches if any of City, Country,
        /// ProvinceState or SubLocation contains it, so "par" matches City "Paris". Locations
        /// without IPTC data are skipped.
        /// </summary>
        internal List<PictureFile> MatchingLocations(string str)
        {
            var s = str.ToLower().Trim();
            List<int> fileids;

            lock (_syncRoot)
            {
                fileids = locations.Values.Where(x => x.IPTC != null).
                Where(x =>
                {
                    if (string.IsNullOrEmpty(x.IPTC.City) == false && x.IPTC.City.ToLower().Contains(s))
                    {
                        return true;
                    }
                    if (string.IsNullOrEmpty(x.IPTC.Country) == false && x.IPTC.Country.ToLower().Contains(s))
                    {
                        return true;
                    }
                    if (string.IsNullOrEmpty(x.IPTC.ProvinceState) == false && x.IPTC.ProvinceState.ToLower().Contains(s))
                    {
                        return true;
                    }
                    if (string.IsNullOrEmpty(x.IPTC.SubLocation) == false && x.IPTC.SubLocation.ToLower().Contains(s))
                    {
                        return true;
                    }

                    return false;
                }).ToList().Select(x =>
                {
                    // A matching location with no entry in index_LocationsFiles yields null, which
                    // the next Where drops. A file id found under two matching locations appears
                    // twice.
                    if(index_LocationsFiles.TryGetValue(x.objID, out var r) == false)
                    {
                        return null;
                    }

                    return r;

                }).Where(x => x != null).SelectMany(x => x).ToList();
            }
            // Runs after the lock is released; ids with no entry in files are dropped rather than
            // raising an error.
            var files_target = fileids.Select(x =>
            {
                if(files.TryGetValue(x, out var file) == false)
                {
                    return null;
                }

                return file;
            }).Where(x => x != null).ToList();


            return files_target;

        }

        /// <summary>
        /// Static, so every PictureFilesContainer instance locks the same object, and holding it
        /// for one container blocks the others.
        /// </summary>
        internal static object _syncRoot = new object();


    }

    /// <summary>
    /// Two links count as equal when their A values are equal. The hash comes from A alone, which
    /// keeps it consistent with Equals when used as a dictionary comparer.
    /// </summary>
    class Link_PictureFile_To_Parent_EqualityComparer : IEqualityComparer<Link_PictureFile_To_Parent>
    {
        public bool Equals(Link_PictureFile_To_Parent? x, Link_PictureFile_To_Parent? y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }
            // Reached only when the references differ, so if one side is null the other is not,
            // and the two are unequal.
            if (x is null || y is null)
            {
                return false;
            }

            return x.A == y.A;
        }

        public int GetHashCode(Link_PictureFile_To_Parent obj)
        {
            return obj.A.GetHashCode();
        }
    }
}
