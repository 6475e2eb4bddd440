// The designer half of SafePasswordForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class SafePasswordForm
{
    /// <summary>
    /// Nine controls stack 30 pixels apart from y 12; Enter closes with OK, Escape with Cancel.
    /// </summary>
    private void InitializeComponent()
    {
        components = new global::System.ComponentModel.Container();
        nameLabel = new global::System.Windows.Forms.Label();
        nameTextBox = new global::System.Windows.Forms.TextBox();
        invisibleCheckBox = new global::System.Windows.Forms.CheckBox();
        passwordTextBox = new global::System.Windows.Forms.TextBox();
        passwordLabel = new global::System.Windows.Forms.Label();
        repeatPasswordTextBox = new global::System.Windows.Forms.TextBox();
        repeatPasswordLabel = new global::System.Windows.Forms.Label();
        cancelButton = new global::System.Windows.Forms.Button();
        okButton = new global::System.Windows.Forms.Button();
        SuspendLayout();
        nameLabel.Location = new global::System.Drawing.Point(12, 12);
        Controls.Add(nameLabel);
        nameTextBox.Location = new global::System.Drawing.Point(12, 42);
        Controls.Add(nameTextBox);
        invisibleCheckBox.Location = new global::System.Drawing.Point(12, 72);
        Controls.Add(invisibleCheckBox);
        passwordTextBox.Location = new global::System.Drawing.Point(12, 102);
        Controls.Add(passwordTextBox);
        passwordLabel.Location = new global::System.Drawing.Point(12, 132);
        Controls.Add(passwordLabel);
        repeatPasswordTextBox.Location = new global::System.Drawing.Point(12, 162);
        Controls.Add(repeatPasswordTextBox);
        repeatPasswordLabel.Location = new global::System.Drawing.Point(12, 192);
        Controls.Add(repeatPasswordLabel);
        cancelButton.Location = new global::System.Drawing.Point(12, 222);
        Controls.Add(cancelButton);
        okButton.Location = new global::System.Drawing.Point(12, 252);
        Controls.Add(okButton);
        okButton.DialogResult = global::System.Windows.Forms.DialogResult.OK;
        AcceptButton = okButton;
        cancelButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
        CancelButton = cancelButton;
        ClientSize = new global::System.Drawing.Size(400, 294);
        ResumeLayout(false);
        PerformLayout();
    }
}
