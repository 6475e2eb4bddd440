/*
 * Flickr album set node and Flickr web album, plus the per-photo upload record kept in the
 * WebAlbum map.
 */
using ProtoBuf;
using System;
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;
using uCoreServices.TreeView;
using uStorage.Data.Albums;

namespace uStorage.Data
{
    [ProtoContract]
    public sealed class FlickrAlbumsSet : QueryAlbum, ITreeNodeItemsCount
    {
        public FlickrAlbumsSet()
        {
            Type = AlbumType.FlickrAlbumsSet;
        }
    }
    [ProtoContract]
    public sealed class FlickrAlbum : WebAlbum, ITreeNode
    {
        internal FlickrAlbum() { }
        public override SpecialEffect GetEffectType() => SpecialEffect.Album;
        /// <summary>
        /// Only a published album has a link. With NoSet it returns the localized photostream text,
        /// otherwise the set URL; an unpublished album gives null.
        /// </summary>
        public override string UserFriendlyURL()
        {
            if (PublishedTime != DateTime.MinValue)
                return NoSet ? uPhoto.TR.SharePhotos.Open_Photostream : FlickrSetUrl;
            return null;
        }
        public override string URLToGo()
        {
            // Falls back to the Flickr camera-roll page when no set URL was stored.
            return !string.IsNullOrEmpty(FlickrSetUrl) ? FlickrSetUrl : "https://www.flickr.com/cameraroll";
        }
        public override string StorageFolderName => "Flickr";
    }
    /// <summary>
    /// Value type of the WebAlbum picture-id map: the remote photo id, its local publish date and
    /// whether it was ever downloaded back.
    /// </summary>
    [ProtoContract]
    public sealed class FlickrPhotoInfo
    {
        [ProtoMember(1)]
        public string PhotoId;
        [ProtoMember(2)]
        public DateTime LocalPublishedDate;
        [ProtoMember(3)]
        public bool WasDownloadedFromFlickrAtLeastOnce;
    }
}
