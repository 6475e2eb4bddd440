/*
 * Implements IUploaderAPI for SmugMug, with uploading as the one path that does real work.
 * UploadPhoto hands the file, privacy, resize and album to
 * SmugMugTaskPerformer.UploadPictureToSmugMug. It records a returned ImageUpload in a per-instance
 * cache keyed by ImageUri and wraps it in a SmugMugRemotePhotoProxy for the caller.
 * GetPhotoSetInfo always throws ArgumentException with the requested id in its message. Each
 * instance is bound to the one WebAccountSmugmug passed to its constructor.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Smugger;
using uStorage.Data;
using Calretec.BusinessLogic.FlickrAPI;
using Calretec.BusinessLogic.TaskScheduler;
namespace Calretec.BusinessLogic.GooglePhotos
{
    public class SmugMugAPI : IUploaderAPI
    {
        private WebAccountSmugmug _account;
        /// <summary>
        /// Maps ImageUri to the ImageUpload returned for it. Entries are only added, so the cache
        /// grows for the life of the instance.
        /// </summary>
        private Dictionary<string, object> _cache;
        private DateTime _refreshed;
        private string _postLink;

        public SmugMugAPI(WebAccountSmugmug account)
        {
            _account = account;

            RefreshToken();

            _cache = new Dictionary<string, object>();
        }

        public string PostURL => _postLink;

        public void RefreshToken()
        {
        }

        public void ValidateToken()
        {
            RefreshToken();
        }

        public object GetPhotoSetInfo(string photoset_id)
        {
            // Throws for every id, so callers must be ready to catch ArgumentException here.
            var message = $"The given id {photoset_id} can not be found!";
            throw new ArgumentException(message);
        }

        public IEnumerable<IPhotoInfo> GetPhotoSetPhotos(string photoset_id)
        {
            return null;
        }

        public IRemotePhoto PhotosGetInfo(string photo_id)
        {
            return null;
        }

        public bool RemovePhoto(string photo_id)
        {
            return false;
        }

        public IRemotePhoto UploadPhoto(
            PictureFile file,
            FlickrUploadPrivacy privacy,
            FlickrUploadResize resize,
            string photo_id,
            string album_id = null)
        {
            // The fourth argument is passed as null, and album_id may also be null by default.
            ImageUpload info = SmugMugTaskPerformer.UploadPictureToSmugMug(file, privacy, resize, null, album_id);

            if (info != null)
            {
                // Dictionary.Add throws on a duplicate key, so this check lets a repeated ImageUri
                // through. The first ImageUpload stored for that URI stays in the cache.
                if (!_cache.ContainsKey(info.ImageUri))
                {
                    _cache.Add(info.ImageUri, info);
                }

                // The proxy takes its PhotoId from info.ImageUri, the same value used as the cache
                // key.
                var photo = new SmugMugRemotePhotoProxy { entry = info };
                return photo;
            }

            // A failed upload yields null, so callers can tell it apart from a successful one.
            return null;
        }

        public bool DownloadPhoto(string path, string photo_id)
        {
            return false;
        }

        public void PhotosetsAddPhoto(string photo_id, string album_id)
        {
        }

        public void GetPostLink()
        {
        }

        public GoogleAlbumResponse CreateAlbum(string albumTitle, string description, bool accessPublic)
        {
            return null;
        }

        public mediaItem UploadMedia(string title, Stream stream, string album_id)
        {
            return null;
        }
    }
}
