/*
 * Uploads the pictures queued on a web-album upload task to a Google Photos album, creating the
 * album first when it has no remote id yet. Start drains the task's PicturesToUpload list front to
 * back, records each returned media id against the local picture id, and publishes progress and
 * completion notifications. Stop only raises a flag that the loop checks before each picture. The
 * static helpers handle removing a photo through a Flickr client and uploading one picture stream,
 * scaling it down first when the resize setting or the GIF format calls for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FlickrNet;
using GraphicProcessor;
using GraphicProcessor.Commands;
using Calretec.BusinessLogic.Extensions;
using Calretec.BusinessLogic.GooglePhotos;
using Calretec.BusinessLogic.Notifications;
using uCoreServices;
using uCoreServices.Enumerations;
using uCoreServices.FAL;
using uCoreServices.Logger;
using uStorage;
using uStorage.Data;
using static uStorage.DB;

namespace Calretec.BusinessLogic.TaskScheduler.GoogleTaskPerformer
{
    /// <summary>
    /// Runs one TaskGoogleShare, which Start treats as a WebAlbumUploadTask; album state lives on
    /// the object that GetAlbum returns from the executor.
    /// </summary>
    public class GoogleTaskPerformer : TaskPerformerBase<TaskGoogleShare>
    {
        /// <summary>
        /// Set by Stop and read only at the top of each upload iteration, so a picture already
        /// being sent finishes before the loop exits.
        /// </summary>
        bool threadStopped;

        public GoogleTaskPerformer(TaskGoogleShare task) : base(task)
        {
        }

        public override void Start()
        {
            var task = Task as WebAlbumUploadTask;
            task.Running = true;
            // Clears the retry mark and links the album to this task before any work starts, so
            // only a failure path below sets the retry mark again.
            task.GetAlbum(DBInstance.Executor).HaveToRetry = false;
            (Task as WebAlbumUploadTask).GetAlbum(DBInstance.Executor).Task = Task;

            // The first progress message reports 1 of 1 left as a placeholder, because the real
            // counts are only reported after the first upload.
            Messages.Instance.Publish(new Notification_WebAlbumUploading()
            {
                Total = 1,
                Left = 1,
                Status = "Preparing...",
                Album = (Task as WebAlbumUploadTask).GetAlbum(DBInstance.Executor) as GoogleAlbum
            });

            // Uses the first stored Google account with read-write task permission; other account
            // kinds are skipped.
            WebAccountGoogle ar = DBInstance.Executor.WebAccounts_Get()
                .Where(x => x is WebAccountGoogle && x.HasTaskReadwritePermission())
                .FirstOrDefault() as WebAccountGoogle;
            // With no usable account, the album is marked for retry, unlinked from the task and
            // announced as complete, so the scheduler treats this run as finished.
            if (ar == null)
            {
                (Task as WebAlbumUploadTask).GetAlbum(DBInstance.Executor).HaveToRetry = true;
                (Task as WebAlbumUploadTask).GetAlbum(DBInstance.Executor).Task = null;
                (Task as WebAlbumUploadTask).Running = false;
                Messages.Instance.Publish(new Notification_WebAlbumUploadComplete { Album = (Task as WebAlbumUploadTask).GetAlbum(DBInstance.Executor) as GoogleAlbum });
                Completed = true;
                return;
            }
            // An empty access token ends the run here without marking it complete or publishing a
            // notification.
            if (string.IsNullOrEmpty(ar.Token.access_token))
                return;

            var api = new GooglePhotosAPI(ar);
            var failedPictures = new List<int>();
            // An empty FlickrSetId means no remote album exists yet, so one is created and its id
            // and URL are stored on the album.
            if (string.IsNullOrEmpty(((Task as WebAlbumUploadTask)).GetAlbum(DBInstance.Executor).FlickrSetId))
            {
                try
                {
                    // The album is created as private whenever the privacy setting is not the
                    // enum's default value.
                    var album = api.CreateAlbum(task.FlickAlbumName, string.Empty, Task.Privacy != default(FlickrUploadPrivacy));
                    (Task as WebAlbumUploadTask).GetAlbum(DBInstance.Executor).FlickrSetId = album.Id;
                    (Task as WebAlbumUploadTask).GetAlbum(DBInstance.Executor).FlickrSetUrl = album.productUrl;
                }
                catch (System.Exception ex)
                {
                    (Task as WebAlbumUploadTask).GetAlbum(DBInstance.Executor).LastUpdatedTime = DateTime.Now;
                    (Task as WebAlbumUploadTask).GetAlbum(DBInstance.Executor).PublishedTime = DateTime.Now;
                    (Task as WebAlbumUploadTask).GetAlbum(DBInstance.Executor).UserScreenname = ar.email;
                    (Task as WebAlbumUploadTask).GetAlbum(DBInstance.Executor).UserFullname = ar.name;
                    (Task as WebAlbumUploadTask).GetAlbum(DBInstance.Executor).HaveToRetry = true;
                    (Task as WebAlbumUploadTask).GetAlbum(DBInstance.Executor).Task = null;
                    (Task as WebAlbumUploadTask).Running = false;
                    // A failed album creation still fills the publish fields, then marks the album
                    // for retry and ends the run, since no picture can be uploaded without a set
                    // id.
                    Completed = true;

                    Messages.Instance.Publish(new Notification_WebAlbumUploadComplete { Album = (Task as WebAlbumUploadTask).GetAlbum(DBInstance.Executor) as GoogleAlbum });

                    Logger.Append("G Photo API Exception:" + ex.ToString());
                    return;
                }
            }
            // The queue is consumed from index 0, so a restarted run continues with whatever is
            // still queued.
            while ((Task as WebAlbumUploadTask).PicturesToUpload.Count > 0)
            {
                if (threadStopped)
                    return;

                (Task as WebAlbumUploadTask).GetAlbum(DBInstance.Executor).Task = Task;

                // Reads the picture under a read session; an id that no longer resolves to a
                // PictureFile is dropped from the queue without counting as a failure.
                var fileId = (Task as WebAlbumUploadTask).PicturesToUpload[0];
                PictureFile pictureFile = null;
                using (var gate = new DBSessionRead(DBInstance))
                    pictureFile = DBInstance.Executor.ObjectNullable(fileId) as PictureFile;

                if (pictureFile == null)
                {
                    (Task as WebAlbumUploadTask).PicturesToUpload.RemoveAt(0);
                    continue;
                }

                // The picture is removed from the queue whether or not the upload succeeded, and
                // failures are only gathered in failedPictures to set the retry mark at the end.
                var photo = (api.UploadPhoto(pictureFile, Task.Privacy, Task.Resize, null, (Task as WebAlbumUploadTask).GetAlbum(DBInstance.Executor).FlickrSetId) as LocalPhotoInfoAdapter).info;
                (Task as WebAlbumUploadTask).PicturesToUpload.RemoveAt(0);

                if (photo == null)
                {
                    failedPictures.Add(fileId);
                    continue;
                }

                // The local published date drops the millisecond part of CachedAt; for example
                // 10:15:30.482 becomes 10:15:30.000.
                var photoid = photo.Id;

                (Task as WebAlbumUploadTask).GetAlbum(DBInstance.Executor).MapPictureIdToFlickrPhotoId.Add(fileId,
                    new FlickrPhotoInfo()
                    {
                        PhotoId = photoid,
                        LocalPublishedDate = photo.CachedAt.AddMilliseconds(-photo.CachedAt.Millisecond)
                    });

                // Left counts the pictures still queued, so with 10 pictures in total and 3
                // uploaded this reports Total 10 and Left 7.
                Messages.Instance.Publish(new Notification_WebAlbumUploading()
                {
                    Total = (Task as WebAlbumUploadTask).AllPictures.Count,
                    Left = (Task as WebAlbumUploadTask).PicturesToUpload.Count,
                    Status = "Preparing...",
                    Album = (Task as WebAlbumUploadTask).GetAlbum(DBInstance.Executor) as GoogleAlbum
                });

                // Checks the token after each picture so that a long queue keeps a valid token for
                // the next request.
                api.ValidateToken();
            }

            (Task as WebAlbumUploadTask).GetAlbum(DBInstance.Executor).LastUpdatedTime = DateTime.Now;
            (Task as WebAlbumUploadTask).GetAlbum(DBInstance.Executor).PublishedTime = DateTime.Now;
            (Task as WebAlbumUploadTask).GetAlbum(DBInstance.Executor).UserScreenname = ar.email;
            (Task as WebAlbumUploadTask).GetAlbum(DBInstance.Executor).UserFullname = ar.name;
            (Task as WebAlbumUploadTask).GetAlbum(DBInstance.Executor).Task = null;
            (Task as WebAlbumUploadTask).Running = false;
            (Task as WebAlbumUploadTask).GetAlbum(DBInstance.Executor).HaveToRetry = failedPictures.Count > 0;

            // The album stays marked for retry when at least one upload returned no photo.
            Messages.Instance.Publish(new Notification_WebAlbumUploadComplete { Album = (Task as WebAlbumUploadTask).GetAlbum(DBInstance.Executor) as GoogleAlbum });
            Completed = true;
        }

        /// <summary>
        /// Does not interrupt Start; the loop returns at its next check and leaves the rest of the
        /// queue in place.
        /// </summary>
        public override void Stop()
        {
            threadStopped = true;
        }

        /// <summary>
        /// Returns false and logs the exception instead of throwing when the Flickr delete call
        /// fails.
        /// </summary>
        internal static bool DeletePhoto(string photoId, Flickr flickr)
        {
            try
            {
                flickr.PhotosDelete(photoId);
            }
            catch (System.Exception ex)
            {
                var message = "Error while PhotosDelete in Flickr (photoId:" +
                    photoId + ")" + ex.ToString();
                Logger.Append(message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns null when the picture or set id is missing, when resizing fails, or when the
        /// upload throws; each case is logged.
        /// </summary>
        internal static MediaItem UploadPicture(PictureFile pictureFile, 
            FlickrUploadPrivacy privacy, FlickrUploadResize resize, GooglePhotosAPI api, string setId)
        {
            if (pictureFile == null)
            {
                var message = "FlickrUploadPicture(): pictureFile == null";
                Logger.Append(message);
                return null;
            }
            if (string.IsNullOrEmpty(setId))
            {
                var message = "FlickrUploadPicture(): setId is null or empty";
                Logger.Append(message);
                return null;
            }

            System.IO.Stream resultStream = null;
            // Only Large, Medium or any GIF goes through the resize branch; every other picture is
            // uploaded from its original file stream.
            if ((resize == FlickrUploadResize.Large || resize == FlickrUploadResize.Medium) ||
                pictureFile.PictureFormat == BinaryFormat.Gif)
            {
                // Large caps the longer side at 1024 pixels and every other setting that reaches
                // here at 3060.
                var scaleTo = resize == FlickrUploadResize.Large ? 1024 : 3060;

                // A GIF caps at its own longer side, so its scale is 1 and it keeps its size while
                // still going through the resize command.
                if (pictureFile.PictureFormat == BinaryFormat.Gif)
                    scaleTo = Math.Max(pictureFile.MetaDataArray.Width, pictureFile.MetaDataArray.Height);

                if (pictureFile.MetaDataArray.Width > scaleTo ||
                    pictureFile.MetaDataArray.Height > scaleTo ||
                    pictureFile.PictureFormat == BinaryFormat.Gif)
                {
                    // Scales by the longer side; for example 4000x3000 with a 1024 cap gives a
                    // scale of 0.256 and a target of 1024x768.
                    var scale = pictureFile.MetaDataArray.Width > pictureFile.MetaDataArray.Height ?
                        (float)scaleTo / pictureFile.MetaDataArray.Width :
                        (float)scaleTo / pictureFile.MetaDataArray.Height;
                    var size = new System.Drawing.Size(
                        Convert.ToInt32(pictureFile.MetaDataArray.Width * scale),
                        Convert.ToInt32(pictureFile.MetaDataArray.Height * scale));
                    var cmd = new GraphicCmd_WICResize()
                    {
                        SourceFilePath = DBInstance.Executor.Pic_FullFilePath(pictureFile),
                        TargetSize = size,
                        Scale = scale
                    };
                    cmd.Execute();

                    // A failed resize aborts the upload instead of falling back to the original
                    // file.
                    if (cmd.Result != GraphicProcessor.Commands.ResultCode.Success)
                    {
                        Logger.Append("При сжатии файла возникла ошибка:" + cmd.Result.ToString());
                        return null;
                    }
                    resultStream = cmd.TargetStream;
                }
                else
                    resultStream = FAL.GetFileStream(new FileInfoExt(DBInstance.Executor.Pic_FullFilePath(pictureFile)));
            }
            else
                resultStream = FAL.GetFileStream(new FileInfoExt(DBInstance.Executor.Pic_FullFilePath(pictureFile)));

            MediaItem photo = null;

            // Rewinds the stream so the upload reads from the start, because the resize command
            // may leave its output stream positioned at the end.
            resultStream.Seek(0, System.IO.SeekOrigin.Begin);
            try
            {
                // An exception here is logged and photo stays null, which the caller sees as a
                // failed picture.
                photo = api.UploadMediaItem(pictureFile.Name, 
                    resultStream, setId);
            }
            catch (System.Exception ex)
            {
                Logger.Append(string.Format("Ошика при попытке передачи файла на сервер Flickr:\n" +
                    "filename:{0};\n" +
                    "exception:{1};\n", DBInstance.Executor.Pic_FullFilePath(pictureFile),
                        ex.ToString())
                        );
            }
            // The stream is closed after both a successful and a failed upload.
            resultStream.Close();
            return photo;
        }
    }
}
