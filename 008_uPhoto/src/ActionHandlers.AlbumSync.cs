using System.Windows.Forms;
using uPhoto;

// The pieces the album-sync handlers (ImageActions.Action_GoogleSynchronizeSet,
// Action_FlickrSynchronizeSet) call.

internal static partial class ActionHandlers
{
  /// <summary>
  /// Preparing a sync plan reads every linked photo from the service, one request each: the user
  /// is told how many and decides whether to go on.
  /// </summary>
  internal static bool PlanSyncTimeWarning(int photos)
  {
    string text = string.Format(TR.Translate("ResourceForms.PlanSyncTimeWarning", "ResourceForms.PlanSyncTimeWarning"), photos);
    return MessageBox.Show(text, BasicConstant.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
  }
}

namespace uPhoto
{
  public partial class TR
  {
    /// <summary>Texts of the album-sync questions (no hidden ids: plain keys with English fallbacks).</summary>
    public static class ResourceForms
    {
      public static string GoogleAccount_NoActionSyncronize => Translate("ResourceForms.GoogleAccount_NoActionSyncronize", "ResourceForms.GoogleAccount_NoActionSyncronize");

      public static string GoogleAccount_SyncronizeQuestion => Translate("ResourceForms.GoogleAccount_SyncronizeQuestion", "ResourceForms.GoogleAccount_SyncronizeQuestion");

      public static string FlickrAccount_NoActionSyncronize => Translate("ResourceForms.FlickrAccount_NoActionSyncronize", "ResourceForms.FlickrAccount_NoActionSyncronize");

      public static string FlickrAccount_SyncronizeQuestion => Translate("ResourceForms.FlickrAccount_SyncronizeQuestion", "ResourceForms.FlickrAccount_SyncronizeQuestion");
    }
  }
}
