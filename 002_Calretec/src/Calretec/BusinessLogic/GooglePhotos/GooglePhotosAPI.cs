/*
 * Implements IUploaderAPI for Google Photos with the OAuth token of one WebAccountGoogle,
 * refreshing it as soon as an instance is made. UploadPhoto hands the work to
 * GoogleTaskPerformer.UploadPicture, passing this instance, and records each returned MediaItem by
 * Id. UploadMediaItem does a two-step upload: raw bytes first, then a batchCreate call that turns
 * the returned body into a media item, optionally in an album; CreateAlbum posts a new album
 * title. Several interface members return null or false or throw. GetPostLink fills PostURL from
 * an XML feed.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Net;
using Newtonsoft.Json;
using RestSharp;
using Calretec.BusinessLogic.FlickrAPI;
using uStorage.Data;
using Calretec.BusinessLogic.TaskScheduler.GoogleTaskPerformer;
using System.Linq;
using Calretec.BusinessLogic.GDataAPI;
using uPhoto;
using uCoreServices.Logger;

namespace Calretec.BusinessLogic.GooglePhotos {
    public class GooglePhotosAPI : IUploaderAPI {

        private WebAccountGoogle Account;
        /// <summary>
        /// Media items from successful uploads, keyed by their Id; a repeated Id is kept once.
        /// </summary>
        private Dictionary<string, object> UploadedUsings;
        /// <summary>
        /// Time of the last refresh attempt, set whether or not it succeeded.
        /// </summary>
        private DateTime TokenLastUpdated;
        private string UpdateURL;

        private string urlUploadBytes = "https://photoslibrary.googleapis.com/v1/uploads";
        private string urlCreateMediaItem = "https://photoslibrary.googleapis.com/v1/mediaItems:batchCreate";
        private string urlCreateAlbum = "https://photoslibrary.googleapis.com/v1/albums";

        public GooglePhotosAPI(WebAccountGoogle account) {
            Account = account;
            RefreshToken();
            UploadedUsings = new Dictionary<string, object>();
        }

        #region IUploaderAPI Members

        /// <summary>
        /// Stays null until GetPostLink has run.
        /// </summary>
        public string PostURL {
            get { return UpdateURL; }
        }
        /// <summary>
        /// Updates Account.Token in place and keeps its refresh_token, so every holder of the same
        /// account object sees the new access token. On any failure the access token is cleared, so
        /// later requests carry an empty bearer token, and a warning box is shown.
        /// </summary>
        public void RefreshToken() {
            WebAccountGoogleToken newToken = null;
            try {
                newToken = GoogleAuth.refreshCode(Account.Token.refresh_token, LookupKeys.LookupKey5, LookupKeys.LookupKey6);
                Account.Token.access_token = newToken.access_token;
                Account.Token.expires_in = newToken.expires_in;
                Account.Token.id_token = newToken.id_token;
                Account.Token.token_type = newToken.token_type;
            }
            catch (Exception) {
                Account.Token.access_token = string.Empty;
                MessageBox.Show(TR.SharePhotos.Google_lost_access, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            TokenLastUpdated = DateTime.Now;
        }

        /// <summary>
        /// Refreshes unconditionally; no expiry check is made.
        /// </summary>
        public void ValidateToken() {
            RefreshToken();
        }

        #region noImplementation

        public object GetPhotoSetInfo(string photoset_id) {
            throw new ArgumentException("Objective C GooglePhotos doesn't support operation Flickr.PhotoSets " + photoset_id + " (GetPhotoSetInfo)");
        }

        public IEnumerable<IPhotoInfo> GetPhotoSetPhotos(string photoset_id) {
            return null;
        }

        public IRemotePhoto PhotosGetInfo(string photo_id) {
            return null;
        }

        public bool RemovePhoto(string photo_id) {
            return false;
        }

        #endregion

        /// <summary>
        /// A failed upload returns an empty LocalPhotoInfoAdapter rather than null, so callers
        /// always get an object.
        /// </summary>
        public IRemotePhoto UploadPhoto(PictureFile file, FlickrUploadPrivacy privacy,
            FlickrUploadResize resize, string photo_id, string album_id = null) {
            MediaItem GTP = GoogleTaskPerformer.UploadPicture(file, privacy, resize, this, album_id);
            if (GTP != null) {
                if (!UploadedUsings.ContainsKey(GTP.Id))
                    UploadedUsings.Add(GTP.Id, GTP);
                IRemotePhoto Photo = new LocalPhotoInfoAdapter() { info = GTP };
                return Photo;
            }
            else
                return new LocalPhotoInfoAdapter();
        }

        public bool DownloadPhoto(string path, string photo_id) {
            return false;
        }

        public void PhotosetsAddPhoto(string photo_id, string album_id) {
        }
        #endregion


        #region GetPostURL

        /// <summary>
        /// Получение ID и URL
        /// </summary>
        public void GetPostLink() {
            // Sends a synchronous GET with the bearer token and loads the body as XML. The XPath
            // uses local-name() so it matches regardless of namespaces: it finds the feed's id
            // element, steps up to the feed and takes the link with the feed relation; if either
            // node is missing the chained call throws.
            string bodyResponce;
            XmlDocument xmlResponce = new XmlDocument();

            HttpWebRequest xmlAlbumFeedRequest = (HttpWebRequest)WebRequest.Create("https://picasaweb.google.com/data/feed/api/user/default");
            xmlAlbumFeedRequest.Accept = "application/xml";
            xmlAlbumFeedRequest.Method = "GET";
            xmlAlbumFeedRequest.Headers.Add("Authorization", "Bearer " + Account.Token.access_token);

            WebResponse xmlAlbumFeed = xmlAlbumFeedRequest.GetResponse();
            using (StreamReader reader = new StreamReader(xmlAlbumFeed.GetResponseStream())) {
                bodyResponce = reader.ReadToEnd();
            }
            xmlResponce.LoadXml(bodyResponce);
            XmlNode entry = xmlResponce.SelectSingleNode("/*[local-name()='feed']/*[local-name()='id']")
                        .ParentNode.SelectSingleNode("*[local-name()='link' and @rel='http://schemas.google.com/g/2005#feed']");
            UpdateURL = entry.Attributes["href"].Value;
        }

        #endregion


        #region Для GooglePhotosTask

        /// <summary>
        /// Request becomes the new album's title in the JSON body. A non-OK status throws
        /// InvalidOperationException quoting both the request body and Google's reply; otherwise
        /// the reply is deserialized into AlbumEntry.
        /// </summary>
        internal AlbumEntry CreateAlbum(string Request, string PhotoAlbumID, bool needPatience) {
            RestClient client = new RestClient(urlCreateAlbum);
            RestRequest request = new RestRequest(Method.POST);
            request.RequestFormat = DataFormat.Json;
            request.Parameters.Clear();
            request.AddHeader("Content-type", "application/json");
            request.AddHeader("Authorization", "Bearer " + Account.Token.access_token);
            PathContainer responce = new PathContainer();
            responce.album = new PathHolder() {
                title = Request };
            request.AddJsonBody(responce);
            var param = request.Parameters.FirstOrDefault(p => p.Type == ParameterType.RequestBody);
            IRestResponse responceRest = client.Execute(request);
            if (responceRest.StatusCode != System.Net.HttpStatusCode.OK) {
                throw new InvalidOperationException($"Google responce for Request <{param.Value.ToString()}>\r\nDescription: {responceRest.Content}");
            }
            return JsonConvert.DeserializeObject<AlbumEntry>(responceRest.Content);
        }

        internal MediaItem UploadMediaItem(string contentType, Stream stream, string albumId) {
            RestClient client = new RestClient(urlUploadBytes);
            RestRequest request = new RestRequest(Method.POST);
            request.RequestFormat = DataFormat.Json;
            request.Parameters.Clear();
            request.AddHeader("Content-type", "image/jpeg");
            request.AddHeader("Authorization", "Bearer " + Account.Token.access_token);
            // The real media type goes in X-Goog-Upload-Content-Type; with the raw protocol the
            // bytes form the whole body.
            request.AddHeader("X-Goog-Upload-Content-Type", contentType);
            request.AddHeader("X-Goog-Upload-Protocol", "raw");

            // The stream is read into one array sized by Length, starting at its current position,
            // so the stream must report Length; a length above int.MaxValue makes Convert.ToInt32
            // throw.
            byte[] bytes = new byte[stream.Length];
            stream.Read(bytes, 0, Convert.ToInt32(stream.Length));
            request.AddParameter("image/jpeg", bytes, ParameterType.RequestBody);

            IRestResponse responce = client.Execute(request);
            // The body of this first reply is kept as text and passed into the second request.
            string responceContent = responce.Content;
            // A failed byte upload returns null without making the second request.
            if (responce.StatusCode != System.Net.HttpStatusCode.OK) {
                return null;
            }

            client = new RestClient(urlCreateMediaItem);
            request = new RestRequest(Method.POST);
            request.RequestFormat = DataFormat.Json;
            request.Parameters.Clear();
            request.AddHeader("Content-type", "application/json");
            request.AddHeader("Authorization", "Bearer " + Account.Token.access_token);
            // albumId goes in Cursor and the first reply's body in the single item's User.Name,
            // with Token empty; this object is what batchCreate receives as JSON.
            ItemCollection jsonRequest1 = new ItemCollection();
            jsonRequest1.Cursor = albumId;
            jsonRequest1.Items = new AuthInfo[1] {
                new AuthInfo() {
                    Token = string.Empty,
                    User = new UserInfo() {
                        Name = responceContent }}};
            request.AddJsonBody(jsonRequest1);
            IRestResponse uploadResponce = client.Execute(request);
            // The reply is deserialized before its status is checked; on OK the first
            // newMediaItemResults entry is taken, which throws if the list is empty, and is
            // stamped with the local time as both CachedAt and LoadedAt.
            BatchCreateResponse Result = JsonConvert.DeserializeObject<BatchCreateResponse>(uploadResponce.Content);
            if (uploadResponce.StatusCode == System.Net.HttpStatusCode.OK) {
                MediaUploadItem MItem = Result.newMediaItemResults.First();
                MItem.mediaItem.CachedAt = DateTime.Now;
                MItem.mediaItem.LoadedAt = DateTime.Now;
                return MItem.mediaItem;
            }
            return null;
        }

        #endregion
    }
}
