/*
 * Abstract protobuf base for parents of picture files; tags 100 to 103 let a stream restore the
 * Album, Event, WebAlbum or SmartAlbumProxy subclass.
 */
using ProtoBuf;
using uCoreServices.TreeView;
using uStorage.Data.Albums;
using uStorage.Data.Interfaces;

namespace uStorage.Data
{
    [ProtoContract(SkipConstructor = true)]
    [ProtoInclude(100, typeof(Album))]
    [ProtoInclude(101, typeof(Event))]
    [ProtoInclude(102, typeof(WebAlbum))]
    [ProtoInclude(103, typeof(SmartAlbumProxy))]
    public abstract class PictureFileParent : AlbumBase, ITreeNodeItemsCount, IPictureFileParent
    {
        /// <summary>
        /// These cached totals are not serialized, so they are zero after loading until something
        /// fills them.
        /// </summary>
        [ProtoIgnore] internal int Cached_FilesCount;
        [ProtoIgnore] internal long Cached_FilesSize;
    }
}
