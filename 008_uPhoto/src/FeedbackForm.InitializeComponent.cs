// The designer half of FeedbackForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class FeedbackForm
{
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		feedbackTextBox = new global::System.Windows.Forms.TextBox();
		sendButton = new global::System.Windows.Forms.Button();
		closeButton = new global::System.Windows.Forms.Button();
		emailLabel = new global::System.Windows.Forms.Label();
		emailTextBox = new global::System.Windows.Forms.TextBox();
		SuspendLayout();
		feedbackTextBox.Location = new global::System.Drawing.Point(12, 12);
		Controls.Add(feedbackTextBox);
		sendButton.Location = new global::System.Drawing.Point(12, 42);
		Controls.Add(sendButton);
		closeButton.Location = new global::System.Drawing.Point(12, 72);
		Controls.Add(closeButton);
		emailLabel.Location = new global::System.Drawing.Point(12, 102);
		Controls.Add(emailLabel);
		emailTextBox.Location = new global::System.Drawing.Point(12, 132);
		Controls.Add(emailTextBox);
		closeButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
		CancelButton = closeButton;
		ClientSize = new global::System.Drawing.Size(400, 174);
		ResumeLayout(false);
		PerformLayout();
	}
}
