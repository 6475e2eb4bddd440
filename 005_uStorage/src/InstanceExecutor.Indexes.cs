using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using GraphicProcessor;
using uCoreServices;
using uCoreServices.Enumerations;
using uCoreServices.Text;
using uPhoto;
using uStorage.Data;
using uStorage.Data.Albums;
using uStorage.ViewModel;

namespace uStorage;

/// <summary>
/// The backbone of the storage. It essentially operates on
/// the hierarchy of the data-objects, as described by the data-model
/// 
/// This primarily means composing and executing controlled changes in the data-model and its representation in the
/// Instance object.
/// 
/// <seealso cref="Upd_Ndx_Locations"/>
/// <seealso cref="Upd_Ndx_Faces"/>
/// <seealso cref="Add_Ndx_DiscriptionToPhysicalObject"/>
/// <seealso cref="Add_Ndx_KeyWordsToPictureFile(PictureFile)"/>
/// <seealso cref="Add_Ndx_KeyWordsToPictureFile(PictureFile,string)"/>
/// <seealso cref="Del_Ndx_KeyWordsToPictureFile(PictureFile)"/>
/// <seealso cref="Del_Ndx_KeyWordsToPictureFile(PictureFile,string)"/>
/// <seealso cref="Add_Ndx_CameraModelToPictureFile"/>
/// <seealso cref="Del_Ndx_CameraModelToPictureFile"/>
/// <seealso cref="Add_Ndx_CreateDateToPictureFile"/>
/// <seealso cref="Del_Ndx_CreateDateToPictureFile"/>
/// <seealso cref="Upd_Ndx_indexFavoritedPictureFiles"/>
/// <seealso cref="Upd_Ndx_indexTagedPictureFiles"/>
/// <seealso cref="Upd_Ndx_indexFavouritedObject"/>
/// </summary>
/// <remarks>
/// This file defines the methods of the InstanceExecutor class primarily related to maintaining the integrity of the index-collections
/// 
/// These functions here, are used by the library to update various indices when photo-objects are modified.
/// Example: these object are called when a file is asserted to the libary, to recreate date,camera,location,
/// face, keyword and other indexes, that relate to the facet.
/// 
/// And more importantly: there are also functions here, that are used in various places,
/// to satisfy requests from the client-side, in terms of locating objects based on queries for dates and
/// other properties.
/// </remarks>
public partial class InstanceExecutor
{
    /// <summary>
    /// It is actually an updater/controller
    /// Is used to index the objects by keywords found in there.
    /// It analyze the description, split the strings, and compute keywords for the object
    /// Then it adds/appends the entry in library.PictureFiles.index_DiscriptionToPhysicalObject collection
    /// which maps file keywords to physical object Ids.
    /// </summary>
    internal void Add_Ndx_DiscriptionToPhysicalObject(DbPhysical obj, string newStr)
    {
        // Null or empty text adds nothing, so the object keeps only the description entries it
        // already had.
        if (string.IsNullOrEmpty(newStr))
            return;

        // Lowercasing makes description search case-insensitive. Trimming only removes outer
        // spaces, because the split below already drops empty tokens.
        newStr = newStr.ToLower().Trim();

        var sb = new StringBuilder("");

        // Keep only letters, digits and spaces, so punctuation never becomes part of a word. For
        // example, "Sunset, Beach!" becomes "sunset beach", which gives the keys "sunset" and
        // "beach".
        for (var c = 0; c < newStr.Length; c++)
        {
            if (char.IsLetterOrDigit(newStr[c]) || newStr[c] == ' ')
                sb.Append(newStr[c]);
        }

        var str = sb.ToString();

        // Several spaces in a row give empty pieces, and those are dropped here so that "" never
        // becomes a key.
        var strings = str.Split(' ').Where(x => !string.IsNullOrEmpty(x)).ToList();
        foreach (string str2 in strings)
        {
            // The lock only guards creating a bucket. TryAdd inside it leaves an existing bucket
            // untouched, so a racing caller cannot replace a bucket that already holds ids.
            if (!_library.PictureFiles.index_DiscriptionToPhysicalObject.ContainsKey(str2))
            {
                lock (_library.PictureFiles.index_DiscriptionToPhysicalObject)
                {
                    _library.PictureFiles.index_DiscriptionToPhysicalObject.TryAdd(
                        str2, new ConcurrentDictionary<int, uint>());
                }
            }

            // The inner dictionary is used as a set of object ids. The value 0 carries no meaning,
            // and adding the same id again does nothing.
            _library.PictureFiles.index_DiscriptionToPhysicalObject[str2].TryAdd(obj.ObjID, 0);
        }
    }


