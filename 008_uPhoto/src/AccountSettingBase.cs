using System.Linq;
using Calretec.WinUI.SettingsUI;
using uStorage.Data;
using static uStorage.DB;
using Task = System.Threading.Tasks.Task;

/// <summary>
/// An account of the settings' Accounts page that is only shown and removed there (Gmail, Google
/// Photos): its sign-in runs in its own page (ucAccount_Google, the e-mail dialog), so the
/// connector starts none; it reads as connected while the library holds the account.
/// </summary>
internal abstract class AccountSettingBase : AccountConnectorBase
{
    public override bool UsesVerifierCode => false;

    public override AccountStatus GetStatus()
    {
        WebAccountGoogle account = Kind == AccountKind.Gmail ? DBInstance.Executor.WebAccounts_GetGmail() : this.GetGoogleWebAccount();
        return new AccountStatus { Connected = account != null, State = account?.name ?? Title };
    }

    public override Task StartAuthenticationAsync() => Task.CompletedTask;

    public override System.Threading.Tasks.Task<string> CompleteAsync(string verifierCode) => System.Threading.Tasks.Task.FromResult<string>(null);

    /// <summary>The library's Google Photos account; null when none is linked.</summary>
    protected WebAccountGoogle GetGoogleWebAccount()
    {
        return DBInstance.Executor.WebAccounts_Get().OfType<WebAccountGoogle>().FirstOrDefault();
    }
}

internal sealed partial class FlickrAccountProvider
{
    /// <summary>The library's Flickr account; null when none is connected.</summary>
    private WebAccountFlickr GetAccount()
    {
        return DBInstance.Executor.WebAccounts_Get().OfType<WebAccountFlickr>().FirstOrDefault();
    }
}

internal sealed partial class SmugMugAccount
{
    /// <summary>The library's SmugMug account; null when none is connected.</summary>
    private WebAccountSmugmug GetConnectedAccount()
    {
        return DBInstance.Executor.WebAccounts_Get().OfType<WebAccountSmugmug>().FirstOrDefault();
    }
}

namespace uPhoto
{
    public abstract partial class BasicConstant
    {
        /// <summary>
        /// Flickr's out-of-band callback: the authorize page shows the verifier code, which the
        /// user copies back (FlickrAccountProvider.UsesVerifierCode).
        /// </summary>
        public static readonly string FlickrAPICallback = "oob";
    }
}
