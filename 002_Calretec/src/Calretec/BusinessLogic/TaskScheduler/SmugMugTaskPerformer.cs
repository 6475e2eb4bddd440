/*
 * Runs a SmugMug share task. Start signs in with the stored SmugMug web account, then finds or
 * creates the target album, then uploads the task's pictures one at a time. It records each
 * returned image URI on the album and publishes progress and completion notifications. The album
 * is reached through Task.GetAlbum(DBInstance.Executor) at each use, and its Task, HaveToRetry and
 * timestamp fields carry the outcome. Stop only raises a flag that the upload loop checks between
 * pictures. NormalizeURL builds the name used to match an existing album, and
 * UploadPictureToSmugMug is a separate static upload path that can resize the picture first.
 */
using FlickrNet;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using uCoreServices.Enumerations;
using uCoreServices.FAL;
using uCoreServices.Logger;
using uStorage;
using uStorage.Data;
using static uStorage.DB;

namespace Calretec.BusinessLogic.TaskScheduler 
{
    public class SmugMugTaskPerformer : TaskPerformerBase<TaskSmugMugShare>
    {
        /// <summary>
        /// Set by Stop and read only at the top of each upload-loop pass, so an upload already in
        /// progress still finishes and the unprocessed IDs stay in PicturesToUpload.
        /// </summary>
        private bool stopRequested;

        public SmugMugTaskPerformer(TaskSmugMugShare task) : base(task)
        {
        }