    #region Integrity (Ndx_)

    internal void Del_Ndx_CameraModelToPictureFile(PictureFile file)
    {
        var str = file.MetaDataArray.EXIF_CameraModel;
        if (string.IsNullOrEmpty(str))
            return;

        // Remove the id first, then drop the camera bucket under the lock once it is empty, so the
        // index never keeps a camera with no files.
        if (_library.PictureFiles.index_CameraModelToPictureFile.ContainsKey(str))
        {
            _library.PictureFiles.index_CameraModelToPictureFile[str].TryRemove(file.ObjID, out uint _);
            lock (_library.PictureFiles.index_CameraModelToPictureFile)
            {
                if (_library.PictureFiles.index_CameraModelToPictureFile[str].Count == 0)
                    _library.PictureFiles.index_CameraModelToPictureFile.TryRemove(str,
                        out ConcurrentDictionary<int, uint> _);
            }
        }
    }


    public void Add_Ndx_CameraModelToPictureFile(PictureFile file)
    {
        var str = file.MetaDataArray.EXIF_CameraModel;
        if (string.IsNullOrEmpty(str))
            return;

        // Same create-under-lock pattern as the description index. The camera model string is used
        // as it stands, with no case folding or trimming.
        if (!_library.PictureFiles.index_CameraModelToPictureFile.ContainsKey(str))
        {
            lock (_library.PictureFiles.index_CameraModelToPictureFile)
            {
                _library.PictureFiles.index_CameraModelToPictureFile.TryAdd(str,
                    new ConcurrentDictionary<int, uint>());
            }
        }

        _library.PictureFiles.index_CameraModelToPictureFile[str].TryAdd(file.ObjID, 0);
    }

    public void Del_Ndx_KeyWordsToPictureFile(PictureFile file, string oldStr)
    {
        if (string.IsNullOrEmpty(oldStr))
            return;
        // Keywords are trimmed but keep their case, matching Add_Ndx_KeyWordsToPictureFile, so the
        // delete finds the same key the add created.
        oldStr = oldStr.Trim();

        if (_library.PictureFiles.index_KeyWordsToPictureFile.ContainsKey(oldStr))
        {
            _library.PictureFiles.index_KeyWordsToPictureFile[oldStr].TryRemove(file.ObjID, out uint _);
            // An emptied keyword bucket is removed, so keyword listings show only keywords that
            // still have files.
            lock (_library.PictureFiles.index_KeyWordsToPictureFile)
            {
                if (_library.PictureFiles.index_KeyWordsToPictureFile[oldStr].Count == 0)
                    _library.PictureFiles.index_KeyWordsToPictureFile.Remove(oldStr,
                        out ConcurrentDictionary<int, uint> _);
            }
        }
    }

    internal void Del_Ndx_KeyWordsToPictureFile(PictureFile file)
    {
        // Distinct avoids handling the same keyword twice when a file repeats it.
        foreach (var s in file.MetaDataArray.IPTC_Keywords.Distinct())
            Del_Ndx_KeyWordsToPictureFile(file, s);
    }

    public void Add_Ndx_KeyWordsToPictureFile(PictureFile file, string newStr)
    {
        if (string.IsNullOrEmpty(newStr))
            return;

        // Trim, but keep case. "Beach " and "beach" become different keys.
        newStr = newStr.Trim();

        if (!_library.PictureFiles.index_KeyWordsToPictureFile.ContainsKey(newStr))
        {
            lock (_library.PictureFiles.index_KeyWordsToPictureFile)
            {
                _library.PictureFiles.index_KeyWordsToPictureFile.TryAdd(
                    newStr, new ConcurrentDictionary<int, uint>());
            }
        }

        _library.PictureFiles.index_KeyWordsToPictureFile[newStr].TryAdd(file.ObjID, 0);
    }

