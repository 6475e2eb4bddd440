// The designer half of MoveDatabaseDialog (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class MoveDatabaseDialog
{
    private void InitializeComponent()
    {
        components = new global::System.ComponentModel.Container();
        warningLabel = new global::System.Windows.Forms.Label();
        questionLabel = new global::System.Windows.Forms.Label();
        overwriteButton = new global::System.Windows.Forms.Button();
        switchButton = new global::System.Windows.Forms.Button();
        cancelButton = new global::System.Windows.Forms.Button();
        SuspendLayout();
        warningLabel.Location = new global::System.Drawing.Point(12, 12);
        Controls.Add(warningLabel);
        questionLabel.Location = new global::System.Drawing.Point(12, 42);
        Controls.Add(questionLabel);
        overwriteButton.Location = new global::System.Drawing.Point(12, 72);
        Controls.Add(overwriteButton);
        switchButton.Location = new global::System.Drawing.Point(12, 102);
        Controls.Add(switchButton);
        cancelButton.Location = new global::System.Drawing.Point(12, 132);
        Controls.Add(cancelButton);
        // Overwrite answers Yes and Switch No, as frmMoveDatabaseWarning's buttons do (Library.cs reads them).
        overwriteButton.DialogResult = global::System.Windows.Forms.DialogResult.Yes;
        switchButton.DialogResult = global::System.Windows.Forms.DialogResult.No;
        cancelButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
        CancelButton = cancelButton;
        ClientSize = new global::System.Drawing.Size(400, 174);
        ResumeLayout(false);
        PerformLayout();
    }
}
