// The designer half of ConfirmDeleteForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class ConfirmDeleteForm
{
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		panel1 = new global::System.Windows.Forms.Panel();
		messageLabel = new global::System.Windows.Forms.Label();
		Default = new global::System.Windows.Forms.Button();
		Cancel = new global::System.Windows.Forms.Button();
		SuspendLayout();
		panel1.Location = new global::System.Drawing.Point(12, 12);
		Controls.Add(panel1);
		messageLabel.Location = new global::System.Drawing.Point(12, 42);
		Controls.Add(messageLabel);
		Default.Location = new global::System.Drawing.Point(12, 72);
		Controls.Add(Default);
		Cancel.Location = new global::System.Drawing.Point(12, 102);
		Controls.Add(Cancel);
		ClientSize = new global::System.Drawing.Size(400, 144);
		ResumeLayout(false);
		PerformLayout();
	}
}
