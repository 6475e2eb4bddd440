/*
 * Defines undoable-style command objects, one class per library edit on albums, picture files,
 * parents, favourites, keywords and folders. Each constructor packs its arguments into the
 * InputParam list, mostly as object IDs rather than the objects themselves. Exec later reads them
 * back by position, turns IDs into live objects through base-class lookups, and hands the work to
 * Executor or its Logic layer. Commands deriving from CommandWithReturnValue also set returnValue
 * inside Exec, so the result is only meaningful after Exec has run.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Data;
using GraphicProcessor;
using uCoreServices.BusinessLogic;
using uCoreServices.FAL;
using uStorage.Data;
using uStorage.Data.Albums;
using uStorage.ViewModel;

namespace uStorage.Command;

/// <summary>
/// Creates a new live album from a name and returns it, already filled with the default conditions.
/// </summary>
public class LiveAlbum_CreateNew : CommandWithReturnValue<LiveAlbum>
{
    public LiveAlbum_CreateNew(string name)
        : base()
    {
        InputParam = new List<object> { name };
        
    }

    internal override void Exec()
    {
        // Init's result is cast back to LiveAlbum, so the chained call gives the same kind of
        // object the fabric built.
        var result = (LiveAlbum)Executor.Fabric.ConstructLiveAlbum().Init(InputParam[0] as string);
        // Default conditions are added before the album is returned, so callers never receive a
        // live album with no conditions.
        result.AddDefaultConditions();
        returnValue = result;
		
    }
}

public class LiveAlbum_SetConditions : BaseCommand
{
    public LiveAlbum_SetConditions(LiveAlbum smartAlbum, List<LiveAlbumCondition> conditions)
        : base()
    {
        // The album is stored by ObjID, while the condition list is kept as the same list
        // reference.
        InputParam = new List<object> { smartAlbum.ObjID, conditions };
    }

    internal override void Exec()
    {
        LiveAlbum(InputParam[0]).SetConditions((List<LiveAlbumCondition>)InputParam[1]);
    }
}

public class LiveAlbum_SetLastUpdateIncrease : BaseCommand
{
    public LiveAlbum_SetLastUpdateIncrease(LiveAlbum album, int value)
        : base()
    {
        InputParam = new List<object> { album.ObjID, value };
    }

    internal override void Exec()
    {
        // The increase is unboxed with a direct int cast, so InputParam[1] must still hold the
        // boxed int stored by the constructor.
        LiveAlbum(InputParam[0]).SetLastUpdateIncrease((int)InputParam[1]);
    }
}
public class Location_Remove : BaseCommand
{
    /// <summary>
    /// Unlike most commands here, the file sequence itself is stored rather than IDs, so Exec works
    /// on whatever that enumerable yields when it runs.
    /// </summary>
    public Location_Remove(IEnumerable<PictureFile> files)
        : base()
    {
        InputParam = new List<object>
        {
           files
        };
    }

    internal override void Exec()
    {
	    Executor.Geo_RemoveLocations(InputParam[0] as IEnumerable<PictureFile>);
    }
}

public class PictureFileParent_AddPictureFile : BaseCommand
{
    public PictureFileParent_AddPictureFile(PictureFileParent parent, PictureFile file)
        : base()
    {
        InputParam = new List<object>
        {
            parent.ObjID,
            file.ObjID
        };
    }

    internal override void Exec()
    {
        // Index 1 holds the file and index 0 the parent, which is the reverse of the order
        // RegisterParent takes them in.
        Executor.Logic.RegisterParent(PictureFile(InputParam[1]), PictureFileParent(InputParam[0]));
    }
}

public class PictureFileParent_AttachPictureFile : BaseCommand
{
    public PictureFileParent_AttachPictureFile(PictureFileParent parent, PictureFile file)
        : base()
    {
        InputParam = new List<object>
        {
            parent.ObjID,
            file.ObjID
        };
    }

    internal override void Exec()
    {
        // Same stored layout as the add command, but it goes through AttachParentNoCheck instead
        // of RegisterParent.
        Executor.Logic.AttachParentNoCheck(PictureFile(InputParam[1]),PictureFileParent(InputParam[0]));
    }
}

public class PictureFileParent_AddPictureFiles : BaseCommand
{
    public PictureFileParent_AddPictureFiles(PictureFileParent parent, List<PictureFile> files)
        : base()
    {
        // The file list is reduced to IDs here, and Exec rebuilds PictureFile objects from them
        // with Convert_IdToPictureFile.
        InputParam = new List<object>
        {
            parent.ObjID,
            Convert_ObjectsToId(files)
        };
    }

    internal override void Exec()
    {
        Executor.Logic.RegisterParent(
            Convert_IdToPictureFile(InputParam[1] as List<int>),
            PictureFileParent(InputParam[0]));
    }
}

public class PictureFileParent_ChangeParent : BaseCommand
{
    /// <summary>
    /// Stored order is destination, file, source, so in Exec index 0 is the destination and index 2
    /// is the source.
    /// </summary>
    public PictureFileParent_ChangeParent(PictureFileParent destination, PictureFile file, PictureFileParent source)
        : base()
    {
        InputParam = new List<object>
        {
            destination.ObjID,
            file.ObjID,
            source.ObjID
        };
    }

    internal override void Exec()
    {
        // Unlinking from the source comes before linking to the destination; the file is resolved
        // twice, once for each call.
        Executor.Logic.UnregisterParent(new List<PictureFile> { PictureFile(InputParam[1]) },
            PictureFileParent(InputParam[2]));

        Executor.Logic.RegisterParent(PictureFile(InputParam[1]), PictureFileParent(InputParam[0]));
    }
}

public class PictureFileParent_DelPictureFile : BaseCommand
{
    public PictureFileParent_DelPictureFile(PictureFileParent parent, PictureFile file)
        : base()
    {
        InputParam = new List<object>
        {
            parent.ObjID,
            file.ObjID
        };
    }

    internal override void Exec()
    {
        Executor.Logic.UnregisterParent(new List<PictureFile> { PictureFile(InputParam[1]) },
            PictureFileParent(InputParam[0]));
    }
}

public class PictureFileParent_DelAllPictureFiles : BaseCommand
{
    public PictureFileParent_DelAllPictureFiles(PictureFileParent parent)
        : base()
    {
        InputParam = new List<object>
        {
            parent.ObjID
        };
    }

    internal override void Exec()
    {
        Executor.Logic.DelAllPictureFiles(PictureFileParent(InputParam[0]));
    }
}

public class PictureFileParent_DelPictureFiles : BaseCommand
{
    /// <summary>
    /// Arguments arrive list-first, and the stored order matches, so Exec reads the IDs at index 0
    /// and the parent at index 1.
    /// </summary>
    public PictureFileParent_DelPictureFiles(List<PictureFile> list, PictureFileParent parent)
        : base()
    {
        InputParam = new List<object>
        {
            Convert_ObjectsToId(list),
            parent.ObjID
        };
    }

    internal override void Exec()
    {
        Executor.Logic.UnregisterParent(
            Convert_IdToPictureFile(InputParam[0] as List<int>),
            PictureFileParent(InputParam[1])
        );
    }
}

public class PictureFileParent_MovePictureFile : BaseCommand
{
    public PictureFileParent_MovePictureFile(PictureFileParent destination, PictureFile file, PictureFileParent source)
        : base()
    {
        InputParam = new List<object>
        {
            destination.ObjID,
            file.ObjID,
            source.ObjID
        };
    }

    internal override void Exec()
    {
        // Unlike ChangeParent, the move is handed to Logic as a single call with file, source and
        // destination.
        Executor.Logic.MovePictureFileFromTo(PictureFile(InputParam[1]),
            PictureFileParent(InputParam[2]),
            PictureFileParent(InputParam[0]));
    }
}

public class PictureFileParent_SetCover : BaseCommand
{
    /// <summary>
    /// Although the target is typed AlbumBase, Exec only acts if its ID resolves to a
    /// PictureFileParent; any other object makes the command do nothing.
    /// </summary>
    public PictureFileParent_SetCover(AlbumBase target, PictureFile cover)
        : base()
    {
        InputParam = new List<object>
        {
            target.ObjID,
            cover.ObjID
        };
    }

    internal override void Exec()
    {
        var p = Executor.Obj((int)InputParam[0]);

        if (p is PictureFileParent parentFix)
        {
            Executor.Thumbnails_PictureFileParentUpdateWithFile(parentFix, PictureFile(InputParam[1]));
        }
    }
}

public class AddKeywordsToPictureFile : CommandWithReturnValue<bool>
{
    /// <summary>
    /// The optional multiple list is stored as is, and it may be null.
    /// </summary>
    public AddKeywordsToPictureFile(PictureFile target, string keyword, List<string> multiple = null) : base()
    {
        InputParam = new List<object> { target.ObjID, keyword, multiple };
    }

    internal override void Exec()
    {
	    // The out flag from AddKeyword becomes the command's return value, so true is returned
	    // only when the keyword was reported as new.
	    Executor.AddKeyword(PictureFile(InputParam[0]), (string)InputParam[1], out var isnew, (List<string>)InputParam[2]);
	    returnValue = isnew;
    }
}

public class PictureFile_CaptionDescription : BaseCommand
{
    public PictureFile_CaptionDescription(List<PictureFile> files, string caption, string description)
        : base()
    {
        InputParam = new List<object>
        {
            files, caption, description
        };
    }


    internal override void Exec()
    {
	    Executor.PictureFile_SetCaptionDescription(InputParam[0] as List<PictureFile>, InputParam[1] as string, InputParam[2] as string);
    }
}

public class PictureFile_DeleteNotExisting : CommandWithReturnValue<int>
{
    public PictureFile_DeleteNotExisting()
        : base()
    {
    }


    internal override void Exec()
    {
        // The whole file list is snapshotted first, so the parent lookup for event covers further
        // down still includes the files removed here.
        var pfl = Executor.Library.Files.ToList();
        var faceIds = new HashSet<int>();
        var persons = Executor.Faces_GetClusters(false, false);
        returnValue = 0;
        // Files whose picture stream test fails are the removal set; the count is the value
        // returned, for example 3 missing out of 100 files returns 3.
        var removeList = pfl.Where(x => !Executor.Pic_TestPictureStreamExists(x, false)).ToList();
        returnValue = removeList.Count;

        // Parent links are dropped before the files are deleted.
        Executor.Logic.UnregisterParent(removeList, null);
        Executor.sDeleteFiles(removeList, false, true);
        foreach (var file in removeList)
        {
            foreach (var fce in file.MetaDataArray.Faces)
            {
                // Each face ID from a removed file is taken out of every person cluster that lists
                // it, before Faces_PersonsCleanup runs.
                persons.Where(x => x.Faces.Contains(fce.FaceObjectId)).ForEach(x => x.Faces.Remove(fce.FaceObjectId));
                if (!faceIds.Contains(fce.FaceObjectId)) faceIds.Add(fce.FaceObjectId);
            }
        }
            
        Executor.Faces_PersonsCleanup();
        Executor.ResetCache(null);
        // Parents of the pre-deletion list are de-duplicated by ID and resolved, and each one that
        // is an Event gets its cover and dates recomputed.
        Executor.PictureFileParent_BulkGetParents(pfl).Distinct()
            .Select(Executor.Obj)
            .Where(x => x is Event)
            .ForEach(x => Executor.Thumbnails_EventCoverAndDates((Event)x));

        // Builds the set of first-path IDs still referenced by remaining files, then deletes every
        // stored FirstPath whose objID is not in that set.
        var actualPaths = Library.PictureFiles.files.AsParallel().Select(x => x.Value.fileFirstPath).ToHashSet(); //1. actual paths
        Library.PictureFiles.FirstPaths().ForEach(x =>
        {
            if (!actualPaths.Contains(x.objID))
                Library.PictureFiles.DeleteFirstPath(Executor.Obj(x.objID) as FirstPath); //2. wiped IDs
        });
    }
}

public class PictureFile_RecreateThumbAndMetadata : BaseCommand
{
    public PictureFile_RecreateThumbAndMetadata(PictureFile file, uCoreServices.FAL.FileInfoExt fileInfo,
        FileImportResult import) : base()
    {
        InputParam = new List<object> { file.ObjID, (fileInfo), import };
    }


    /// <summary>
    /// A failed lookup of the file is swallowed and leaves pf null, in which case the thumbnail and
    /// index update is skipped.
    /// </summary>
    internal override void Exec()
    {
        PictureFile pf = null;
        var imp = InputParam[2] as FileImportResult;
        try
        {
            pf = PictureFile(InputParam[0]); ;
        }
        catch
        {
        }

        if (pf != null)
        {
            // Metadata, video metadata, stream and face chips all come from the stored
            // FileImportResult, which is passed through whole.
            Executor.UpdateThumbnailAndIndexes(pf, (uCoreServices.FAL.FileInfoExt)InputParam[1], true,
                imp.Metadata, imp.VideoMetadata, imp.MemoryStream, imp.FaceChips);
        }
    }
}

public class PictureFile_RefreshLastWriteTime : BaseCommand
{
    public PictureFile_RefreshLastWriteTime(PictureFile file) : base()
    {
        InputParam = new List<object> { file.ObjID };
    }


    internal override void Exec()
    {
        var pf = PictureFile(InputParam[0]);
        // File time attributes are refreshed from the original file path, which
        // Pic_OriginalFullFilePath resolves for this file.
        pf.SetFileTimeAttributes(Executor.Pic_OriginalFullFilePath(pf));

    }
}

public class PictureFile_RemoveParents : BaseCommand
{
    public PictureFile_RemoveParents(PictureFile file) : base()
    {
        InputParam = new List<object> { file.ObjID };
    }

    internal override void Exec()
    {
        var pf = PictureFile(InputParam[0]);
        // Gathers every link whose A side is this file; the list is materialised before any
        // removal from the dictionary.
        var relations = Executor.Library.PictureFiles.linksPictureFiles.Where(x => x.Key.A == pf.ObjID).ToList();
        var removeList = new List<Link_PictureFile_To_Parent>();
        foreach (var link in relations)
        {
            var parent = Executor.Obj(link.Key.B);
            // Only links to an Event or an Album are removed; links to any other kind of parent
            // are kept.
            if (parent is Event || parent is Album) removeList.Add(link.Key);
        }

        removeList.ForEach(x =>
        {
            Executor.Library.PictureFiles.linksPictureFiles.TryRemove(x, out int val);
        });
    }
}

public class PictureFile_ReplaceConstraint : BaseCommand
{
    public PictureFile_ReplaceConstraint(PictureFile file, string newSecondName) : base()
    {
        InputParam = new List<object> { file.objID, newSecondName };
    }


    internal override void Exec()
    {
        var pf = PictureFile(InputParam[0]);
        var name = InputParam[1] as string;

        // Finds the path key that currently maps to this file, by scanning the constraint map on
        // its values.
        var old = Library.PictureFiles.constr_FilePath.Where(x => x.Value == pf.ObjID).Select(x => x.Key)
            .FirstOrDefault();
        // When no key maps to the file, nothing changes, and FileSecondPath is not updated either.
        if (old != null)
        {
            Library.PictureFiles.constr_FilePath.Remove(old, out int val);
            pf.FileSecondPath = name;
            // The key is re-added after FileSecondPath changes, built from the recomputed first
            // path and lower-cased.
            Library.PictureFiles.constr_FilePath.TryAdd(Executor.Pic_GetFileFirstPath(pf).ToLower(), pf.ObjID);
        }
    }
}

public class PictureFile_ScoreRebuild : BaseCommand
{
    public PictureFile_ScoreRebuild(List<PictureFile> files) : base()
    {
        InputParam = new List<object> { files };
    }

    internal override void Exec()
    {
        // At most 10 files are processed at once.
        Parallel.ForEach(InputParam[0] as List<PictureFile>, new ParallelOptions { MaxDegreeOfParallelism = 10 },
            x =>
            {
                x.CacheState = 0;
                // The value read here is discarded; the read happens only for what the Score
                // getter does once CacheState has been set to 0.
                var sc = x.Score;
            });
    }
}

public class PictureFile_SetRating : BaseCommand
{
    public PictureFile_SetRating(PictureFile file, int rating) : base()
    {
        InputParam = new List<object> { file.ObjID, rating };
    }


    internal override void Exec()
    {
	    Executor.PictureFile_SetRating(PictureFile(InputParam[0]), (int)InputParam[1]);
    }
}

public class PictureFile_SetRatingAndWrite : BaseCommand
{
    public PictureFile_SetRatingAndWrite(PictureFile file, int rating) : base()
    {
        InputParam = new List<object> { file.ObjID, rating };
    }


    internal override void Exec()
    {
	    Executor.PictureFile_SetRatingAndWrite(PictureFile(InputParam[0]), (int)InputParam[1]);
    }
}

public class PictureFile_SetFavoritedMultiple : BaseCommand
{
    public PictureFile_SetFavoritedMultiple(List<PictureFile> files, bool tagged) : base()
    {
        InputParam = new List<object> { Convert_ObjectsToId(files), tagged };
    }


    internal override void Exec()
    {
        // Each file's favourite index is updated and its score invalidated, and the light-type
        // cache is refreshed once after the loop.
        foreach (var pf in Convert_IdToPictureFile(InputParam[0] as List<int>))
        {
            Executor.Upd_Ndx_indexFavoritedPictureFiles(pf, (bool)InputParam[1]);
            pf.InvalidateScore();
        }

        Executor.Cache_RefreshLightTypes();
    }
}

public class AlbumBase_SetFavoritedMultiple : BaseCommand
{
    public AlbumBase_SetFavoritedMultiple(List<int> ids, bool favorited) : base()
    {
        InputParam = new List<object> { ids, favorited };
    }

    internal override void Exec()
    {
	    // Works on raw object IDs rather than resolved objects, refreshing the light-type cache
	    // once at the end.
	    foreach (var x in InputParam[0] as List<int>)
		    Executor.Upd_Ndx_indexFavouritedObject(x, (bool)InputParam[1]);
	    Executor.Cache_RefreshLightTypes();
    }
}

public class Person_SetFavoritedMultiple : BaseCommand
{
    public Person_SetFavoritedMultiple(List<Person> files, bool tagged) : base()
    {
        InputParam = new List<object> { files, tagged };
    }

    internal override void Exec()
    {
	    // Person objects are stored and modified directly through the Favorite property, with no
	    // cache refresh afterwards.
	    foreach (var pf in InputParam[0] as List<Person>)
	    {
		    pf.Favorite = (bool)InputParam[1];
	    }
    }
}

public class PictureFile_UpdateIndexes : BaseCommand
{
    public PictureFile_UpdateIndexes(PictureFile target, MetaData_GeneralItem newMetadata) : base()
    {
        InputParam = new List<object> { target.ObjID, newMetadata };
    }


    internal override void Exec()
    {
	    // A fresh FileInfoExt is built from the file's full path, and the sidecar metadata passed
	    // in is applied to the indexes.
	    Executor.UpdateIndexesFromSidecar(PictureFile(InputParam[0]), new uCoreServices.FAL.FileInfoExt(Executor.Pic_FullFilePath(PictureFile(InputParam[0]))),
		    InputParam[1] as MetaData_GeneralItem);
    }
}

public class RemoveKeywordsInPictureFile : BaseCommand
{
    public RemoveKeywordsInPictureFile(PictureFile target, string keyword) : base()
    {
        InputParam = new List<object> { target.ObjID, keyword };
    }


    internal override void Exec()
    {
        Executor.RemoveKeyword(PictureFile(InputParam[0]), (string)InputParam[1]);
    }
}

public class RebuildFoldersTree : BaseCommand
{
    /// <summary>
    /// These two flags are kept as fields instead of in InputParam and are read only in Exec.
    /// </summary>
    bool _refresh, _nested;

    public RebuildFoldersTree(bool fullRefresh, bool nested) : base()
    {
        _refresh = fullRefresh;
        _nested = nested;
    }

    internal override void Exec()
    {
        // Nested mode builds a folder tree and the other mode builds a flat list; both pass on the
        // full-refresh flag, and the media-type cache is refreshed after either one.
        if (_nested)
        {
	        Executor.Folders_BuildTree(_refresh);
            
        }
        else
        {
	        Executor.Folders_BuildList(_refresh);
        }

        Executor.Cache_RefreshMediaTypes();
    }
}
