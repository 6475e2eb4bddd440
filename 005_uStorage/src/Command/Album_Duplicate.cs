/*
 * Command that stores an album's ObjID and, on execution, resolves the album and returns the copy
 * produced by the executor's Clone_Album.
 */
using System.Collections.Generic;

namespace uStorage.Command;

public class Album_Duplicate : CommandWithReturnValue<Data.Album>
{
    public Album_Duplicate(Data.Album album) : base(null)
    {
        this.InputParam = new List<object>();
        this.InputParam.Add(album.ObjID);
    }

    #region Overrides of BaseCommand

    internal override void Exec()
    {
        returnValue = Executor.Clone_Album(Album(InputParam[0]));
    }

    #endregion
}
