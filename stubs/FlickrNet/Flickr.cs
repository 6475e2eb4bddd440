// Stand-in for FlickrNet (the Flickr API client library), which no registry serves here.
// Only the members the program calls. The Flickr service can't be reached from this build: every
// call that would go to the server throws FlickrApiException (98, "not signed in"), the way the
// library reports a refused call, so the program's own failure paths run.
using System;
using System.Collections.Generic;
using System.IO;

namespace FlickrNet
{
    public enum AuthLevel { None, Read, Write, Delete }

    public enum ContentType { None = 0, Photo = 1, Screenshot = 2, Other = 3 }

    public enum SafetyLevel { None = 0, Safe = 1, Moderate = 2, Restricted = 3 }

    public enum HiddenFromSearch { None = 0, Visible = 1, Hidden = 2 }

    public class FlickrException : Exception
    {
        public FlickrException(string message) : base(message) { }
    }

    public class FlickrApiException : FlickrException
    {
        public FlickrApiException(int code, string message) : base(message)
        {
            Code = code;
        }

        public int Code { get; }
    }

    public class Photo
    {
        public string PhotoId { get; set; }
    }

    public class PhotoInfo
    {
        public string PhotoId { get; set; }
        public string Title { get; set; }
        public DateTime DateUploaded { get; set; }
        public DateTime DateLastUpdated { get; set; }
        public string OriginalUrl { get; set; }
    }

    public class Photoset
    {
        public string PhotosetId { get; set; }
        public string Url { get; set; }
        public string Title { get; set; }
    }

    public class PhotosetPhotoCollection : List<Photo>
    {
    }

    public class OAuthRequestToken
    {
        public string Token { get; set; }
        public string TokenSecret { get; set; }
    }

    public class OAuthAccessToken
    {
        public string Token { get; set; }
        public string TokenSecret { get; set; }
        public string UserId { get; set; }
        public string Username { get; set; }
        public string FullName { get; set; }
    }

    public class Flickr
    {
        /// <summary>
        /// The API key and shared secret are dropped here, whereas FlickrNet keeps them as ApiKey
        /// and ApiSecret and signs each request with them.
        /// </summary>
        public Flickr(string apiKey, string sharedSecret)
        {
        }

        public string OAuthAccessToken { get; set; }
        public string OAuthAccessTokenSecret { get; set; }

        private static Exception NotSignedIn()
        {
            return new FlickrApiException(98, "Not signed in: the Flickr service can't be reached from this build.");
        }

        public OAuthRequestToken OAuthGetRequestToken(string callbackUrl) => throw NotSignedIn();

        public string OAuthCalculateAuthorizationUrl(string requestToken, AuthLevel perms)
        {
            return "https://www.flickr.com/services/oauth/authorize?oauth_token=" + Uri.EscapeDataString(requestToken ?? string.Empty)
                + "&perms=" + perms.ToString().ToLowerInvariant();
        }

        public OAuthAccessToken OAuthGetAccessToken(OAuthRequestToken requestToken, string verifier) => throw NotSignedIn();

        public Photoset PhotosetsGetInfo(string photosetId) => throw NotSignedIn();

        public PhotosetPhotoCollection PhotosetsGetPhotos(string photosetId) => throw NotSignedIn();

        public Photoset PhotosetsCreate(string title, string description, string primaryPhotoId) => throw NotSignedIn();

        public void PhotosetsAddPhoto(string photosetId, string photoId) => throw NotSignedIn();

        public PhotoInfo PhotosGetInfo(string photoId) => throw NotSignedIn();

        public void PhotosDelete(string photoId) => throw NotSignedIn();

        public string UploadPicture(Stream stream, string fileName, string title, string description, string tags,
            bool isPublic, bool isFamily, bool isFriend, ContentType contentType, SafetyLevel safetyLevel,
            HiddenFromSearch hiddenFromSearch) => throw NotSignedIn();

        public string ReplacePicture(Stream stream, string fileName, string photoId) => throw NotSignedIn();
    }
}
