/*
 * Settings entry for a connected Gmail account. It reports its kind, title and removal prompt, and
 * Remove clears the stored Gmail web account by passing null to the database executor.
 */
using System.Drawing.Text;
using System.Windows.Forms;
using uPhoto;
using uPhoto.Controls;
using uStorage.Command;

internal sealed class GmailAccountSettings : AccountSettingBase
{
	public override Calretec.WinUI.SettingsUI.AccountKind Kind
	{
		get
		{
			return Calretec.WinUI.SettingsUI.AccountKind.Gmail;
		}
	}

	public override string Title
	{
		get
		{
			return StringLookup.ect(1614670707);
		}
	}

	public override string RemoveConfirmation
	{
		get
		{
			return TR.Settings.Do_you_want_to_remove_connected_Gmail;
		}
	}

	public override void Remove()
	{
		uStorage.DB.DBInstance.Executor.WebAccounts_SetGmail(null);
	}
}
