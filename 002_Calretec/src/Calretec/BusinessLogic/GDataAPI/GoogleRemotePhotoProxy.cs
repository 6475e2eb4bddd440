/*
 * Adapts a Google Photos mediaItem to IRemotePhoto. Title and Filename both come from the item's
 * filename, and Size is always 0.
 */
using System;
using Calretec.BusinessLogic.FlickrAPI;
using Calretec.BusinessLogic.GooglePhotos;
namespace Calretec.BusinessLogic.GDataAPI
{
    public class GoogleRemotePhotoProxy : IRemotePhoto
    {
        public mediaItem entry;

        public string PhotoId => entry.id;

        public string Title => entry.filename;

        /// <summary>
        /// Subtracting the millisecond part truncates the time to whole seconds before conversion
        /// to UTC, so 10:00:05.250 becomes 10:00:05.
        /// </summary>
        public DateTime DateLastUpdated => entry.Updated.AddMilliseconds(-entry.Updated.Millisecond).ToUniversalTime();

        public DateTime DateUploaded => entry.Published.AddMilliseconds(-(entry.Published).Millisecond).ToUniversalTime();

        /// <summary>
        /// Appending "" turns a null filename into an empty string.
        /// </summary>
        public string Filename => entry.filename + "";

        public long Size => 0;
    }
}
