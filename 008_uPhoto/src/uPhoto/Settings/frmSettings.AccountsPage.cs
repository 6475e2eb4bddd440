namespace uPhoto.Settings
{
  // A part the first commit does not hold: the settings window hands the Accounts page its Flickr
  // connector.
  public partial class frmSettings
  {
    internal ucSettings_Accounts AccountsPage => _viewAccounts;
  }
}
