// The designer half of KnownFoldersForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class KnownFoldersForm
{
    private void InitializeComponent()
    {
        components = new global::System.ComponentModel.Container();
        okButton = new global::System.Windows.Forms.Button();
        trackLabel = new global::System.Windows.Forms.Label();
        foldersListView = new global::System.Windows.Forms.ListView();
        foldersColumnHeader = new global::System.Windows.Forms.ColumnHeader();
        addButton = new global::System.Windows.Forms.Button();
        contextMenu = new global::System.Windows.Forms.ContextMenuStrip(components);
        contextMenuItem1 = new global::System.Windows.Forms.ToolStripMenuItem();
        contextMenuItem2 = new global::System.Windows.Forms.ToolStripMenuItem();
        SuspendLayout();
        okButton.Location = new global::System.Drawing.Point(12, 12);
        Controls.Add(okButton);
        trackLabel.Location = new global::System.Drawing.Point(12, 42);
        Controls.Add(trackLabel);
        foldersListView.Location = new global::System.Drawing.Point(12, 72);
        Controls.Add(foldersListView);
        addButton.Location = new global::System.Drawing.Point(12, 102);
        Controls.Add(addButton);
        okButton.DialogResult = global::System.Windows.Forms.DialogResult.OK;
        AcceptButton = okButton;
        ClientSize = new global::System.Drawing.Size(400, 144);
        ResumeLayout(false);
        PerformLayout();
    }
}
