/*
 * Connects and disconnects a SmugMug account through OAuth 1.0a with a verifier code. The
 * constructor configures the token endpoints and consumer credentials. StartAuthenticationAsync
 * stores a request token and opens the authorization page in the shell. CompleteAsync must come
 * after it: it uses that stored token and the verifier the user typed to get an access token,
 * confirms the token by loading the user, and replaces any stored SmugMug account with the new
 * one.
 */
using System;
using System.Threading.Tasks;
using Calretec.Platform;
using Calretec.WinUI.SettingsUI;
using Smugger;
using TinyOAuth1;
using uPhoto;
using uStorage;
using uStorage.Data;

internal sealed partial class SmugMugAccount : AccountConnectorBase
{
    private readonly TinyOAuth oauth;

    /// <summary>
    /// Set by StartAuthenticationAsync and read by CompleteAsync; if it is still null,
    /// CompleteAsync throws inside its try block and returns an error message.
    /// </summary>
    private RequestTokenInfo requestTokenInfo;

    public override AccountKind Kind
    {
        get
        {
            return AccountKind.SmugMug;
        }
    }

    public override string Title
    {
        get
        {
            return "SmugMug";
        }
    }

    public override string RemoveConfirmation
    {
        get
        {
            return TR.Settings.Do_you_want_to_remove_connected_SmugMug;
        }
    }

    public override bool UsesVerifierCode
    {
        get
        {
            return true;
        }
    }

    public SmugMugAccount()
    {
        TinyOAuthConfig config = new TinyOAuthConfig
        {
            AccessTokenUrl = "https://secure.smugmug.com/services/oauth/1.0a/getAccessToken",
            AuthorizeTokenUrl = "https://secure.smugmug.com/services/oauth/1.0a/authorize",
            RequestTokenUrl = "https://secure.smugmug.com/services/oauth/1.0a/getRequestToken",
            ConsumerKey = Secrets2.SmugMugAPIKey,
            ConsumerSecret = Secrets2.SmugMugAPISecret
        };
        oauth = new TinyOAuth(config);
    }

    public override AccountStatus GetStatus()
    {
        WebAccountSmugmug webAccount_SmugMug = this.GetConnectedAccount();
        if (webAccount_SmugMug == null)
        {
            return new AccountStatus
            {
                State = TR.Settings.No_connected_SmugMug_account,
                Hint = TR.Settings.SmugMug_text
            };
        }
        return new AccountStatus
        {
            Connected = true,
            State = TR.Settings.SmugMug_account_is_connected,
            Info = string.Format(TR.Settings.You_are_connected_as_0_1, webAccount_SmugMug.FullName, webAccount_SmugMug.Username),
            Hint = TR.Settings.SmugMug_text
        };
    }

    public async override Task StartAuthenticationAsync()
    {
        this.requestTokenInfo = await this.oauth.GetRequestTokenAsync();
        // The extra query parameters ask for full access with modify permission; the leading "&"
        // relies on the authorization URL already having a query string.
        Process.StartShell(this.oauth.GetAuthorizationUrl(this.requestTokenInfo.RequestToken) + "&Access=Full&Permissions=Modify", null);
    }

    public async override Task<string> CompleteAsync(string verifier)
    {
        string error;
        try
        {
            AccessTokenInfo accToken = await this.oauth.GetAccessTokenAsync(this.requestTokenInfo.RequestToken, this.requestTokenInfo.RequestTokenSecret, verifier);
            // Pairs the consumer key and secret with the new access token and secret for the user
            // lookup.
            OAuthCredentials credentials = new OAuthCredentials(Secrets2.SmugMugAPIKey, Secrets2.SmugMugAPISecret, accToken.AccessToken, accToken.AccessTokenSecret);
            User user = await new SmugMugClient(credentials).GetAuthenticatedUserAsync();
            // FullName joins first and last name with one space.
            WebAccountSmugmug webAccountSmugmug = new WebAccountSmugmug
            {
                FullName = user.FirstName + " " + user.LastName,
                Token = credentials.AccessToken,
                TokenSecret = credentials.AccessTokenSecret,
                Username = user.NickName
            };
            InstanceExecutor iExec = uStorage.DB.DBInstance.Executor;
            WebAccountSmugmug webAccount = this.GetConnectedAccount();
            // An existing account is removed first, so this path replaces the stored account
            // instead of adding a second one.
            if (webAccount != null)
            {
                iExec.WebAccounts_Remove(webAccount);
            }
            iExec.WebAccounts_Add(webAccountSmugmug);
            error = null;
        }
        catch (Exception ex)
        {
            // Any failure in the exchange, the lookup or the store becomes the localized prefix
            // plus the exception message; success returns null.
            error = TR.Settings.Failed_to_get_access_token_Error_message + ex.Message;
        }
        return error;
    }

    public override void Remove()
    {
        // Does nothing when no account is connected.
        WebAccountSmugmug webAccount = this.GetConnectedAccount();
        if (webAccount != null)
        {
            uStorage.DB.DBInstance.Executor.WebAccounts_Remove(webAccount);
        }
    }
}
