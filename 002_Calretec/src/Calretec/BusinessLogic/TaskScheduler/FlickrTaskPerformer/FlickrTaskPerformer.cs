/*
 * Uploads an album's queued pictures to Flickr and, when needed, creates a Flickr set for them.
 * Start drains Task.PicturesToUpload through UploadPicture, records each resulting Flickr photo id
 * in the album's MapPictureIdToFlickrPhotoId, then creates the set and moves the queued photo ids
 * into it. Progress and the final result are published on Messages.Instance, and every exit path
 * that ends the run sets Completed. Stop only raises a flag that the two loops check between
 * items. The static helpers UploadPicture, DeletePhoto and DownloadPhoto log Flickr exceptions and
 * report failure as false or null instead of throwing.
 */
namespace Calretec.BusinessLogic.TaskScheduler.FlickrTaskPerformer {
    using FlickrNet;
    using uStorage.Data;
    using uStorage;
    using static uStorage.DB;
    using uCoreServices.Enumerations;
    using uCoreServices.FAL;
    using System;
    using System.IO;
    using System.Linq;
    using System.Collections.Generic;
    using uCoreServices.Logger;
    using uCoreServices.Server;
    using GraphicProcessor.Commands;

#nullable disable
    public class FlickrTaskPerformer : TaskPerformerBase<TaskFlickrShare> {
        /// <summary>
        /// Set only by Stop; both loops in Start check it at the top of each iteration and return
        /// at once, leaving the unprocessed ids in Task's queues and not setting Completed.
        /// </summary>
        bool completed = false;

        public FlickrTaskPerformer(TaskFlickrShare task) : base(task) {
        }

