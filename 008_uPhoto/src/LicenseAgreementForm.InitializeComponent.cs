// The designer half of LicenseAgreementForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class LicenseAgreementForm
{
    private void InitializeComponent()
    {
        components = new global::System.ComponentModel.Container();
        licenseTextBox = new global::System.Windows.Forms.RichTextBox();
        okButton = new global::System.Windows.Forms.Button();
        SuspendLayout();
        licenseTextBox.Location = new global::System.Drawing.Point(12, 12);
        Controls.Add(licenseTextBox);
        okButton.Location = new global::System.Drawing.Point(12, 42);
        Controls.Add(okButton);
        okButton.DialogResult = global::System.Windows.Forms.DialogResult.OK;
        AcceptButton = okButton;
        ClientSize = new global::System.Drawing.Size(400, 120);
        ResumeLayout(false);
        PerformLayout();
    }
}