    public void Add_Ndx_KeyWordsToPictureFile(PictureFile file)
    {
        foreach (var s in file.MetaDataArray.IPTC_Keywords.Distinct())
            Add_Ndx_KeyWordsToPictureFile(file, s);
    }


    internal void Del_Ndx_CreateDateToPictureFile(PictureFile file, DateTime oldDt)
    {
        // Only the calendar day is used as the key, so 14:30 and midnight on the same day fall in
        // one bucket. The caller must pass the same date it used when adding.
        oldDt = oldDt.Date;


        if (_library.PictureFiles.index_CreateDateToPictureFile.ContainsKey(oldDt))
        {
            _library.PictureFiles.index_CreateDateToPictureFile[oldDt].TryRemove(file.ObjID, out uint _);
            lock (_library.PictureFiles.index_CreateDateToPictureFile)
            {
                if (_library.PictureFiles.index_CreateDateToPictureFile[oldDt].Count == 0)
                    _library.PictureFiles.index_CreateDateToPictureFile.TryRemove(oldDt,
                        out ConcurrentDictionary<int, uint> _);
            }
        }
    }

    internal void Add_Ndx_CreateDateToPictureFile(PictureFile file, DateTime newDt)
    {
        // Truncate to the day so each date key groups all files taken on that day.
        newDt = newDt.Date;

        if (!_library.PictureFiles.index_CreateDateToPictureFile.ContainsKey(newDt))
        {
            lock (_library.PictureFiles.index_CreateDateToPictureFile)
            {
                _library.PictureFiles.index_CreateDateToPictureFile.TryAdd(
                    newDt, new ConcurrentDictionary<int, uint>());
            }
        }

        _library.PictureFiles.index_CreateDateToPictureFile[newDt].TryAdd(file.ObjID, 0);
    }

    internal void UpdateNdxsWithNewFile(PictureFile file)
    {
        // Each index is independent of the others, so the order of these calls does not matter.
        Add_Ndx_CreateDateToPictureFile(file, file.CreationTime);
        Add_Ndx_KeyWordsToPictureFile(file);
        Add_Ndx_CameraModelToPictureFile(file);
        // Videos are left out of face matching. Only stills are synced with the face catalog.
        if (file is not VideoFile) Upd_Ndx_Faces(file);
    }

    internal void UpdateNdxsBecauseDeleteFile(PictureFile file)
    {
        // Uses file.CreationTime, so this must run before the creation time changes, or the old
        // date bucket keeps the id.
        Del_Ndx_CreateDateToPictureFile(file, file.CreationTime);
        Del_Ndx_KeyWordsToPictureFile(file);
        Del_Ndx_CameraModelToPictureFile(file);
        // Tag and favourite sets hold ids only, so they are cleared here directly. Faces and
        // locations are left as they are.
        _library.PictureFiles.index_TagedPictureFiles.Remove(file.ObjID);
        _library.PictureFiles.index_FavouritedPictureFiles.Remove(file.ObjID);
    }

    internal void Upd_Ndx_indexTagedPictureFiles(PictureFile file)
    {
        // Makes the index mirror the Tagged flag. Calling it again with the same state has no
        // further effect.
        if (file.Tagged) _library.PictureFiles.index_TagedPictureFiles.Add(file.ObjID);
        else _library.PictureFiles.index_TagedPictureFiles.Remove(file.ObjID);
    }

    internal void Upd_Ndx_indexFavoritedPictureFiles(PictureFile file, bool favourite)
    {
        Upd_Ndx_indexFavouritedObject(file.ObjID, favourite);
        // The index is updated before the flag on the file is set.
        file.favorite = favourite;
    }

