// The designer half of TechnicalDetailsForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class TechnicalDetailsForm
{
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		closeButton = new global::System.Windows.Forms.Button();
		detailsTextBox = new global::System.Windows.Forms.TextBox();
		SuspendLayout();
		closeButton.Location = new global::System.Drawing.Point(12, 12);
		Controls.Add(closeButton);
		detailsTextBox.Location = new global::System.Drawing.Point(12, 42);
		Controls.Add(detailsTextBox);
		closeButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
		CancelButton = closeButton;
		ClientSize = new global::System.Drawing.Size(400, 120);
		ResumeLayout(false);
		PerformLayout();
	}
}
