/*
 * Command that stores a target album's ID and its source albums' IDs, then merges them through the
 * executor on execution.
 */
using System.Collections.Generic;
using uStorage;

namespace uStorage.Command;

public class Album_Merge : BaseCommand
{
    public Album_Merge(Data.Album target, List<Data.Album> sources) : base(null)
    {
        this.InputParam = new List<object>();
        this.InputParam.Add(target.ObjID);
        this.InputParam.Add(Convert_ObjectsToId(sources));
    }
    #region Overrides of BaseCommand

    internal override void Exec()
    {
        // Index 1 is read with as, so anything other than a List<int> reaches Convert_IdToAlbums
        // as null.
        Executor.MergeAlbums(Album(InputParam[0]), Convert_IdToAlbums(this.InputParam[1] as List<int>));
    }

    #endregion
}
