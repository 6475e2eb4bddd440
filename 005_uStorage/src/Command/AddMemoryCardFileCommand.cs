/*
 * Command that keeps the removable-file object itself rather than an ID, and on execution appends
 * it to the library's photos_from_memorycards collection.
 */
using System.Collections.Generic;
using uStorage;

namespace uStorage.Command;

public class AddMemoryCardFileCommand : BaseCommand
{
    public AddMemoryCardFileCommand(Data.RemovableFile file) : base(null)
    {
        InputParam = new List<object>();
        InputParam.Add(file);
    }
    #region Overrides of BaseCommand

    internal override void Exec()
    {
        var obj = (Data.RemovableFile)InputParam[0];
        Executor.Library.PictureFiles.photos_from_memorycards.Add(obj);
    }

    #endregion
}
