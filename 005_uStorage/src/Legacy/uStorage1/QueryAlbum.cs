using ProtoBuf;

namespace uStorage.Legacy.uStorage1
{
    /// <summary>
    /// Defines an object for searching in the PictureFile database
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public abstract class QueryAlbum : AlbumBase
    {
        protected QueryAlbum()
        { }
    }
}
