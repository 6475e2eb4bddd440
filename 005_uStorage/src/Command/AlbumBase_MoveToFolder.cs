/*
 * Command that records a folder's and an album's ObjIDs and, on execution, resolves both and has
 * the logic layer move that album into that folder.
 */
using System.Collections.Generic;

namespace uStorage.Command;

public class AlbumBase_MoveToFolder : BaseCommand
{
    public AlbumBase_MoveToFolder(Data.Folder folder, Data.Albums.AlbumBase album) : base(null)
    {
        this.InputParam = new List<object>();
        this.InputParam.Add(folder.ObjID);
        this.InputParam.Add(album.ObjID);
    }

    #region Overrides of BaseCommand

    internal override void Exec()
    {
        Executor.Logic.Folders_MoveAlbumToFolder(AlbumBase(InputParam[1]), Folder(InputParam[0]));
    }

    #endregion
}
