// The designer half of GooglePhotosShareForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class GooglePhotosShareForm
{
	/// <summary>
	/// Stacks the controls 30 pixels apart, y=12 to 372, in a 414-pixel-high client area; Esc
	/// clicks cancelButton.
	/// </summary>
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		headerLabel = new global::System.Windows.Forms.Label();
		publishButton = new global::System.Windows.Forms.Button();
		cancelButton = new global::System.Windows.Forms.Button();
		photoSizeLabel = new global::System.Windows.Forms.Label();
		accountLabel = new global::System.Windows.Forms.Label();
		photoSizeComboBox = new global::System.Windows.Forms.ComboBox();
		changeAccountsButton = new global::System.Windows.Forms.Button();
		albumTitleLabel = new global::System.Windows.Forms.Label();
		albumTitleTextBox = new global::System.Windows.Forms.TextBox();
		formatsLabel = new global::System.Windows.Forms.Label();
		infoLabel = new global::System.Windows.Forms.Label();
		storageLabel = new global::System.Windows.Forms.Label();
		noteLabel = new global::System.Windows.Forms.Label();
		SuspendLayout();
		headerLabel.Location = new global::System.Drawing.Point(12, 12);
		Controls.Add(headerLabel);
		publishButton.Location = new global::System.Drawing.Point(12, 42);
		Controls.Add(publishButton);
		cancelButton.Location = new global::System.Drawing.Point(12, 72);
		Controls.Add(cancelButton);
		photoSizeLabel.Location = new global::System.Drawing.Point(12, 102);
		Controls.Add(photoSizeLabel);
		accountLabel.Location = new global::System.Drawing.Point(12, 132);
		Controls.Add(accountLabel);
		photoSizeComboBox.Location = new global::System.Drawing.Point(12, 162);
		Controls.Add(photoSizeComboBox);
		changeAccountsButton.Location = new global::System.Drawing.Point(12, 192);
		Controls.Add(changeAccountsButton);
		albumTitleLabel.Location = new global::System.Drawing.Point(12, 222);
		Controls.Add(albumTitleLabel);
		albumTitleTextBox.Location = new global::System.Drawing.Point(12, 252);
		Controls.Add(albumTitleTextBox);
		formatsLabel.Location = new global::System.Drawing.Point(12, 282);
		Controls.Add(formatsLabel);
		infoLabel.Location = new global::System.Drawing.Point(12, 312);
		Controls.Add(infoLabel);
		storageLabel.Location = new global::System.Drawing.Point(12, 342);
		Controls.Add(storageLabel);
		noteLabel.Location = new global::System.Drawing.Point(12, 372);
		Controls.Add(noteLabel);
		cancelButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
		CancelButton = cancelButton;
		ClientSize = new global::System.Drawing.Size(400, 414);
		ResumeLayout(false);
		PerformLayout();
	}
}