        public override void Start() {
            Task.Running = true;
            Task.GetAlbum(DBInstance.Executor).HaveToRetry = false;
            Task.GetAlbum(DBInstance.Executor).Task = Task;
            Messages.Instance.Publish(new Notifications.Notification_WebAlbumUploading { 
                Total = 1,
                Left = 1,
                Status = "Authorizing...",
                Album = (FlickrAlbum)Task.GetAlbum(DBInstance.Executor),
            });
            WebAccountFlickr account = null;
            // Uses the first stored web account that is a WebAccountFlickr; any further Flickr
            // accounts are ignored.
            foreach (WebAccount acc in DBInstance.Executor.WebAccounts_Get().Where(_ => _ is WebAccountFlickr)) {
                account = acc as WebAccountFlickr;
                break;
            }
            // Without a Flickr account the run ends before any upload: the album is flagged
            // HaveToRetry, detached from the task, and a completion notification is sent.
            if (account == null) {
                Task.GetAlbum(DBInstance.Executor).HaveToRetry = true;
                Task.GetAlbum(DBInstance.Executor).Task = null;
                Task.Running = false;
                Messages.Instance.Publish(new Notifications.Notification_WebAlbumUploadComplete() {
                    Album = (FlickrAlbum)Task.GetAlbum(DBInstance.Executor),
                });
                this.Completed = true;
                return;
            }
            // The client is built from the two lookup keys together with the account's OAuth
            // access token and secret, so calls are made on behalf of that account.
            Flickr flickr = new Flickr(LookupKeys.LookupKey1, LookupKeys.LookupKey2) {
                OAuthAccessToken = account.Token,
                OAuthAccessTokenSecret = account.TokenSecret,
            };

            Photoset set;
            PhotoInfo upInfo;
            int upPicId;
            PictureFile upPic;
            string flickrPicId;
            List<int> photosToRemove = new List<int>();
            int coverId;
            string upSetId;
            DBSessionRead session;
            Logger.Append($"Got [{Task.PicturesToUpload.Count}] pictures to upload. NoSet: [{Task.NoSet}]. Resize: [{Task.Resize}]");

            // The queue is consumed from its head, so each picture id leaves Task.PicturesToUpload
            // as soon as it is handled and a stopped run keeps only the ids that have not been
            // handled yet.
            while (Task.PicturesToUpload.Count > 0) {
                if (this.completed)
                    return;
                upPicId = Task.PicturesToUpload[0];
                upPic = null;
                // The read session is held only around the object lookup and is disposed in
                // finally even if the lookup throws.
                session = new DBSessionRead(DBInstance);
                try {
                    upPic = DBInstance.Executor.ObjectNullable(upPicId) as PictureFile;
                }
                finally {
                    session.Dispose();
                }

                // An id that no longer resolves to a PictureFile is dropped without counting as a
                // failure.
                if (upPic == null) {
                    Task.PicturesToUpload.RemoveAt(0);
                    continue;
                }

                Task.GetAlbum(DBInstance.Executor).Task = this.Task;
                upInfo = UploadPicture(upPic, Task.Privacy, Task.Resize, flickr, null);
                Task.PicturesToUpload.RemoveAt(0);
                // A failed upload is remembered in photosToRemove; the loop still goes on with the
                // remaining pictures so that every picture gets one attempt.
                if (upInfo == null) {
                    photosToRemove.Add(upPicId);
                    Logger.Append($"Picture skipped.");
                    continue;
                }

                Logger.Append($"Picture uploaded. PhotoId: [{upInfo.PhotoId}]");

                // The mapping is what later set creation reads; an id whose mapping already exists
                // would make Dictionary.Add throw.
                Task.GetAlbum(DBInstance.Executor).MapPictureIdToFlickrPhotoId.Add(upPicId, new FlickrPhotoInfo() { 
                    PhotoId = upInfo.PhotoId,
                    LocalPublishedDate = DateTime.Now,
                });
                if (!Task.NoSet)
                    Task.PicturesToPutInSet.Add(upInfo.PhotoId);

                Messages.Instance.Publish(new Notifications.Notification_WebAlbumUploading {
                    Total = Task.AllPictures.Count,
                    Left = Task.PicturesToUpload.Count,
                    Status = "Authorizing...",
                    Album = (FlickrAlbum)Task.GetAlbum(DBInstance.Executor),
                });
            }
            // Any failed picture ends the run here with HaveToRetry set, before any set is
            // created; pictures uploaded in this pass keep their mapping entries and their ids
            // stay in PicturesToPutInSet.
            if (photosToRemove.Count > 0) {
                Task.GetAlbum(DBInstance.Executor).LastUpdatedTime = DateTime.Now;
                Task.GetAlbum(DBInstance.Executor).PublishedTime = DateTime.Now;
                Task.GetAlbum(DBInstance.Executor).UserScreenname = account.Username;
                Task.GetAlbum(DBInstance.Executor).UserFullname = account.FullName;
                Task.GetAlbum(DBInstance.Executor).HaveToRetry = true;
                Task.GetAlbum(DBInstance.Executor).Task = null;
                Task.Running = false;
                Messages.Instance.Publish(new Notifications.Notification_WebAlbumUploadComplete() {
                    Album = (FlickrAlbum)Task.GetAlbum(DBInstance.Executor),
                });
                this.Completed = true;
                return;
            }

            // A set is created only when the album has no set id yet and the task asks for one;
            // otherwise this whole block is skipped and PicturesToPutInSet is left as it is.
            if (string.IsNullOrEmpty(Task.GetAlbum(DBInstance.Executor).FlickrSetId) && !Task.NoSet) {
                // A new set needs a primary photo. It defaults to the first picture in
                // AllPictures that is mapped, and is replaced by the album cover
                // when the cover was uploaded.
                upSetId = Task.AllPictures
                    .Where(_ => Task.GetAlbum(DBInstance.Executor).MapPictureIdToFlickrPhotoId.ContainsKey(_))
                    .Select(_ => Task.GetAlbum(DBInstance.Executor).MapPictureIdToFlickrPhotoId[_].PhotoId)
                    .FirstOrDefault();

                // If the cover picture has a mapping it replaces the default primary. For example,
                // with AllPictures [5, 7, 9], mapped ids 7 and 9 and cover 9, the primary starts
                // as 7's photo id and ends as 9's.
                coverId = Task.GetAlbum(DBInstance.Executor).GetCoverFileId();
                if (Task.GetAlbum(DBInstance.Executor).MapPictureIdToFlickrPhotoId.ContainsKey(coverId))
                    upSetId = Task.GetAlbum(DBInstance.Executor).MapPictureIdToFlickrPhotoId[coverId].PhotoId;

                Messages.Instance.Publish(new Notifications.Notification_WebAlbumUploading {
                    Total = 100,
                    Left = 0,
                    Status = "Creating set...",
                    Marqueue = true,
                    Album = (FlickrAlbum)Task.GetAlbum(DBInstance.Executor),
                });


                // If creation throws, the run ends with HaveToRetry set and the album keeps an
                // empty FlickrSetId, so a later run reaches this branch again.
                set = null;
                try {
                    set = flickr.PhotosetsCreate(
                        Task.FlickAlbumName,
                        Task.GetAlbum(DBInstance.Executor).GetDescription(),
                        upSetId);
                }
                catch(Exception ex) {
                    Logger.Append($"Create album [{Task.FlickAlbumName}] failed: {ex.ToString()}");
                    Task.GetAlbum(DBInstance.Executor).LastUpdatedTime = DateTime.Now;
                    Task.GetAlbum(DBInstance.Executor).PublishedTime = DateTime.Now;
                    Task.GetAlbum(DBInstance.Executor).UserScreenname = account.Username;
                    Task.GetAlbum(DBInstance.Executor).UserFullname = account.FullName;
                    Task.GetAlbum(DBInstance.Executor).HaveToRetry = true;
                    Task.GetAlbum(DBInstance.Executor).Task = null;
                    Task.Running = false;
                    Messages.Instance.Publish(new Notifications.Notification_WebAlbumUploadComplete() {
                        Album = (FlickrAlbum)Task.GetAlbum(DBInstance.Executor),
                    });
                    this.Completed = true;
                    return;
                }

                Task.GetAlbum(DBInstance.Executor).FlickrSetId = set.PhotosetId;
                Task.GetAlbum(DBInstance.Executor).FlickrSetUrl = set.Url;
                // Flickr puts the primary photo into the set when it creates it, so that id is
                // taken off the queue before the remaining ids are added.
                Task.PicturesToPutInSet.Remove(upSetId);


                while (Task.PicturesToPutInSet.Count > 0) {
                    if (this.completed)
                        return;
                    // Each id is removed only after PhotosetsAddPhoto succeeds; on an exception
                    // the same head entry is used on the next iteration.
                    flickrPicId = Task.PicturesToPutInSet[0];
                    try {
                        flickr.PhotosetsAddPhoto(set.PhotosetId, flickrPicId);
                    }
                    catch (Exception ex) {
                        Logger.Append($"Photo [{flickrPicId}] cannot be add to set [{set.PhotosetId}]: {ex.ToString()}");
                        continue;
                    }
                    Task.PicturesToPutInSet.RemoveAt(0);
                }
            }
            
            // The success path stamps both times with the current time and records the account's
            // names. Unlike the failure paths, it leaves HaveToRetry false, as it was set at the
            // start.
            Task.GetAlbum(DBInstance.Executor).LastUpdatedTime = DateTime.Now;
            Task.GetAlbum(DBInstance.Executor).PublishedTime = DateTime.Now;
            Task.GetAlbum(DBInstance.Executor).UserScreenname = account.Username;
            Task.GetAlbum(DBInstance.Executor).UserFullname = account.FullName;
            Task.GetAlbum(DBInstance.Executor).Task = null;
            Messages.Instance.Publish(new Notifications.Notification_WebAlbumUploadComplete() {
                Album = (FlickrAlbum)Task.GetAlbum(DBInstance.Executor),
            });
            this.Completed = true;
        }

