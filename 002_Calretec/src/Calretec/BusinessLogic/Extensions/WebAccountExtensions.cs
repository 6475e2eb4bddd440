using uStorage.Data;

namespace Calretec.BusinessLogic.Extensions
{
    public static class WebAccountExtensions
    {
        /// <summary>
        /// An account can run an upload task when it holds a token that can be refreshed: the
        /// performers refresh the access token from it before and during the upload.
        /// </summary>
        public static bool HasTaskReadwritePermission(this WebAccount account)
        {
            return account is WebAccountGoogle google && google.Token != null && !string.IsNullOrEmpty(google.Token.refresh_token);
        }
    }
}