        /// <summary>
        /// Declared async void, so callers cannot await it and learn the outcome through Completed
        /// and the published notifications.
        /// </summary>
        public override async void Start()
        {
            // Every exit below that sets Completed also clears Running and detaches Task from the
            // album.
            Task.Running = true;
            Task.GetAlbum(DBInstance.Executor).HaveToRetry = false;
            Task.GetAlbum(DBInstance.Executor).Task = Task;
            Messages.Instance.Publish(new Calretec.BusinessLogic.Notifications.Notification_WebAlbumUploading()
            {
                Total = 1,
                Left = 1,
                Status = uPhoto.TR.SharePhotos.Uploaded,
                Album = (SmugMugAlbum)Task.GetAlbum(DBInstance.Executor)
            });

            WebAccountSmugmug ws = (WebAccountSmugmug)DBInstance.Executor.WebAccounts_Get().FirstOrDefault(c => c is WebAccountSmugmug);
            // Without a SmugMug account, the album is flagged for retry and the task completes
            // without uploading anything.
            if (ws == null)
            {
                Task.GetAlbum(DBInstance.Executor).HaveToRetry = true;
                Task.GetAlbum(DBInstance.Executor).Task = null;
                Task.Running = false;
                Messages.Instance.Publish(new Calretec.BusinessLogic.Notifications.Notification_WebAlbumUploadComplete() { Album = (SmugMugAlbum)Task.GetAlbum(DBInstance.Executor) });
                Completed = true;
                return;
            }

            // An empty token ends the method here with Completed still false and Running still
            // true.
            if (String.IsNullOrEmpty(ws.Token))
                return;

            Smugger.OAuthCredentials authToken = new Smugger.OAuthCredentials(LookupKeys.LookupKey3,
                LookupKeys.LookupKey4, ws.Token, ws.TokenSecret);
            var smClient = new Smugger.SmugMugClient(authToken);

            var uploader = new SmugMugUploadApi(ws);

            Smugger.User authedServiceUser = null;

            List<int> pictureNotUpload = new List<int>();

            try
            {
                // Any exception from authentication is swallowed, and it is then handled like a
                // null user below.
                authedServiceUser = await smClient.GetAuthenticatedUserAsync();
            }
            catch
            { }

            if (authedServiceUser == null)
            {
                Logger.Append("Unable get smugmug service user.");
                // Every pending picture counts as not uploaded, which leads to the block at the
                // end that sets HaveToRetry.
                pictureNotUpload.AddRange(Task.PicturesToUpload);
            }
            else
            { 
                // Cleared only when finding or creating the album throws; an album that already
                // has a FlickrSetId skips the lookup and stays ready.
                bool albumReady = true;

                //Find Node
                if (string.IsNullOrEmpty(Task.GetAlbum(DBInstance.Executor).FlickrSetId))
                {
                    // Started here and awaited where the folder is created, so a failure lands in
                    // the catch below.
                    var nodeID = smClient.GetDefaultNodeIDAsync(authedServiceUser);
                    try
                    {

                        var albums = await smClient.GetAlbumsAsync(authedServiceUser, int.MaxValue);
                        // Matching is done by comparing the last segment of an album's web URI with
                        // the normalized name, so a longer album name does not match.
                        string name = SmugMugTaskPerformer.NormalizeURL(Task.FlickAlbumName.Trim());
                        // Example: a task album named "My Trip!" normalizes to "MyTrip" and
                        // matches an album whose web URI ends in "/MyTrip/".
                        var fAlbum = albums.FirstOrDefault(item => item.WebUri.Segments.Last().TrimEnd('/') == name);
                        if (fAlbum == null)
                        {
                            // When nothing matches, a folder node with an album gallery is created
                            // under the default node, and its album URI becomes FlickrSetId.
                            var n = await smClient.CreateNodeAsync(Smugger.NodeType.Folder,
                                Task.FlickAlbumName, await nodeID, new Dictionary<string, string>() { { "HasAlbumGallery", "True" } });
                            var nodeURI = n.Uris.Album;
                            Task.GetAlbum(DBInstance.Executor).FlickrSetId = nodeURI.Uri;
                            Task.GetAlbum(DBInstance.Executor).FlickrSetUrl = n.WebUri.ToString();
                        }
                        else
                        {
                            Task.GetAlbum(DBInstance.Executor).FlickrSetId = fAlbum.Uri;
                            Task.GetAlbum(DBInstance.Executor).FlickrSetUrl = fAlbum.WebUri.ToString();
                        }

                    }
                    catch (Exception e)
                    {
                        Logger.Append("Error while finding album in FlickR:" + e.ToString());
                        albumReady = false;
                    }
                }

                if (albumReady)
                {
                    // The list is consumed from the front, and Left in each progress notification
                    // is the count still in it.
                    while (Task.PicturesToUpload.Count > 0)
                    {
                        if (stopRequested)
                        {
                            return;
                        }
                        int pid = Task.PicturesToUpload[0];



                        PictureFile pic = null;
                        using (DBSessionRead mm = new DBSessionRead(DBInstance))
                            pic = DBInstance.Executor.ObjectNullable(pid) as PictureFile;

                        // IDs that no longer resolve to a PictureFile are dropped without counting
                        // as failures, so they never cause a retry.
                        if (pic == null)
                        {
                            Task.PicturesToUpload.RemoveAt(0);
                            continue;
                        }

                        Task.GetAlbum(DBInstance.Executor).Task = Task;


                        // A null return, a result of another type, or a null Upload all count as a
                        // failed upload.
                        var uploadResult = (uploader.UploadPhoto(pic, Task.Privacy, Task.Resize, null, Task.GetAlbum(DBInstance.Executor).FlickrSetId) as SmugglerRemotePhoto)?.Upload;

                        // The ID is removed before the result is checked, so a failed picture is
                        // moved to pictureNotUpload and not tried again in this run.
                        Task.PicturesToUpload.RemoveAt(0);
                        if (uploadResult == null)
                        {
                            pictureNotUpload.Add(pid);
                            continue;
                        }

                        var imageID = uploadResult.ImageUri;

                        // Each uploaded picture ID is mapped to the SmugMug image URI, stored in
                        // the PhotoId field.
                        Task.GetAlbum(DBInstance.Executor).MapPictureIdToFlickrPhotoId.Add(pid, new FlickrPhotoInfo() { PhotoId = imageID, LocalPublishedDate = DateTime.MaxValue });
                        Messages.Instance.Publish(new Calretec.BusinessLogic.Notifications.Notification_WebAlbumUploading()
                        {
                            Total = Task.AllPictures.Count,
                            Left = Task.PicturesToUpload.Count,
                            Status = uPhoto.TR.SharePhotos.Uploaded,
                            Album = (SmugMugAlbum)Task.GetAlbum(DBInstance.Executor)
                        });
                    }

                    Task.GetAlbum(DBInstance.Executor).LastUpdatedTime = DateTime.Now;
                    Task.GetAlbum(DBInstance.Executor).PublishedTime = DateTime.Now;
                    Task.GetAlbum(DBInstance.Executor).UserScreenname = ws.Username;
                    Task.GetAlbum(DBInstance.Executor).UserFullname = ws.FullName;
                    Task.GetAlbum(DBInstance.Executor).Task = null;
                    Task.Running = false;
                    // True when at least one picture failed; for example, 10 pictures with 2
                    // failures gives true, and skipped missing pictures don't count.
                    Task.GetAlbum(DBInstance.Executor).HaveToRetry = pictureNotUpload.Count > 0;
                    Messages.Instance.Publish(new Calretec.BusinessLogic.Notifications.Notification_WebAlbumUploadComplete() { Album = (SmugMugAlbum)Task.GetAlbum(DBInstance.Executor), NeedUIRefresh = true }); //обновимся;

                    Completed = true;
                    return;
                }
            }

            
            // Reached when authentication failed or the album could not be found or created, so
            // the album is always flagged for retry here.
            Task.GetAlbum(DBInstance.Executor).LastUpdatedTime = DateTime.Now;
            Task.GetAlbum(DBInstance.Executor).PublishedTime = DateTime.Now;
            Task.GetAlbum(DBInstance.Executor).UserScreenname = ws.Username;
            Task.GetAlbum(DBInstance.Executor).UserFullname = ws.FullName;
            Task.GetAlbum(DBInstance.Executor).HaveToRetry = true;
            Task.GetAlbum(DBInstance.Executor).Task = null;
            Task.Running = false;
            Completed = true;
            Messages.Instance.Publish(new Calretec.BusinessLogic.Notifications.Notification_WebAlbumUploadComplete() { Album = (SmugMugAlbum)Task.GetAlbum(DBInstance.Executor) });
        }

