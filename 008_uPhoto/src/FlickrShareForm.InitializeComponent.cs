// The designer half of FlickrShareForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class FlickrShareForm
{
	/// <summary>
	/// Stacks the controls 30 pixels apart from y=12; Esc clicks cancelButton, which closes the
	/// dialog with Cancel.
	/// </summary>
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		accountLabel = new global::System.Windows.Forms.Label();
		viewableByLabel = new global::System.Windows.Forms.Label();
		publishButton = new global::System.Windows.Forms.Button();
		cancelButton = new global::System.Windows.Forms.Button();
		photoSizeLabel = new global::System.Windows.Forms.Label();
		accountNameLabel = new global::System.Windows.Forms.Label();
		viewableByComboBox = new global::System.Windows.Forms.ComboBox();
		photoSizeComboBox = new global::System.Windows.Forms.ComboBox();
		changeAccountsButton = new global::System.Windows.Forms.Button();
		setNameLabel = new global::System.Windows.Forms.Label();
		setNameTextBox = new global::System.Windows.Forms.TextBox();
		infoLabel = new global::System.Windows.Forms.Label();
		rawWarningLabel = new global::System.Windows.Forms.Label();
		SuspendLayout();
		accountLabel.Location = new global::System.Drawing.Point(12, 12);
		Controls.Add(accountLabel);
		viewableByLabel.Location = new global::System.Drawing.Point(12, 42);
		Controls.Add(viewableByLabel);
		publishButton.Location = new global::System.Drawing.Point(12, 72);
		Controls.Add(publishButton);
		cancelButton.Location = new global::System.Drawing.Point(12, 102);
		Controls.Add(cancelButton);
		photoSizeLabel.Location = new global::System.Drawing.Point(12, 132);
		Controls.Add(photoSizeLabel);
		accountNameLabel.Location = new global::System.Drawing.Point(12, 162);
		Controls.Add(accountNameLabel);
		viewableByComboBox.Location = new global::System.Drawing.Point(12, 192);
		Controls.Add(viewableByComboBox);
		photoSizeComboBox.Location = new global::System.Drawing.Point(12, 222);
		Controls.Add(photoSizeComboBox);
		changeAccountsButton.Location = new global::System.Drawing.Point(12, 252);
		Controls.Add(changeAccountsButton);
		setNameLabel.Location = new global::System.Drawing.Point(12, 282);
		Controls.Add(setNameLabel);
		setNameTextBox.Location = new global::System.Drawing.Point(12, 312);
		Controls.Add(setNameTextBox);
		infoLabel.Location = new global::System.Drawing.Point(12, 342);
		Controls.Add(infoLabel);
		rawWarningLabel.Location = new global::System.Drawing.Point(12, 372);
		Controls.Add(rawWarningLabel);
		cancelButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
		CancelButton = cancelButton;
		ClientSize = new global::System.Drawing.Size(400, 414);
		ResumeLayout(false);
		PerformLayout();
	}
}
