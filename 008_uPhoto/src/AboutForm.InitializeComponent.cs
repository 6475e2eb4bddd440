// The designer half of AboutForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class AboutForm
{
    private void InitializeComponent()
    {
        components = new global::System.ComponentModel.Container();
        lblVersion = new global::System.Windows.Forms.Label();
        lblEndUserLicense = new global::System.Windows.Forms.Label();
        SuspendLayout();
        lblVersion.Location = new global::System.Drawing.Point(12, 12);
        Controls.Add(lblVersion);
        lblEndUserLicense.Location = new global::System.Drawing.Point(12, 42);
        // The licence agreement opens from its label.
        lblEndUserLicense.Click += (_, _) => new LicenseAgreementForm().ShowDialog(this);
        Controls.Add(lblEndUserLicense);
        ClientSize = new global::System.Drawing.Size(400, 120);
        ResumeLayout(false);
        PerformLayout();
    }
}