        /// <summary>
        /// Strips every non-alphanumeric character, then makes sure the result starts with a
        /// letter. Examples: "My trip" becomes "Mytrip", "2020 trip" becomes "a2020trip", and an
        /// empty name becomes "a".
        /// </summary>
        public static string NormalizeURL(string name)
        {
            name = System.Text.RegularExpressions.Regex.Replace(name, "[^0-9a-zA-Z]+", string.Empty);
            String normalized = name.Replace(' ', '-');
            char[] charArray = normalized.ToCharArray();
            // An empty result or one that starts with a digit gets an "a" prefix; otherwise its
            // first letter is uppercased.
            if (charArray.Length == 0 || !char.IsLetter(charArray[0]))
            {
                normalized = "a" + normalized;
            }
            else
            {
                charArray[0] = char.ToUpper(charArray[0]);
                normalized = new string(charArray);
            }
            return normalized;
        }

        /// <summary>
        /// Takes effect only at the next loop check in Start and does not cancel an upload already
        /// running.
        /// </summary>
        public override void Stop()
        {
            stopRequested = true;
        }

        /// <summary>
        /// Returns true for any arguments; neither parameter is read.
        /// </summary>
        internal static bool CanUseFlickr(string albumId, Flickr flickr)
        {
            return true;
        }

