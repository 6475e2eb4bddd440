// The designer half of LibraryManagerForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class LibraryManagerForm
{
    private void InitializeComponent()
    {
        components = new global::System.ComponentModel.Container();
        btnYes = new global::System.Windows.Forms.Button();
        btnRelink = new global::System.Windows.Forms.Button();
        lblTitle = new global::System.Windows.Forms.Label();
        lblNote = new global::System.Windows.Forms.Label();
        btnCancel = new global::System.Windows.Forms.Button();
        lblDescription = new global::System.Windows.Forms.Label();
        SuspendLayout();
        btnYes.Location = new global::System.Drawing.Point(12, 12);
        Controls.Add(btnYes);
        btnRelink.Location = new global::System.Drawing.Point(12, 42);
        Controls.Add(btnRelink);
        lblTitle.Location = new global::System.Drawing.Point(12, 72);
        Controls.Add(lblTitle);
        lblNote.Location = new global::System.Drawing.Point(12, 102);
        Controls.Add(lblNote);
        btnCancel.Location = new global::System.Drawing.Point(12, 132);
        Controls.Add(btnCancel);
        lblDescription.Location = new global::System.Drawing.Point(12, 162);
        Controls.Add(lblDescription);
        btnCancel.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
        CancelButton = btnCancel;
        ClientSize = new global::System.Drawing.Size(400, 204);
        ResumeLayout(false);
        PerformLayout();
    }
}
