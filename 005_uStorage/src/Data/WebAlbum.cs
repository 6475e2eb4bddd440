/*
 * Abstract base for albums uploaded to a web service. It stores the upload task, the resize and
 * privacy choices, the publish and update times, the account names and the remote set id and URL,
 * and maps each picture id to its remote photo record. Subtypes decide the link texts and the
 * storage folder name.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace uStorage.Data
{
    /// <summary>
    /// Subtype tags 101-103 identify the service when an album is stored, and they must not change.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(101, typeof(FlickrAlbum))]
    [ProtoInclude(102, typeof(GoogleAlbum))]
    [ProtoInclude(103, typeof(SmugMugAlbum))]
    public abstract class WebAlbum : PictureFileParent
    {
        [ProtoMember(1)]
        public WebAlbumUploadTask Task;
        [ProtoMember(2)]
        public Dictionary<int, FlickrPhotoInfo> MapPictureIdToFlickrPhotoId = new Dictionary<int, FlickrPhotoInfo>();
        [ProtoMember(3)]
        public bool HaveToRetry;
        [ProtoMember(4)]
        public bool NoSet;
        [ProtoMember(5)]
        public DateTime PublishedTime;
        [ProtoMember(6)]
        public DateTime LastUpdatedTime;
        [ProtoMember(7)]
        public string UserFullname;
        [ProtoMember(8)]
        public string UserScreenname;
        [ProtoMember(9)]
        public string FlickrSetId;
        [ProtoMember(10)]
        public string FlickrSetUrl;
        [ProtoMember(11)]
        public FlickrUploadResize Resize;
        [ProtoMember(12)]
        public FlickrUploadPrivacy Privacy;
        /// <summary>
        /// Runtime flag only; it is not stored, so every loaded album starts with it set to false.
        /// </summary>
        [ProtoIgnore]
        public bool IsSynchronizing;
        protected WebAlbum() { }
        public abstract string UserFriendlyURL();
        public abstract string URLToGo();
        public abstract string StorageFolderName { get; }
    }
}
