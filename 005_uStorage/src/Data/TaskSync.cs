using ProtoBuf;

namespace uStorage.Data
{
    /// <summary>
    /// Two-way sync of an uploaded Flickr album with its set; the task scheduler runs the plan.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public sealed class TaskFlickrSync : WebAlbumUploadTask
    {
        internal TaskFlickrSync() { }

        public TaskFlickrSync(FlickrAlbum album)
        {
            WebAlbumId = album.ObjID;
        }
    }

    /// <summary>
    /// Two-way sync of an uploaded Google Photos album; the task scheduler runs the plan.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public sealed class TaskGoogleSync : WebAlbumUploadTask
    {
        internal TaskGoogleSync() { }

        public TaskGoogleSync(GoogleAlbum album)
        {
            WebAlbumId = album.ObjID;
        }
    }
}
