// The designer half of ImportOptionsForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class ImportOptionsForm
{
	/// <summary>
	/// Creates the twelve controls, stacks them 30 pixels apart from y=12, and makes cancelButton
	/// answer Escape with Cancel.
	/// </summary>
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		startImportButton = new global::System.Windows.Forms.Button();
		changeFolderButton = new global::System.Windows.Forms.Button();
		folderCaptionLabel = new global::System.Windows.Forms.Label();
		folderPathLabel = new global::System.Windows.Forms.Label();
		cancelButton = new global::System.Windows.Forms.Button();
		optionsNoteLabel = new global::System.Windows.Forms.Label();
		localDrivesLabel = new global::System.Windows.Forms.Label();
		localDrivesValueLabel = new global::System.Windows.Forms.Label();
		copiedFilesLabel = new global::System.Windows.Forms.Label();
		eventSplitComboBox = new global::System.Windows.Forms.ComboBox();
		autosplitLabel = new global::System.Windows.Forms.Label();
		autosplitNoteLabel = new global::System.Windows.Forms.Label();
		SuspendLayout();
		startImportButton.Location = new global::System.Drawing.Point(12, 12);
		Controls.Add(startImportButton);
		changeFolderButton.Location = new global::System.Drawing.Point(12, 42);
		Controls.Add(changeFolderButton);
		folderCaptionLabel.Location = new global::System.Drawing.Point(12, 72);
		Controls.Add(folderCaptionLabel);
		folderPathLabel.Location = new global::System.Drawing.Point(12, 102);
		Controls.Add(folderPathLabel);
		cancelButton.Location = new global::System.Drawing.Point(12, 132);
		Controls.Add(cancelButton);
		optionsNoteLabel.Location = new global::System.Drawing.Point(12, 162);
		Controls.Add(optionsNoteLabel);
		localDrivesLabel.Location = new global::System.Drawing.Point(12, 192);
		Controls.Add(localDrivesLabel);
		localDrivesValueLabel.Location = new global::System.Drawing.Point(12, 222);
		Controls.Add(localDrivesValueLabel);
		copiedFilesLabel.Location = new global::System.Drawing.Point(12, 252);
		Controls.Add(copiedFilesLabel);
		eventSplitComboBox.Location = new global::System.Drawing.Point(12, 282);
		Controls.Add(eventSplitComboBox);
		autosplitLabel.Location = new global::System.Drawing.Point(12, 312);
		Controls.Add(autosplitLabel);
		autosplitNoteLabel.Location = new global::System.Drawing.Point(12, 342);
		Controls.Add(autosplitNoteLabel);
		cancelButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
		CancelButton = cancelButton;
		ClientSize = new global::System.Drawing.Size(400, 384);
		ResumeLayout(false);
		PerformLayout();
	}
}
