/*
 * Command that stores a picture file's objID and, when executed, resolves that picture and returns
 * the first-path record the executor ensures for its path.
 */
using System.Collections.Generic;

namespace uStorage.Command;

public class AddFirstPathCommand : CommandWithReturnValue<Data.FirstPath>
{
    public AddFirstPathCommand(Data.PictureFile file) : base(null)
    {
        InputParam = new List<object>();
        InputParam.Add(file.objID);
    }
    #region Overrides of BaseCommand

    internal override void Exec()
    {
        var pic = PictureFile(this.InputParam[0]);
        returnValue = Executor.EnsureFirstPath(Executor.Pic_FileFirstPath(pic).Path);

    }

    #endregion
}
