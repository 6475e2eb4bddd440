// The designer half of PleaseRegisterForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class PleaseRegisterForm
{
    private void InitializeComponent()
    {
        components = new global::System.ComponentModel.Container();
        closeButton = new global::System.Windows.Forms.Button();
        messageLabel = new global::System.Windows.Forms.Label();
        registerLinkLabel = new global::System.Windows.Forms.LinkLabel();
        SuspendLayout();
        closeButton.Location = new global::System.Drawing.Point(12, 12);
        Controls.Add(closeButton);
        messageLabel.Location = new global::System.Drawing.Point(12, 42);
        Controls.Add(messageLabel);
        registerLinkLabel.Location = new global::System.Drawing.Point(12, 72);
        Controls.Add(registerLinkLabel);
        closeButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
        CancelButton = closeButton;
        ClientSize = new global::System.Drawing.Size(400, 120);
        ResumeLayout(false);
        PerformLayout();
    }
}
