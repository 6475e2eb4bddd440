/*
 * Exposes a SmugMug ImageUpload as IRemotePhoto. Only PhotoId comes from the upload, through its
 * ImageUri, and every other member returns a fixed value.
 */
using System;
using Calretec.BusinessLogic.FlickrAPI;
using Smugger;
namespace Calretec.BusinessLogic.GooglePhotos
{
    public class SmugMugRemotePhotoProxy : IRemotePhoto
    {
        public ImageUpload entry;

        /// <summary>
        /// Throws when entry is null.
        /// </summary>
        public string PhotoId => entry.ImageUri;

        public string Title => string.Empty;

        /// <summary>
        /// Both dates are DateTime.MaxValue, so they compare as later than any real timestamp.
        /// </summary>
        public DateTime DateLastUpdated => DateTime.MaxValue;

        public DateTime DateUploaded => DateTime.MaxValue;

        public string Filename => string.Empty;

        public long Size => 0;
    }
}
