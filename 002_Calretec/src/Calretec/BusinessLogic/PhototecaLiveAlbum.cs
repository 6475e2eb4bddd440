using System.Collections.Generic;

namespace Calretec.BusinessLogic;

/// <summary>
/// <b>Read-Only</b> record of a calretec album that contains basic information.
/// </summary>
/// <param name="Id">The calretec album ID (number)</param>
/// <param name="Name">The calretec album name</param>
/// <param name="Paths">The paths of the live album</param>
/// <param name="Files">The files of the live album</param>
public sealed record PhototecaLiveAlbum(int Id, string Name, IReadOnlyList<string> Paths, IReadOnlyList<string> Files) : PhototecaAlbumBase(Id, Name)
{
    /// <summary>
    /// The constructor of <see cref="PhototecaLiveAlbum"/> that is 
    /// used to in the copy process, having a special signature, so the 
    /// objects of <see cref="PhototecaLiveAlbum"/> can be easily cloned.
    /// </summary>
    /// <param name="temp">The <see cref="PhototecaLiveAlbum"/> object from which the new
    /// object is to be dublicated.</param>
    private PhototecaLiveAlbum(PhototecaLiveAlbum temp) : base(temp)
    {
        // Id and Name are copied by the base constructor. Only the list references are copied, so
        // a copy shares the same Paths and Files instances. Record equality compares these lists
        // by reference, not by their contents.
        Paths = temp.Paths;
        Files = temp.Files;
    }
}
