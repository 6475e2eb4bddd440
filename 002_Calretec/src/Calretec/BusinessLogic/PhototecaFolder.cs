using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Calretec.BusinessLogic
{
    /// <summary>
    /// A folder of Calretec's folder tree: its name, its child folders, and its albums.
    /// </summary>
    /// <param name="Id">The folder's objId in the database.</param>
    /// <param name="Name">The folder's name.</param>
    /// <param name="Folders">The folders this folder holds.</param>
    /// <param name="Albums">The albums this folder holds.</param>
    public sealed record class PhototecaFolder(int Id, string Name, IReadOnlyList<PhototecaFolder> Folders, IReadOnlyList<PhototecaAlbumBase> Albums);
}
