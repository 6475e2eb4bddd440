/*
 * Two commands share the library's thumbnail byte array: Thumbnail_Add assigns the array it was
 * given, and Thumbnail_Delete assigns null.
 */
using System.Collections.Generic;

namespace uStorage.Command;

public class Thumbnail_Add : BaseCommand
{
    public Thumbnail_Add(byte[] array) : base(null)
    {
        this.InputParam = new List<object>();
        this.InputParam.Add(array);
    }
    #region Overrides of BaseCommand

    internal override void Exec()
    {
        // With as, a parameter that is not a byte[] yields null, which clears Thumbnails just as
        // Thumbnail_Delete does.
        var array = this.InputParam[0] as byte[];
        Library.Thumbnails = array;
    }

    #endregion
}

public class Thumbnail_Delete : BaseCommand
{
    public Thumbnail_Delete(int id) : base(null)
    {
        this.InputParam = new List<object>();

    }
    #region Overrides of BaseCommand

    internal override void Exec()
    {
        Library.Thumbnails = null;
    }

    #endregion
}
