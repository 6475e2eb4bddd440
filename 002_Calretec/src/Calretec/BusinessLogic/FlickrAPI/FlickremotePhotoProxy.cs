/*
 * Adapts a FlickrNet PhotoInfo to IRemotePhoto by forwarding its id, title and dates, and deriving
 * a file name from its original URL.
 */
using System;
using FlickrNet;
namespace Calretec.BusinessLogic.FlickrAPI
{
    public partial class FlickRemotePhotoProxy : IRemotePhoto
    {
        public PhotoInfo photo;

        public string PhotoId => photo.PhotoId;

        public string Title => photo.Title;

        public DateTime DateLastUpdated => photo.DateLastUpdated;

        public DateTime DateUploaded => photo.DateUploaded;

        /// <summary>
        /// Takes everything after the last slash of OriginalUrl, so ".../abc_o.jpg" gives
        /// "abc_o.jpg"; with no slash, LastIndexOf is -1, the start becomes 0 and the length is the
        /// full length, so the whole URL is returned.
        /// </summary>
        public string Filename => photo.OriginalUrl.Substring(photo.OriginalUrl.LastIndexOf('/') + 1, photo.OriginalUrl.Length - photo.OriginalUrl.LastIndexOf('/') - 1);
    }
    }
