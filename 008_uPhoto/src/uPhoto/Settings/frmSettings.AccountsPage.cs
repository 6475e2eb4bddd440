namespace uPhoto.Settings
{
  // The settings window hands the Accounts page its Flickr connector.
  public partial class frmSettings
  {
    internal ucSettings_Accounts AccountsPage => _viewAccounts;
  }
}
