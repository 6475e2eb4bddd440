// The designer half of ProtectPhotosDialog (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class ProtectPhotosDialog
{
    /// <summary>
    /// Controls stack 30 pixels apart at x 12; Enter closes with OK, Escape with Cancel.
    /// </summary>
    private void InitializeComponent()
    {
        components = new global::System.ComponentModel.Container();
        safeLabel = new global::System.Windows.Forms.Label();
        safeNameTextBox = new global::System.Windows.Forms.TextBox();
        passwordTextBox = new global::System.Windows.Forms.TextBox();
        passwordLabel = new global::System.Windows.Forms.Label();
        repeatPasswordTextBox = new global::System.Windows.Forms.TextBox();
        repeatPasswordLabel = new global::System.Windows.Forms.Label();
        cancelButton = new global::System.Windows.Forms.Button();
        okButton = new global::System.Windows.Forms.Button();
        moveIntoLabel = new global::System.Windows.Forms.Label();
        existingSafeRadioButton = new global::System.Windows.Forms.RadioButton();
        newSafeRadioButton = new global::System.Windows.Forms.RadioButton();
        safeGroupBox = new global::System.Windows.Forms.GroupBox();
        invisibleSafeCheckBox = new global::System.Windows.Forms.CheckBox();
        safesLocationLabel = new global::System.Windows.Forms.Label();
        safesListBox = new global::System.Windows.Forms.ListBox();
        SuspendLayout();
        safeLabel.Location = new global::System.Drawing.Point(12, 12);
        Controls.Add(safeLabel);
        safeNameTextBox.Location = new global::System.Drawing.Point(12, 42);
        Controls.Add(safeNameTextBox);
        passwordTextBox.Location = new global::System.Drawing.Point(12, 72);
        Controls.Add(passwordTextBox);
        passwordLabel.Location = new global::System.Drawing.Point(12, 102);
        Controls.Add(passwordLabel);
        repeatPasswordTextBox.Location = new global::System.Drawing.Point(12, 132);
        Controls.Add(repeatPasswordTextBox);
        repeatPasswordLabel.Location = new global::System.Drawing.Point(12, 162);
        Controls.Add(repeatPasswordLabel);
        cancelButton.Location = new global::System.Drawing.Point(12, 192);
        Controls.Add(cancelButton);
        okButton.Location = new global::System.Drawing.Point(12, 222);
        Controls.Add(okButton);
        moveIntoLabel.Location = new global::System.Drawing.Point(12, 252);
        Controls.Add(moveIntoLabel);
        existingSafeRadioButton.Location = new global::System.Drawing.Point(12, 282);
        Controls.Add(existingSafeRadioButton);
        newSafeRadioButton.Location = new global::System.Drawing.Point(12, 312);
        Controls.Add(newSafeRadioButton);
        safeGroupBox.Location = new global::System.Drawing.Point(12, 342);
        Controls.Add(safeGroupBox);
        invisibleSafeCheckBox.Location = new global::System.Drawing.Point(12, 372);
        Controls.Add(invisibleSafeCheckBox);
        safesLocationLabel.Location = new global::System.Drawing.Point(12, 402);
        Controls.Add(safesLocationLabel);
        safesListBox.Location = new global::System.Drawing.Point(12, 432);
        Controls.Add(safesListBox);
        okButton.DialogResult = global::System.Windows.Forms.DialogResult.OK;
        AcceptButton = okButton;
        cancelButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
        CancelButton = cancelButton;
        ClientSize = new global::System.Drawing.Size(400, 474);
        ResumeLayout(false);
        PerformLayout();
    }
}