        /// <summary>
        /// Stop does not wait; Start notices the flag at the next loop iteration.
        /// </summary>
        public override void Stop() {
            this.completed = true;
        }


        /// <summary>
        /// Returns true only when PhotosDelete completes without an exception; any exception is
        /// logged and becomes false.
        /// </summary>
        internal static bool DeletePhoto(string photoId, Flickr flickr) {
            try {
                flickr.PhotosDelete(photoId);
            }
            catch (Exception ex) {
                Logger.Append($"Photo [{photoId}] cannot be deleted from Flickr: {ex.ToString()}.");
                return false;
            }
            return true;
        }
        /// <summary>
        /// An empty photoId uploads a new photo, while a non-empty one replaces the image of that
        /// existing Flickr photo. The result is the photo's info, or null when resizing, the upload
        /// or the info lookup fails.
        /// </summary>
        internal static PhotoInfo UploadPicture(PictureFile pic, FlickrUploadPrivacy privacy, FlickrUploadResize resize, Flickr flickr, string photoId) {
            int i;
            Stream fileStream = null;
            List<string> keywords;
            int longestSide;
            // Raw pictures are always re-encoded through the resize command, even when Original is
            // requested.
            bool compressionRequired = pic.PictureFormat == BinaryFormat.Raw;
            if (resize == FlickrUploadResize.Original && !compressionRequired)
                fileStream = FAL.GetFileStream(new FileInfoExt(DBInstance.Executor.Pic_FullFilePath(pic)));
            else {
                // For example, with Standard1024 a 4000x3000 picture has its wider side scaled,
                // giving ratio 1024/4000 = 0.256 and a 1024x768 target. Any other resize value
                // caps at 3060, so a 2000x1500 picture is sent from its file unchanged.
                longestSide = resize == FlickrUploadResize.Standard1024 ? 1024 : 3060;
                if (compressionRequired)
                    longestSide = Math.Max(pic.MetaDataArray.Width, pic.MetaDataArray.Height);
                if (pic.MetaDataArray.Width > longestSide || pic.MetaDataArray.Height > longestSide || compressionRequired) {
                    float ratio = pic.MetaDataArray.Width > pic.MetaDataArray.Height ? (float)longestSide / (float)pic.MetaDataArray.Width : (float)longestSide / (float)pic.MetaDataArray.Height;
                    System.Drawing.Size s = new System.Drawing.Size(Convert.ToInt32(pic.MetaDataArray.Width * ratio), Convert.ToInt32(pic.MetaDataArray.Height * ratio));
                    GraphicProcessor.GraphicCmd_WICResize cmd = new GraphicProcessor.GraphicCmd_WICResize() {
                        SourceFilePath = DBInstance.Executor.Pic_FullFilePath(pic),
                        TargetSize = s,
                        Scale = ratio,
                    };
                    cmd.Execute();
                    if (cmd.Result != ResultCode.Success) {
                        // The upload stream is only assigned after a successful resize, so a
                        // failed command returns null without any upload taking place.
                        fileStream?.Close();
                        return null;
                    }
                    fileStream = cmd.TargetStream;
                }
                else
                    fileStream = FAL.GetFileStream(new FileInfoExt(DBInstance.Executor.Pic_FullFilePath(pic)));
            }
                

            keywords = pic.GetKeywords().ToList();
            // Keywords are joined with spaces below, so a keyword that still contains a space is
            // quoted to stay one tag. For example, "New York" becomes "\"New York\"".
            for (i = 0; i < keywords.Count; i++) {
                keywords[i] = keywords[i].Trim();
                if (keywords[i].Contains(' '))
                    keywords[i] = $"\"{keywords[i]}\"";
            }
            

            // Shared sets all three flags. FriendsOnly sets only friend, FamilyOnly sets only
            // family, and PrivateToFriendsAndFamily sets both but not public. Any other privacy
            // value leaves all three false.
            bool isPublic = privacy == FlickrUploadPrivacy.Shared;
            bool isFriend = privacy == FlickrUploadPrivacy.Shared || privacy == FlickrUploadPrivacy.FriendsOnly || privacy == FlickrUploadPrivacy.PrivateToFriendsAndFamily;
            bool isFamily = privacy == FlickrUploadPrivacy.Shared || privacy == FlickrUploadPrivacy.FamilyOnly || privacy == FlickrUploadPrivacy.PrivateToFriendsAndFamily;
            PhotoInfo ret = null;
            if (string.IsNullOrEmpty(photoId)) {
                try {
                    // The photo is marked content type photo, safety level safe, and hidden from
                    // search regardless of the privacy flags; the title and description fields
                    // both receive the picture name.
                    photoId = flickr.UploadPicture(
                        fileStream,
                        pic.Name, 
                        pic.Name, 
                        pic.GetDescription(), 
                        String.Join(" ", keywords.ToArray()), 
                        isPublic,
                        isFamily, 
                        isFriend,
                        ContentType.Photo,
                        SafetyLevel.Safe,
                        HiddenFromSearch.Hidden);
                }
                catch (Exception ex) {
                    Logger.Append($"File [{DBInstance.Executor.Pic_FullFilePath(pic)}] cannot be uploaded: {ex.ToString()}");
                }
            }
            else {
                try {
                    flickr.ReplacePicture(
                        fileStream,
                        pic.Name,
                        photoId);
                }
                catch (Exception ex) {
                    Logger.Append($"File [{DBInstance.Executor.Pic_FullFilePath(pic)}] cannot be replaced: {ex.ToString()}");
                }
            }
            // The info lookup runs even after a failed upload or replace, using whatever photoId
            // holds; its own failure is logged and leaves ret null.
            try {
                ret = flickr.PhotosGetInfo(photoId);
            }
            catch (Exception ex) {
                Logger.Append($"Photo [{photoId}] cannot get info from Flickr: {ex.ToString()}");
            }
            fileStream.Close();

            return ret;
        }


        

        /// <summary>
        /// The photo's info is fetched first because the download source is its OriginalUrl; a
        /// failure there returns false before any local file is touched.
        /// </summary>
        internal static bool DownloadPhoto(string filePath, string photoId, FlickrNet.Flickr flickr) {
            PhotoInfo info = null;
            try {
                info = flickr.PhotosGetInfo(photoId);
            }
            catch (Exception ex) {
                Logger.Append($"Photo [{photoId}] cannot be downloaded from Flickr: {ex.ToString()}.");
                return false;
            }

            // FileMode.Create creates the file or truncates an existing one at filePath, and
            // FileShare.None keeps other handles out while the download writes.
            FileStream stream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None);
            FileDownloader downloader = new FileDownloader();
            try {
                downloader.DownloadSync(
                    info.OriginalUrl,
                    stream, null, null);
            }
            catch {
                stream.Close();
                return false;
            }
            stream.Close();

            return true;
        }
    }
}
