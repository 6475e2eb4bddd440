// The designer half of CaptionEditDialog (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class CaptionEditDialog
{
    private void InitializeComponent()
    {
        components = new global::System.ComponentModel.Container();
        okButton = new global::System.Windows.Forms.Button();
        cancelButton = new global::System.Windows.Forms.Button();
        changeCaptionCheckBox = new global::System.Windows.Forms.CheckBox();
        captionTextBox = new global::System.Windows.Forms.TextBox();
        descriptionTextBox = new global::System.Windows.Forms.TextBox();
        changeDescriptionCheckBox = new global::System.Windows.Forms.CheckBox();
        SuspendLayout();
        okButton.Location = new global::System.Drawing.Point(12, 12);
        Controls.Add(okButton);
        cancelButton.Location = new global::System.Drawing.Point(12, 42);
        Controls.Add(cancelButton);
        changeCaptionCheckBox.Location = new global::System.Drawing.Point(12, 72);
        Controls.Add(changeCaptionCheckBox);
        captionTextBox.Location = new global::System.Drawing.Point(12, 102);
        Controls.Add(captionTextBox);
        descriptionTextBox.Location = new global::System.Drawing.Point(12, 132);
        Controls.Add(descriptionTextBox);
        changeDescriptionCheckBox.Location = new global::System.Drawing.Point(12, 162);
        Controls.Add(changeDescriptionCheckBox);
        okButton.DialogResult = global::System.Windows.Forms.DialogResult.OK;
        AcceptButton = okButton;
        cancelButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
        CancelButton = cancelButton;
        ClientSize = new global::System.Drawing.Size(400, 204);
        ResumeLayout(false);
        PerformLayout();
    }
}
