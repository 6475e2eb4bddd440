/*
 * SmugMug web album, which links the same way as the Google album through the shared FlickrSetUrl
 * field.
 */
using ProtoBuf;
using System;
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;
using uCoreServices.TreeView;

namespace uStorage.Data
{
    [ProtoContract]
    public sealed class SmugMugAlbum : WebAlbum, ITreeNode
    {
        internal SmugMugAlbum() { }
        public override SpecialEffect GetEffectType() => SpecialEffect.Album;
        public override string UserFriendlyURL() => PublishedTime == DateTime.MinValue ? uPhoto.TR.SharePhotos.Open_Photos : FlickrSetUrl;
        public override string URLToGo()
        {
            // Without a stored URL, it opens the SmugMug home page.
            return !string.IsNullOrEmpty(FlickrSetUrl) ? FlickrSetUrl : "https://smugmug.com";
        }
        public override string StorageFolderName => "SmugMug";
    }
}