        /// <summary>
        /// Logs and returns null when pic is null, nodeId is empty, resizing fails, or the upload
        /// throws; otherwise returns the upload result.
        /// </summary>
        internal static Smugger.ImageUpload UploadPictureToSmugMug(PictureFile pic, FlickrUploadPrivacy Privacy,
            FlickrUploadResize Resize, Smugger.SmugMugClient client, string nodeId)
        {
            if (pic == null)
            {
                string meesage = string.Format(uPhoto.TR.GetShort("PicturefilenotfoundP4222"));
                Logger.Append(meesage);
                return null;
            }

            if (string.IsNullOrEmpty(nodeId))
            {
                string meesage = string.Format(uPhoto.TR.GetShort("UploadFailedflikralbumpropertyisemptyP9933"));
                Logger.Append(meesage);
                return null;
            }

            // The client argument is replaced by one built from the stored SmugMug account's token
            // and secret.
            var ws = DBInstance.Executor.WebAccounts_Get().FirstOrDefault(c => c is WebAccountSmugmug) as WebAccountSmugmug;
            client = new Smugger.SmugMugClient(new Smugger.OAuthCredentials(LookupKeys.LookupKey3,
                LookupKeys.LookupKey4, ws.Token, ws.TokenSecret));

            Stream resizedContentStream = null;
            int maxSize = 0;
            // Downsampling applies to the two size-limited resize options and to every Raw
            // picture, whatever the option.
            bool needDownsampling = Resize == FlickrUploadResize.Max1024 || Resize == FlickrUploadResize.Max2048 || pic.PictureFormat == BinaryFormat.Raw;

            if (needDownsampling)
            {
                // Max1024 caps at 1024, and any other case starts at 3060. Raw then takes its own
                // longer side as the cap, giving a scale of 1, so Raw is re-encoded at full size.
                maxSize = (Resize == FlickrUploadResize.Max1024) ? 1024 : 3060;
                if (pic.PictureFormat == BinaryFormat.Raw)
                    maxSize = Math.Max(pic.MetaDataArray.Width, pic.MetaDataArray.Height);



                if (pic.MetaDataArray.Width > maxSize || pic.MetaDataArray.Height > maxSize || pic.PictureFormat == BinaryFormat.Raw)
                {
                    // The scale fits the longer side to maxSize; for example, 4000x3000 with
                    // Max1024 gives 1024/4000 = 0.256 and a 1024x768 target.
                    float scale = (pic.MetaDataArray.Width > pic.MetaDataArray.Height) ?
                        ((float)maxSize / (float)pic.MetaDataArray.Width) :
                        ((float)maxSize / (float)pic.MetaDataArray.Height);


                    var cmd = new GraphicProcessor.GraphicCmd_WICResize
                    {
                        SourceFilePath = DBInstance.Executor.Pic_FullFilePath(pic),
                        TargetSize = new Size(Convert.ToInt32(pic.MetaDataArray.Width * scale), Convert.ToInt32(pic.MetaDataArray.Height * scale)),
                        Scale = scale
                    };

                    cmd.Execute();
                    if (cmd.Result != GraphicProcessor.Commands.ResultCode.Succesfull)
                    {
                        Logger.Append(uPhoto.TR.GetShort("WriteBitmapfailCalretec222") + cmd.Result.ToString());
                        return null;
                    }

                    resizedContentStream = cmd.TargetStream;
                }
                else
                {
                    resizedContentStream = FAL.GetFileStream(new FileInfoExt(DBInstance.Executor.Pic_FullFilePath(pic)));
                }
            }
            else
            {
                resizedContentStream = FAL.GetFileStream(new FileInfoExt(DBInstance.Executor.Pic_FullFilePath(pic)));
            }

            Smugger.ImageUpload resultOfUpload = null;

            // The stream is rewound and copied into memory, and both streams are closed after the
            // upload attempt, including when it throws.
            resizedContentStream.Seek(0, SeekOrigin.Begin);
            FileInfoExt inf = new FileInfoExt(DBInstance.Executor.Pic_FullFilePath(pic));

            var copy = new MemoryStream();
            resizedContentStream.CopyTo(copy);
            try
            {
                // Blocks on the async upload, which reads the picture from its file path.
                resultOfUpload = client.UploadImageAsync(nodeId, DBInstance.Executor.Pic_FullFilePath(pic)).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                Logger.Append($"Не удалось загрузить изображение: {DBInstance.Executor.Pic_FullFilePath(pic)}\nExc: {e.ToString()}");
            }
            copy.Close();
            resizedContentStream.Close();

            return resultOfUpload;
        }
    }
}
