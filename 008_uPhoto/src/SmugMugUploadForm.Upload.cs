using System.Windows.Forms;
using uStorage.Data;

// The half of SmugMugUploadForm that Action_SmugmugImages (ShellActions) calls: the upload task
// comes in; Publish writes the album title and the photo size back into it; "Change accounts"
// closes the dialog asking for the account settings.
partial class SmugMugUploadForm
{
	private bool settingsRequested;

	public void Init(TaskSmugMugShare task, WebAccountSmugmug account)
	{
		shareTask = task;
		textAlbumTitle.Text = task.FlickAlbumName;
		labelAccount.Text = string.IsNullOrEmpty(account.FullName) ? account.Username : account.FullName;
		buttonPublish.Click += (s, e) =>
		{
			shareTask.FlickAlbumName = textAlbumTitle.Text;
			// The size list's order (web, optimized, actual size) is the order of FlickrUploadResize.
			shareTask.Resize = (FlickrUploadResize)comboPhotoSize.SelectedIndex;
			DialogResult = DialogResult.OK;
		};
		buttonChangeAccounts.Click += (s, e) =>
		{
			settingsRequested = true;
			DialogResult = DialogResult.Cancel;
		};
	}

	public bool IsSettingsRequested() => settingsRequested;
}
