/*
 * Command that records a target folder's ObjID and a new album name, then on execution has the
 * logic layer create the album there and returns it.
 */
using System.Collections.Generic;
using uStorage;

namespace uStorage.Command;

public class Album_CreateNewInFolder : CommandWithReturnValue<Data.Album>
{
    public Album_CreateNewInFolder(Data.Folder target, string newAlbumName) : base(null)
    {
        this.InputParam = new List<object>();
        this.InputParam.Add(target.ObjID);
        this.InputParam.Add(newAlbumName);
    }
    #region Overrides of BaseCommand

    internal override void Exec()
    {
        returnValue = Executor.Logic.Album_CreateNewInFolder((string)this.InputParam[1], Folder(this.InputParam[0]));
    }

    #endregion
}
