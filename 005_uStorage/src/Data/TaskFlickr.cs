/*
 * Serializable records for web album upload tasks. DBTask is the empty root. WebAlbumUploadTask
 * holds the shared state: target album id, picture id lists, set options and flags. The share
 * subclasses add resize and privacy settings, and the Google and SmugMug ones also add a flag for
 * incompatible formats. Each level numbers its members from 1, which protobuf-net keeps apart
 * through the ProtoInclude sub-messages.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace uStorage.Data
{
    [ProtoContract(SkipConstructor = true)]
    [ProtoInclude(100, typeof(WebAlbumUploadTask))]
    public abstract class DBTask
    {

    }

    [ProtoContract(SkipConstructor = true)]
    [ProtoInclude(100, typeof(TaskFlickrShare))]
    [ProtoInclude(101, typeof(TaskGoogleShare))]
    [ProtoInclude(102, typeof(TaskSmugMugShare))]
    [ProtoInclude(103, typeof(TaskFlickrSync))]
    [ProtoInclude(104, typeof(TaskGoogleSync))]
    public abstract class WebAlbumUploadTask : DBTask
    {
        [ProtoMember(1)] public int WebAlbumId;

        [ProtoMember(2)] public List<int> AllPictures;

        [ProtoMember(3)] public List<int> PicturesToUpload;

        [ProtoMember(4)] public bool NoSet;

        [ProtoMember(5)] public string FlickAlbumName;

        /// <summary>
        /// The initializer is skipped on loading, so an empty list saved earlier comes back null.
        /// </summary>
        [ProtoMember(6)] public List<string> PicturesToPutInSet = new List<string>();

        [ProtoMember(7)] public bool Running;

        [ProtoMember(8)] public bool RAWPresent;

        /// <summary>
        /// Looks the album up by id on the given executor on each call; null when that object is
        /// not a WebAlbum.
        /// </summary>
        public WebAlbum GetAlbum(InstanceExecutor executor)
        {
            return executor.Obj(WebAlbumId) as WebAlbum;
        }
    }

    [ProtoContract(SkipConstructor = true)]
    public sealed class TaskFlickrShare : WebAlbumUploadTask
    {
        [ProtoMember(1)] public FlickrUploadResize Resize;

        [ProtoMember(2)] public FlickrUploadPrivacy Privacy;
    }

    [ProtoContract(SkipConstructor = true)]
    public sealed class TaskGoogleShare : WebAlbumUploadTask
    {
        [ProtoMember(1)] public FlickrUploadResize Resize;

        [ProtoMember(2)] public FlickrUploadPrivacy Privacy;

        [ProtoMember(3)] public bool GoogleIncompatibleFormatsPresent;
    }

    [ProtoContract(SkipConstructor = true)]
    public sealed class TaskSmugMugShare : WebAlbumUploadTask
    {
        [ProtoMember(1)] public FlickrUploadResize Resize;

        [ProtoMember(2)] public FlickrUploadPrivacy Privacy;

        [ProtoMember(3)] public bool IncompatibleFormatsPresent;
    }
}
