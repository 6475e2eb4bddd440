using System;
using System.IO;
using System.Windows.Forms;
using uPhoto;
using uStorageData = uStorage.Data;

partial class LiveAlbumForm
{
	/// <summary>
	/// Shows the condition's folder; the condition is written only by Save.
	/// </summary>
	internal void SetItem(uStorageData.LiveAlbumCondition item)
	{
		condition = item;
		folderTextBox.Text = item.Path;
		modified = false;
	}

	internal uStorageData.LiveAlbumCondition Condition()
	{
		return condition;
	}

	internal void SetAddEventHandler(EventHandler handler)
	{
		okHandler = handler;
	}

	internal void SetRemoveEventHandler(EventHandler handler)
	{
		cancelHandler = handler;
	}

	/// <summary>
	/// Add and remove are offered only while the owner allows it (more than one condition).
	/// </summary>
	internal void SetButtonsEnablement(bool enabled)
	{
		okButton.Enabled = enabled;
		cancelButton.Enabled = enabled;
	}

	/// <summary>
	/// The folder must exist; if it does not, the error mark is shown beside the box.
	/// </summary>
	internal new bool Validate()
	{
		if (!Directory.Exists(folderTextBox.Text.Trim()))
		{
			errorProvider.SetError(folderTextBox, TR.Duplicates.This_folder_does_not_exist_no_more);
			return false;
		}
		errorProvider.SetError(folderTextBox, string.Empty);
		return true;
	}

	/// <summary>
	/// Writes an edited folder into the condition.
	/// </summary>
	internal void Save()
	{
		if (modified)
		{
			condition.Path = folderTextBox.Text.Trim();
			modified = false;
		}
	}

	private void folderTextBox_TextChanged(object sender, EventArgs e)
	{
		modified = true;
	}

	private void browseButton_Click(object sender, EventArgs e)
	{
		using (FolderBrowserDialog dialog = new FolderBrowserDialog())
		{
			if (Directory.Exists(folderTextBox.Text))
			{
				dialog.SelectedPath = folderTextBox.Text;
			}
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				folderTextBox.Text = dialog.SelectedPath;
			}
		}
	}

	private void okButton_Click(object sender, EventArgs e)
	{
		okHandler?.Invoke(this, e);
	}

	private void cancelButton_Click(object sender, EventArgs e)
	{
		cancelHandler?.Invoke(this, e);
	}
}
