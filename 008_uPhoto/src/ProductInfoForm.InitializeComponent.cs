// The designer half of ProductInfoForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class ProductInfoForm
{
    private void InitializeComponent()
    {
        components = new global::System.ComponentModel.Container();
        titleLabel = new global::System.Windows.Forms.Label();
        infoLabel = new global::System.Windows.Forms.Label();
        okButton = new global::System.Windows.Forms.Button();
        cancelButton = new global::System.Windows.Forms.Button();
        SuspendLayout();
        titleLabel.Location = new global::System.Drawing.Point(12, 12);
        Controls.Add(titleLabel);
        infoLabel.Location = new global::System.Drawing.Point(12, 42);
        Controls.Add(infoLabel);
        okButton.Location = new global::System.Drawing.Point(12, 72);
        Controls.Add(okButton);
        cancelButton.Location = new global::System.Drawing.Point(12, 102);
        Controls.Add(cancelButton);
        okButton.DialogResult = global::System.Windows.Forms.DialogResult.OK;
        AcceptButton = okButton;
        cancelButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
        CancelButton = cancelButton;
        ClientSize = new global::System.Drawing.Size(400, 144);
        ResumeLayout(false);
        PerformLayout();
    }
}