    internal void Upd_Ndx_indexFavouritedObject(int objId, bool favourite)
    {
        if (favourite)
        {
            // The Contains check keeps each id in the favourites collection at most once.
            if (!_library.PictureFiles.index_FavouritedPictureFiles.Contains(objId))
                _library.PictureFiles.index_FavouritedPictureFiles.Add(objId);
        }
        else
            _library.PictureFiles.index_FavouritedPictureFiles.Remove(objId);

        // Albums keep their own favourite flag, which mirrors the index. Any other object only
        // changes the index.
        if (ObjectNullable(objId) is AlbumBase dbAlbum) dbAlbum.favorite = favourite;
    }

    /// <summary>
    /// Match faces present on a file against the face catalog, producing a diff
    /// of added / removed / matched faces. Matching uses the face object ids stored
    /// in the metadata first, falling back to locality (rectangle overlap) for
    /// faces which carry no known object id.
    /// </summary>
    private FileFaceChanges CalcFacesChange(PictureFile file)
    {
        var changes = new FileFaceChanges();

        // Deleted or destroyed catalog faces are not matched. Metadata that pointed at them ends
        // up in Added.
        var existing = file.Faces.Select(Obj<Face>)
            .Where(f => f != null && f.state != DataState.Deleted && f.state != DataState.Destroy)
            .Distinct()
            .ToList();
        var byObjectId = existing.ToDictionary(f => f.ObjID);
        var free = new HashSet<Face>(existing);

        var pending = new List<MetaData_Face>();
        foreach (var md in file.MetaDataArray.Faces)
        {
            // First pass matches by stored face id. free.Remove succeeds only once, so two
            // metadata entries with the same id cannot share one catalog face, and the second
            // falls through to overlap matching.
            if (md.FaceObjectId != 0 && byObjectId.TryGetValue(md.FaceObjectId, out var face) &&
                free.Remove(face))
            {
                changes.Matched.Add(new FaceMatch { Face = face, Metadata = md });
            }
            else
            {
                pending.Add(md);
            }
        }

        // Second pass tries every remaining pair with a positive overlap. Pairs are ordered by
        // IoU, and when two pairs have equal IoU, the one whose names agree comes first.
        var bestPairs = (
            from md in pending
            from face in free
            let overlap = FaceOverlap(md, face)
            where overlap > 0
            orderby overlap descending, string.Equals(md.Name, FacePersonName(face), StringComparison.Ordinal)
                descending
            select (md, face)).ToList();
        // Greedy assignment: the best pair wins and both sides are taken out, so every face and
        // every metadata entry is matched at most once.
        foreach (var (md, face) in bestPairs)
        {
            if (pending.Contains(md) && free.Contains(face))
            {
                pending.Remove(md);
                free.Remove(face);
                changes.Matched.Add(new FaceMatch { Face = face, Metadata = md });
            }
        }

        // Metadata left over has no catalog face. Catalog faces left over no longer appear in the
        // file.
        changes.Added.AddRange(pending);
        changes.Removed.AddRange(free);

        foreach (var match in changes.Matched)
        {
            match.Person = ObjectNullable(match.Face.PersonId) as Person;

            var metadata = match.Metadata;
            var face = match.Face;
            var metadataRegion = FaceRegion(metadata.Origin, metadata.X, metadata.Y, metadata.W, metadata.H);
            var faceRegion = FaceRegion(face.Origin, face.X, face.Y, face.W, face.H);
            // A face counts as moved only if a top-left coordinate or a size differs by more than
            // FaceMovedTolerance, compared in the normalised top-left form.
            if (Math.Abs(metadataRegion.X - faceRegion.X) > FaceMovedTolerance ||
                Math.Abs(metadataRegion.Y - faceRegion.Y) > FaceMovedTolerance ||
                Math.Abs(metadataRegion.Width - faceRegion.Width) > FaceMovedTolerance ||
                Math.Abs(metadataRegion.Height - faceRegion.Height) > FaceMovedTolerance)
                changes.PositionChanged.Add(match);

            // An empty name in the metadata never renames. Only a non-empty name that differs,
            // compared by ordinal and case-sensitive, does.
            if (!string.IsNullOrEmpty(metadata.Name) && !string.Equals(metadata.Name, FacePersonName(face), StringComparison.Ordinal))
                changes.Renamed.Add(match);
        }

        return changes;
    }

