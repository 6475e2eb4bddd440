// The designer half of RegistrationForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class RegistrationForm
{
    private void InitializeComponent()
    {
        components = new global::System.ComponentModel.Container();
        closeButton = new global::System.Windows.Forms.Button();
        messageLabel = new global::System.Windows.Forms.Label();
        registerLink = new global::System.Windows.Forms.LinkLabel();
        undoButton = new global::System.Windows.Forms.Button();
        SuspendLayout();
        closeButton.Location = new global::System.Drawing.Point(12, 12);
        Controls.Add(closeButton);
        messageLabel.Location = new global::System.Drawing.Point(12, 42);
        Controls.Add(messageLabel);
        registerLink.Location = new global::System.Drawing.Point(12, 72);
        Controls.Add(registerLink);
        undoButton.Location = new global::System.Drawing.Point(12, 102);
        Controls.Add(undoButton);
        closeButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
        CancelButton = closeButton;
        ClientSize = new global::System.Drawing.Size(400, 144);
        ResumeLayout(false);
        PerformLayout();
    }
}
