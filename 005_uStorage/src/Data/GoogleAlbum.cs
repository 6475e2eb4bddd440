/*
 * Google Photos web album and its album set node.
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
    public sealed class GoogleAlbum : WebAlbum, ITreeNode
    {
        internal GoogleAlbum() { }
        public override SpecialEffect GetEffectType() => SpecialEffect.Album;
        /// <summary>
        /// Unlike the Flickr version, this never returns null. An unpublished album (PublishedTime
        /// is MinValue) gives the localized photos text, and a published one gives its stored
        /// FlickrSetUrl.
        /// </summary>
        public override string UserFriendlyURL() => PublishedTime == DateTime.MinValue ? uPhoto.TR.SharePhotos.Open_Photos : FlickrSetUrl;
        public override string URLToGo()
        {
            // Without a stored URL, it opens the Google Photos home page.
            return !string.IsNullOrEmpty(FlickrSetUrl) ? FlickrSetUrl : "https://photos.google.com";
        }
        public override string StorageFolderName => "Google";
    }
    [ProtoContract]
    public sealed class GoogleAlbumsSet : QueryAlbum, ITreeNodeItemsCount
    {
        public GoogleAlbumsSet()
        {
            Type = AlbumType.FlickrAlbumsSet;
        }
    }
}