    private string FacePersonName(Face face)
    {
        // A face with no person, or whose person is gone, counts as having the name "", so it
        // matches metadata that has no name.
        return (ObjectNullable(face.PersonId) as Person)?.Name ?? string.Empty;
    }

    /// <summary>
    /// The source region of a face, normalised to top-left coordinates.
    /// Pixel regions are stored by their top-left corner, all other regions by their centre.
    /// </summary>
    static RectangleF FaceRegion(FaceOrigin origin, float x, float y, float w, float h)
    {
        // With centre-based origin, x=0.5 and w=0.2 give a left edge of 0.4. Pixel regions are
        // passed through as they are.
        return origin == FaceOrigin.Pixels
            ? new RectangleF(x, y, w, h)
            : new RectangleF(x - w / 2f, y - h / 2f, w, h);
    }

    /// <summary>
    /// Intersection over union between a face on the file, and a face in the catalog
    /// </summary>
    static float FaceOverlap(MetaData_Face metadata, Face face)
    {
        var metadataRegion = FaceRegion(metadata.Origin, metadata.X, metadata.Y, metadata.W, metadata.H);
        var faceRegion = FaceRegion(face.Origin, face.X, face.Y, face.W, face.H);
        var intersection = RectangleF.Intersect(metadataRegion, faceRegion);
        // Regions that do not touch give 0, and CalcFacesChange then never pairs them.
        if (intersection.IsEmpty) return 0;

        var intersectionArea = intersection.Width * intersection.Height;
        // Example: two 2x2 squares offset by 1 on x. The intersection is 1x2=2, the union is
        // 4+4-2=6, so the IoU is 0.33.
        var unionArea = metadataRegion.Width * metadataRegion.Height + faceRegion.Width * faceRegion.Height -
                        intersectionArea;
        // Regions of zero area would divide by zero, so they return 0.
        return unionArea > 0 ? intersectionArea / unionArea : 0;
    }

    /// <summary>
    /// Bring the face catalog in sync with the metadata of a file,
    /// accounting for faces added, moved, renamed and entirely new people.
    /// </summary>
    /// <returns>The face changes which could not be applied, to hand over to the Face Panel.</returns>
    internal List<FileFaceChange> Upd_Ndx_Faces(PictureFile file)
    {
        var unresolved = new List<FileFaceChange>();
        var changes = CalcFacesChange(file);

        foreach (var match in changes.Matched)
        {
            // Writing the catalog id back into the metadata lets the next sync match by id instead
            // of by overlap.
            match.Metadata.FaceObjectId = match.Face.ObjID;
            // Emotion flows from the catalog to the metadata, not the other way round.
            match.Metadata.Emotion = (byte)match.Face.Emotion;
            // Refresh the catalog metadata, if the storage origin has changed
            if (match.Face.Origin != match.Metadata.Origin)
            {
                // When the origin changes, coordinates in the old system mean nothing, so all four
                // values are replaced together.
                match.Face.Origin = match.Metadata.Origin;
                match.Face.X = match.Metadata.X;
                match.Face.Y = match.Metadata.Y;
                match.Face.W = match.Metadata.W;
                match.Face.H = match.Metadata.H;
            }
        }

        // Keep the catalog in sync with the metadata for moved faces
        foreach (var match in changes.PositionChanged)
        {
            match.Face.X = match.Metadata.X;
            match.Face.Y = match.Metadata.Y;
            match.Face.W = match.Metadata.W;
            match.Face.H = match.Metadata.H;
            unresolved.Add(new FileFaceChange { Metadata = match.Metadata, Face = match.Face });
        }

        // Person names in the metadata win over the catalog - rename the people
        foreach (var match in changes.Renamed)
            Faces_RenameFaceToNew(match.Face, match.Metadata.Name);

        // Faces added to the file - attach to the person by name, or create a new one
        foreach (var metadata in changes.Added)
        {
            // The person is looked up by exact name. An empty name never matches anyone, so
            // unnamed faces always get a new person.
            var person = _library.PictureFiles.persons.Values.Where(x => x.Name == metadata.Name && !string.IsNullOrEmpty(metadata.Name)).FirstOrDefault();
            if (person is null)
            {
                // Faces the user added by hand are recorded as FaceSource.User, and those read
                // from the file as FaceSource.File.
                Face_CreatePerson(metadata, file, metadata.ManuallyAdded ? FaceSource.User : FaceSource.File, out _,
                    out var createdFace);
                unresolved.Add(new FileFaceChange { Metadata = metadata, Face = createdFace });
            }
            else
            {
                var createdFace = Face_CreateNewFaceInPerson(metadata, file, person,
                    metadata.ManuallyAdded ? FaceSource.User : FaceSource.File);
                unresolved.Add(new FileFaceChange { Metadata = metadata, Face = createdFace });
            }
        }

        return unresolved;
    }

