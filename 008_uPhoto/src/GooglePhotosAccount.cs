/*
 * Settings entry for a connected Google Photos account: it gives the kind, a title with a
 * trademark sign and the removal prompt, and Remove deletes the stored web account if one exists.
 */
using Calretec.WinUI.SettingsUI;
using uPhoto;
using uStorage.Data;
using static uStorage.DB;

internal sealed class GooglePhotosAccount : AccountSettingBase
{
	public override AccountKind Kind => AccountKind.GooglePhotos;
	public override string Title => "GooglePhotos" + '\u2122';
	public override string RemoveConfirmation { get { return TR.Settings.Do_you_want_to_remove_connected_GooglePhotos; } }

	public override void Remove()
	{
		var webUserGP = this.GetGoogleWebAccount();
		if (webUserGP != null)
			DBInstance.Executor.WebAccounts_Remove(webUserGP);
	}
}
