/*
 * Query album whose constructor sets Type to the SmugMug albums set; without SkipConstructor it
 * also runs on loading.
 */
using System;
using ProtoBuf;
using uCoreServices.TreeView;
using uStorage.Data.Albums;

namespace uStorage.Data
{
    [ProtoContract]
    public sealed class SmugMugAlbumsSet : QueryAlbum, ITreeNodeItemsCount
    {
        public SmugMugAlbumsSet()
        {
            Type = AlbumType.SmugMugAlbumsSet;
        }
    }
}
