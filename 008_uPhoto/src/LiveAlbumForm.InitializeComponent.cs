// The designer half of LiveAlbumForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class LiveAlbumForm
{
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		okButton = new global::System.Windows.Forms.Button();
		cancelButton = new global::System.Windows.Forms.Button();
		folderLabel = new global::System.Windows.Forms.Label();
		folderTextBox = new global::System.Windows.Forms.TextBox();
		browseButton = new global::System.Windows.Forms.Button();
		errorProvider = new global::System.Windows.Forms.ErrorProvider(components);
		SuspendLayout();
		okButton.Location = new global::System.Drawing.Point(12, 12);
		Controls.Add(okButton);
		cancelButton.Location = new global::System.Drawing.Point(12, 42);
		Controls.Add(cancelButton);
		folderLabel.Location = new global::System.Drawing.Point(12, 72);
		Controls.Add(folderLabel);
		folderTextBox.Location = new global::System.Drawing.Point(12, 102);
		Controls.Add(folderTextBox);
		browseButton.Location = new global::System.Drawing.Point(12, 132);
		Controls.Add(browseButton);
		okButton.DialogResult = global::System.Windows.Forms.DialogResult.OK;
		AcceptButton = okButton;
		cancelButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
		CancelButton = cancelButton;
		ClientSize = new global::System.Drawing.Size(400, 174);
		ResumeLayout(false);
		PerformLayout();
	}
}