    internal void Upd_Ndx_Locations(PictureFile file)
    {
        // IPTC counts only if at least one of the four place fields is non-empty.
        var hasIptc = file.MetaDataArray.IPTC is { } &&
                      (!string.IsNullOrEmpty(file.MetaDataArray.IPTC.City) ||
                       !string.IsNullOrEmpty(file.MetaDataArray.IPTC.Country) ||
                       !string.IsNullOrEmpty(file.MetaDataArray.IPTC.ProvinceState) ||
                       !string.IsNullOrEmpty(file.MetaDataArray.IPTC.SubLocation));
        // GPS needs both latitude and longitude. One on its own is treated as no GPS.
        var hasGpsData = file.MetaDataArray.GPS is { } &&
                         (file.MetaDataArray.GPS.Latitude is { } &&
                          file.MetaDataArray.GPS.Longitude is { });

        List<Location> found_gps_locations = null;
        List<Location> found_iptc_locations = null;


        // Finding and creating locations happen under one lock, so two files with the same place
        // cannot both create a new Location.
        lock (PictureFilesContainer._syncRoot)
        {
            // GPS is compared in truncated decimal form, so close readings that truncate to the
            // same value share one location.
            if (hasGpsData)
                found_gps_locations = _library.PictureFiles.locations.Values
                    .Where(x => x.GPS
                        .Equals(file.MetaDataArray.GPS.ToDecimalTruncated()))
                    .ToList();

            if (hasIptc)
            {
                var iptc = file.MetaDataArray.IPTC;
                found_iptc_locations = _library.PictureFiles.locations.Values.Where(x =>
                    x.IPTC is not null &&
                    x.IPTC.City == iptc.City && x.IPTC.Country == iptc.Country &&
                    x.IPTC.ProvinceState == iptc.ProvinceState && x.IPTC.SubLocation == iptc.SubLocation).ToList();
            }


            // With neither GPS nor IPTC, no branch runs and the file stays unbound.
            if (hasGpsData && !hasIptc)
            {
                Location location;
                if (found_gps_locations.Count > 0)
                {
                    // When several locations match, the one with the highest objID is used.
                    location = found_gps_locations.OrderBy(x => x.objID).Last();


                    Geo_BindLocationFile(location, file);
                    return;
                }

                location = Fabric.ConstructLocation();
                location.ForwardResult = GeoApiResult.None;
                location.ReverseResult = GeoApiResult.None;
                location.GPSSource = GeoDataSource.File;
                location.IPTCSource = GeoDataSource.Unknown;
                location.GPS = file.MetaDataArray.GPS.ToDecimalTruncated();
                Geo_BindLocationFile(location, file);
            }
            else if (hasIptc && !hasGpsData)
            {
                Location location;
                if (found_iptc_locations.Count > 0)
                {
                    location = found_iptc_locations.OrderBy(x => x.objID).Last();
                    Geo_BindLocationFile(location, file);
                    return;
                }

                location = Fabric.ConstructLocation();
                location.ForwardResult = GeoApiResult.None;
                location.ReverseResult = GeoApiResult.None;
                location.GPSSource = GeoDataSource.Unknown;
                location.IPTCSource = GeoDataSource.File;
                // A fresh copy of the four place fields is made, so the location does not share
                // the file's IPTC object.
                location.IPTC = new MetaData_IPTC
                {
                    City = file.MetaDataArray.IPTC.City,
                    Country = file.MetaDataArray.IPTC.Country,
                    ProvinceState = file.MetaDataArray.IPTC.ProvinceState,
                    SubLocation = file.MetaDataArray.IPTC.SubLocation
                };
                Geo_BindLocationFile(location, file);
            }
            else if (hasGpsData & hasIptc)
            {
                // When both are present, an existing location is reused only if it matches on GPS
                // and on IPTC. Otherwise a new one is made with both.
                var location = found_iptc_locations.Intersect(found_gps_locations).OrderBy(x => x.objID).LastOrDefault();
                if (location is not null)
                {
                    Geo_BindLocationFile(location, file);
                    return;
                }

                location = Fabric.ConstructLocation();
                location.ForwardResult = GeoApiResult.None;
                location.ReverseResult = GeoApiResult.None;
                location.GPSSource = GeoDataSource.File;
                location.IPTCSource = GeoDataSource.File;
                location.GPS = file.MetaDataArray.GPS.ToDecimalTruncated();
                location.IPTC = new MetaData_IPTC
                {
                    City = file.MetaDataArray.IPTC.City,
                    Country = file.MetaDataArray.IPTC.Country,
                    ProvinceState = file.MetaDataArray.IPTC.ProvinceState,
                    SubLocation = file.MetaDataArray.IPTC.SubLocation
                };
                Geo_BindLocationFile(location, file);
            }
        }
    }

