// Stand-in for TinyOAuth1 (an OAuth 1.0a client library), which no registry serves here.
// Only the members the program calls. The token requests go to the service's server, which can't
// be reached from this build: they fail with "not signed in" (HttpRequestException, status 401).
// The authorization URL is built for real: the authorize address plus the request token.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace TinyOAuth1
{
    public class TinyOAuthConfig
    {
        public string RequestTokenUrl { get; set; }
        public string AuthorizeTokenUrl { get; set; }
        public string AccessTokenUrl { get; set; }
        public string ConsumerKey { get; set; }
        public string ConsumerSecret { get; set; }
    }

    public class RequestTokenInfo
    {
        public string RequestToken { get; set; }
        public string RequestTokenSecret { get; set; }
    }

    public class AccessTokenInfo
    {
        public string AccessToken { get; set; }
        public string AccessTokenSecret { get; set; }
    }

    public class TinyOAuth
    {
        private readonly TinyOAuthConfig config;

        public TinyOAuth(TinyOAuthConfig config)
        {
            this.config = config;
        }

        private static Task<T> NotSignedIn<T>()
        {
            return Task.FromException<T>(new HttpRequestException(
                "Not signed in: the OAuth server can't be reached from this build.", null, HttpStatusCode.Unauthorized));
        }

        public Task<RequestTokenInfo> GetRequestTokenAsync() => NotSignedIn<RequestTokenInfo>();

        public string GetAuthorizationUrl(string requestToken)
        {
            return config.AuthorizeTokenUrl + "?oauth_token=" + Uri.EscapeDataString(requestToken ?? string.Empty);
        }

        public Task<AccessTokenInfo> GetAccessTokenAsync(string requestToken, string requestTokenSecret, string verifier) => NotSignedIn<AccessTokenInfo>();
    }
}
