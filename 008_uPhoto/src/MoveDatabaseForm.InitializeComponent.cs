// The designer half of MoveDatabaseForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class MoveDatabaseForm
{
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		messageLabel = new global::System.Windows.Forms.Label();
		locationLabel = new global::System.Windows.Forms.Label();
		progressBar = new global::System.Windows.Forms.ProgressBar();
		SuspendLayout();
		messageLabel.Location = new global::System.Drawing.Point(12, 12);
		Controls.Add(messageLabel);
		locationLabel.Location = new global::System.Drawing.Point(12, 42);
		Controls.Add(locationLabel);
		progressBar.Location = new global::System.Drawing.Point(12, 72);
		Controls.Add(progressBar);
		ClientSize = new global::System.Drawing.Size(400, 120);
		ResumeLayout(false);
		PerformLayout();
	}
}
