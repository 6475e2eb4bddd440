// The designer half of ImportResultForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class ImportResultForm
{
    private void InitializeComponent()
    {
        components = new global::System.ComponentModel.Container();
        messageLabel = new global::System.Windows.Forms.Label();
        closeButton = new global::System.Windows.Forms.Button();
        skippedFilesLabel = new global::System.Windows.Forms.Label();
        skippedFilesTextBox = new global::System.Windows.Forms.TextBox();
        SuspendLayout();
        messageLabel.Location = new global::System.Drawing.Point(12, 12);
        Controls.Add(messageLabel);
        closeButton.Location = new global::System.Drawing.Point(12, 42);
        Controls.Add(closeButton);
        skippedFilesLabel.Location = new global::System.Drawing.Point(12, 72);
        Controls.Add(skippedFilesLabel);
        skippedFilesTextBox.Location = new global::System.Drawing.Point(12, 102);
        Controls.Add(skippedFilesTextBox);
        closeButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
        CancelButton = closeButton;
        ClientSize = new global::System.Drawing.Size(400, 144);
        ResumeLayout(false);
        PerformLayout();
    }
}