    #endregion


    #region Queries

    /// <summary>
    /// Based on lists of strings representing keywords.
    /// they compute the intersection of photoObjects.
    /// It assumed, that keywords are sorted in advance based on their
    /// decreasing counters. Counters represent the number of hits of objects
    /// </summary>
    public List<PictureFile> Keywords_GetPictureFileByWords_And(List<string> include, List<string> exclude)
    {
        IEnumerable<int> foundfiles = new List<int>();
        bool hasFileList = false;
        foreach (string keyword2 in include)
        {
            // Include words with no matching keyword are skipped rather than emptying the result.
            if (_library.PictureFiles.MatchingKeywords(keyword2, false).Count > 0)
            {
                if (!hasFileList)
                {
                    // The first matching word seeds the set and each later word narrows it. The
                    // order of words only changes how early the break happens.
                    foundfiles = _library.PictureFiles.MatchingKeywordsFiles(keyword2, false);
                    hasFileList = true;
                }
                else
                {
                    foundfiles = foundfiles.Intersect(_library.PictureFiles.MatchingKeywordsFiles(keyword2, false));
                    // Stop as soon as the intersection is empty, since further words cannot add
                    // files back.
                    if (foundfiles.Count() == 0)
                        break;
                }
            }
        }

        // With only exclude words, start from every file. With no words at all, the result is
        // empty.
        if (include.Count == 0 && exclude.Count > 0)
            foundfiles = _library.PictureFiles.files.Select(f => f.Value.objID);

        foreach (string str in exclude)
            foundfiles = foundfiles.Except(_library.PictureFiles.MatchingKeywordsFiles(str, false));

        // The query is lazy until ToList, so the index is read here and not when each step is
        // built.
        var pictureFiles = foundfiles.Select(x => (PictureFile)Obj(x));

        return Filter_PictureFile_RemoveNonExisted(Filter_PictureFile_RemoveProtected(pictureFiles)).ToList();
    }


    /// <summary>
    /// Computes information to be displayed by hud under the thumbnails
    /// It is using TextFormatter, <code>uCoreServices</code>
    /// </summary>
    /// <param name="obj">An db object (file, album, event,folder, etc)</param>
    /// <param name="state">state of the thumbanil</param>
    /// <returns>If DataNotFoundException, or any other issue, returns empty right and left property labels</returns>
    public LabelsDescriptor GetLabelsSafe(object obj, ThumbState state)
    {
        // Any exception gives empty labels, so one bad object cannot break the thumbnail view.
        try
        {
            // The read session is held only while the labels are being built.
            using (new DBSessionRead(Db))
            {
                return GetLabels(obj, state);
            }
        }
        catch
        {
        }

        return new LabelsDescriptor{ Left = "", Right = "" };
    }

