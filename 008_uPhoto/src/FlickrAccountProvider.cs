/*
 * Connects a Flickr account through OAuth 1.0a in two steps. StartAuthenticationAsync gets a
 * request token, keeps it in _requestToken and opens the authorize page. CompleteAsync then
 * exchanges that token and the verifier the user pastes back for an access token and stores the
 * account in the database. GetStatus and Remove read the stored account through GetAccount.
 * StartAuthenticationAsync must run before CompleteAsync, because the exchange uses the token it
 * saved.
 */
using System;
using System.Threading.Tasks;
using FlickrNet;
using Calretec.Platform;
using Calretec.WinUI.SettingsUI;
using uPhoto;
using uStorage.Data;
using static uStorage.DB;

/// <summary>
/// Connects the Flickr section of the Settings accounts catalog (OAuth 1.0a).
/// </summary>
internal sealed partial class FlickrAccountProvider : AccountConnectorBase
{
    /// <summary>Paired with <see cref="StartAuthenticationAsync"/>; read by <see cref="CompleteAsync"/>.</summary>
    private OAuthRequestToken _requestToken;

    public override AccountKind Kind => AccountKind.Flickr;

    public override string Title => TR.Tree.Flickr;

    public override string RemoveConfirmation => TR.Settings.Do_you_want_to_remove_connected_Flickr;

    /// <summary>
    /// The user types in the verifier shown by Flickr, and CompleteAsync receives it.
    /// </summary>
    public override bool UsesVerifierCode => true;

    public override AccountStatus GetStatus()
    {
        WebAccountFlickr account = GetAccount();
        return account is null
            ? new AccountStatus { State = TR.Settings.No_connected_Flickr_account, Hint = TR.Settings.Flickr_text }
            : new AccountStatus
            {
                Connected = true,
                State = TR.Settings.Flickr_account_is_connected,
                Info = string.Format(TR.Settings.You_are_connected_as_0_1, account.FullName, account.Username),
                Hint = TR.Settings.Flickr_text,
            };
    }

    public override Task StartAuthenticationAsync()
    {
        var flickrNet = new Flickr(Secrets2.FlickrAPIKey, Secrets2.FlickrAPISecret);
        // Fetched synchronously, so the task this method returns is already complete.
        _requestToken    = flickrNet.OAuthGetRequestToken(BasicConstant.FlickrAPICallback);
        // Asks for write access.
        var authorizeUrl = flickrNet.OAuthCalculateAuthorizationUrl(_requestToken.Token, AuthLevel.Write);

        // Open the authorize page in the default browser; the user copies back the verifier.
        Process.StartShell(authorizeUrl, null);
        return Task.CompletedTask;
    }

    public override async Task<string> CompleteAsync(string verifier)
    {
        var flickrNet = new Flickr(Secrets2.FlickrAPIKey, Secrets2.FlickrAPISecret);

        try
        {
            // Copied to a local so the background exchange uses the token current at this call,
            // even if a new authentication replaces the field meanwhile.
            var requestToken = _requestToken;
            var accessToken = await Task.Run(() => flickrNet.OAuthGetAccessToken(requestToken, verifier));
            var account     = new WebAccountFlickr
            {
                FullName    = accessToken.FullName,
                Token       = accessToken.Token,
                TokenSecret = accessToken.TokenSecret,
                UserId      = accessToken.UserId,
                Username    = accessToken.Username,
            };

            // Any stored Flickr account is removed before the new one is added, so reconnecting
            // replaces it instead of adding a second one.
            var executor = DBInstance.Executor;
            var existing = GetAccount();
            if (existing is not null)
                executor.WebAccounts_Remove(existing);

            executor.WebAccounts_Add(account);
            // Null means success; the caller gets a message only on failure.
            return null;
        }
        catch (FlickrApiException ex)
        {
            // Only Flickr API errors become a message; other exceptions propagate to the caller.
            return TR.Settings.Failed_to_get_access_token_Error_message + ex.Message;
        }
    }

    public override void Remove()
    {
        // Does nothing when no account is stored.
        WebAccountFlickr m = GetAccount();
        if (m is not null)
            DBInstance.Executor.WebAccounts_Remove(m);
    }
}
