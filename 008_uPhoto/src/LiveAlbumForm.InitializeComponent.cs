// The designer half of LiveAlbumForm (its .Designer.cs is not in the tree). The form is one row
// of the live album's folder conditions, hosted inside ucView_LiveAlbum's panel, so it is not a
// top-level window: the folder box with its browse button, then the add (+) and remove (-)
// buttons that raise the handlers the owner sets.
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
		folderLabel.AutoSize = true;
		folderLabel.Location = new global::System.Drawing.Point(3, 8);
		folderTextBox.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
		folderTextBox.Location = new global::System.Drawing.Point(60, 5);
		folderTextBox.Size = new global::System.Drawing.Size(232, 23);
		folderTextBox.TextChanged += folderTextBox_TextChanged;
		browseButton.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
		browseButton.Location = new global::System.Drawing.Point(296, 4);
		browseButton.Size = new global::System.Drawing.Size(30, 25);
		browseButton.Text = "...";
		browseButton.Click += browseButton_Click;
		okButton.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
		okButton.Location = new global::System.Drawing.Point(330, 4);
		okButton.Size = new global::System.Drawing.Size(25, 25);
		okButton.Text = "+";
		okButton.Click += okButton_Click;
		cancelButton.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
		cancelButton.Location = new global::System.Drawing.Point(359, 4);
		cancelButton.Size = new global::System.Drawing.Size(25, 25);
		cancelButton.Text = "-";
		cancelButton.Click += cancelButton_Click;
		errorProvider.ContainerControl = this;
		TopLevel = false;
		FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.None;
		ShowInTaskbar = false;
		ClientSize = new global::System.Drawing.Size(388, 33);
		Controls.Add(folderLabel);
		Controls.Add(folderTextBox);
		Controls.Add(browseButton);
		Controls.Add(okButton);
		Controls.Add(cancelButton);
		ResumeLayout(false);
		PerformLayout();
	}
}