    /// <summary>
    /// Computes information to be displayed by hud under the thumbnails
    /// It is using TextFormatter, <code>uCoreServices</code>
    /// </summary>
    /// <param name="obj">An db object (file, album, event,folder, etc)</param>
    /// <param name="state">state of the thumbanil</param>
    /// <returns>If DataNotFoundException, or any other issue, throws the error</returns>
    public LabelsDescriptor GetLabels(object obj, ThumbState state)
    {
        if (obj is Folder)
        {
            return new LabelsDescriptor
            {
                Left = string.Format("{0} {1}",
                    (Folder_FoldersWithOutProtected(obj as Folder).Count() +
                     Folder_AlbumsWithOutProtected(obj as Folder).Count()), TR.Count.items),
                Right = TextFormatter.Format_FileSize(Folder_GetFilesSize(obj as Folder)),
                Trashed = false
            };
        }

        if (obj is Album)
        {
            return new LabelsDescriptor
            {
                Left = string.Empty,
                Right = string.Format("{0}", PictureFileParent_FilesWithOutProtected(obj as Album).Count)
            };
        }


        if (obj is uStorage.Data.Event)
        {
            uStorage.Data.Event e = obj as uStorage.Data.Event;
            LabelsDescriptor b = new LabelsDescriptor();
            // Both dates at MinValue means they have not been computed yet. They are computed from
            // the event's visible files and stored on the event.
            if (e.dtEnd == DateTime.MinValue && e.dtStart == DateTime.MinValue)
            {
                PictureFile.Calculate_Dates(PictureFileParent_FilesWithOutProtected(e), out e.dtStart, out e.dtEnd);
            }

            if (e.dtEnd != DateTime.MinValue && e.dtStart != DateTime.MinValue)
            {
                // A single day shows one date, and a range shows "start - end".
                b.Left = (e.dtStart.Date != e.dtEnd.Date)
                    ? string.Format("{0} - {1}", e.dtStart.ToString("MMM dd, yyyy"), e.dtEnd.ToString("MMM dd, yyyy"))
                    : e.dtStart.ToString("MMM dd, yyyy");
            }
            else
            {
                b.Left = string.Empty;
            }

            b.Right = string.Format("{0}", PictureFileParent_FilesWithOutProtected(e).Count);

            return b;
        }


        if (obj is PictureFile)
        {
            var hl = new LabelsDescriptor();
            var photo = obj as PictureFile;
            hl.Right = string.Empty;

            // The left label comes from the digitized time, not the creation time used by the date
            // index.
            hl.Left = photo.MetaDataArray.EXIF_TimeDigitized.ToShortDateString();
            hl.Right = photo.FlatKeywords();
            return hl;
        }


        return new LabelsDescriptor
        {
            Right = string.Empty,
            Left = string.Empty
        };
    }


    /// <summary>
    /// gets the rating of the object.
    /// used by navigator to besort the collection in relation to this thing
    /// </summary>
    public int GetRating(DbBase obj)
    {
        // Any object other than a picture file has rating 0, so it sorts with unrated files.
        if (obj is PictureFile) return (obj as PictureFile).MetaDataArray.Rating;
        return 0;
    }

    /// <summary>
    /// gets the timestamp of the object.
    /// used by navigator to besort the collection in relation to this thing
    /// </summary>
    public DateTime? GetTimestamp(DbBase obj)
    {
        if (obj is PictureFile) return (obj as PictureFile).MetaDataArray.EXIF_TimeDigitized;
        return null;
    }

    /// <summary>
    /// gets the description of the object.
    /// used by navigator to besort the collection in relation to this thing
    /// </summary>
    public string GetDescription(DbBase obj)
    {
        if (obj is PictureFile) return (obj as PictureFile).MetaDataArray.Description;
        return null;
    }

    #endregion
}
