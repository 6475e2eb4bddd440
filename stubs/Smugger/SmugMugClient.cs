// Stand-in for Smugger (a SmugMug API v2 client library), which no registry serves here.
// Only the members the program calls. The SmugMug service can't be reached from this build: every
// call that would go to the server fails with "not signed in" (an HttpRequestException with status
// 401, as a refused signed request fails), so the program's own failure paths run.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Smugger
{
    public enum NodeType { Album, Folder, Page }

    public class OAuthCredentials
    {
        public OAuthCredentials(string consumerKey, string consumerSecret, string accessToken, string accessTokenSecret)
        {
            ConsumerKey = consumerKey;
            ConsumerSecret = consumerSecret;
            AccessToken = accessToken;
            AccessTokenSecret = accessTokenSecret;
        }

        public string ConsumerKey { get; }
        public string ConsumerSecret { get; }
        public string AccessToken { get; }
        public string AccessTokenSecret { get; }
    }

    public class User
    {
        public string NickName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }

    public class Album
    {
        public string Uri { get; set; }
        public Uri WebUri { get; set; }
        public string Name { get; set; }
    }

    public class NodeUri
    {
        public string Uri { get; set; }
    }

    public class NodeUris
    {
        public NodeUri Album { get; set; }
    }

    public class Node
    {
        public string Name { get; set; }
        public Uri WebUri { get; set; }
        public NodeUris Uris { get; set; }
    }

    public class ImageUpload
    {
        public string ImageUri { get; set; }
    }

    public class SmugMugClient
    {
        private readonly OAuthCredentials credentials;

        public SmugMugClient(OAuthCredentials credentials)
        {
            this.credentials = credentials;
        }

        private static Task<T> NotSignedIn<T>()
        {
            return Task.FromException<T>(new HttpRequestException(
                "Not signed in: the SmugMug service can't be reached from this build.", null, HttpStatusCode.Unauthorized));
        }

        public Task<User> GetAuthenticatedUserAsync() => NotSignedIn<User>();

        public Task<string> GetDefaultNodeIDAsync(User user) => NotSignedIn<string>();

        public Task<IEnumerable<Album>> GetAlbumsAsync(User user, int maxAlbumCount) => NotSignedIn<IEnumerable<Album>>();

        public Task<Node> CreateNodeAsync(NodeType nodeType, string name, string folderNodeId, Dictionary<string, string> arguments) => NotSignedIn<Node>();

        public Task<ImageUpload> UploadImageAsync(string albumUri, string filePath) => NotSignedIn<ImageUpload>();
    }
}
