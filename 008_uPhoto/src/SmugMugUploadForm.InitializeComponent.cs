// The designer half of SmugMugUploadForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class SmugMugUploadForm
{
	/// <summary>
	/// Creates and stacks the dialog's controls 30 pixels apart; buttonCancel, also pressed by
	/// Escape, closes the dialog with Cancel.
	/// </summary>
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		labelInfo = new global::System.Windows.Forms.Label();
		buttonPublish = new global::System.Windows.Forms.Button();
		buttonCancel = new global::System.Windows.Forms.Button();
		labelPhotoSize = new global::System.Windows.Forms.Label();
		labelAccount = new global::System.Windows.Forms.Label();
		comboPhotoSize = new global::System.Windows.Forms.ComboBox();
		buttonChangeAccounts = new global::System.Windows.Forms.Button();
		labelAlbumTitle = new global::System.Windows.Forms.Label();
		textAlbumTitle = new global::System.Windows.Forms.TextBox();
		SuspendLayout();
		labelInfo.Location = new global::System.Drawing.Point(12, 12);
		Controls.Add(labelInfo);
		buttonPublish.Location = new global::System.Drawing.Point(12, 42);
		Controls.Add(buttonPublish);
		buttonCancel.Location = new global::System.Drawing.Point(12, 72);
		Controls.Add(buttonCancel);
		labelPhotoSize.Location = new global::System.Drawing.Point(12, 102);
		Controls.Add(labelPhotoSize);
		labelAccount.Location = new global::System.Drawing.Point(12, 132);
		Controls.Add(labelAccount);
		comboPhotoSize.Location = new global::System.Drawing.Point(12, 162);
		Controls.Add(comboPhotoSize);
		buttonChangeAccounts.Location = new global::System.Drawing.Point(12, 192);
		Controls.Add(buttonChangeAccounts);
		labelAlbumTitle.Location = new global::System.Drawing.Point(12, 222);
		Controls.Add(labelAlbumTitle);
		textAlbumTitle.Location = new global::System.Drawing.Point(12, 252);
		Controls.Add(textAlbumTitle);
		buttonCancel.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
		CancelButton = buttonCancel;
		ClientSize = new global::System.Drawing.Size(400, 294);
		ResumeLayout(false);
		PerformLayout();
	}
}
