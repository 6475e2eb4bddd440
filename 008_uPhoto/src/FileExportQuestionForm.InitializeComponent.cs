// The designer half of FileExportQuestionForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class FileExportQuestionForm
{
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		cancelExportButton = new global::System.Windows.Forms.Button();
		fileExistsLabel = new global::System.Windows.Forms.Label();
		messageLabel = new global::System.Windows.Forms.Label();
		replaceButton = new global::System.Windows.Forms.Button();
		skipButton = new global::System.Windows.Forms.Button();
		applyToOthersCheckBox = new global::System.Windows.Forms.CheckBox();
		keepBothButton = new global::System.Windows.Forms.Button();
		SuspendLayout();
		cancelExportButton.Location = new global::System.Drawing.Point(12, 12);
		Controls.Add(cancelExportButton);
		fileExistsLabel.Location = new global::System.Drawing.Point(12, 42);
		Controls.Add(fileExistsLabel);
		messageLabel.Location = new global::System.Drawing.Point(12, 72);
		Controls.Add(messageLabel);
		replaceButton.Location = new global::System.Drawing.Point(12, 102);
		Controls.Add(replaceButton);
		skipButton.Location = new global::System.Drawing.Point(12, 132);
		Controls.Add(skipButton);
		applyToOthersCheckBox.Location = new global::System.Drawing.Point(12, 162);
		Controls.Add(applyToOthersCheckBox);
		keepBothButton.Location = new global::System.Drawing.Point(12, 192);
		Controls.Add(keepBothButton);
		ClientSize = new global::System.Drawing.Size(400, 234);
		ResumeLayout(false);
		PerformLayout();
	}
}
