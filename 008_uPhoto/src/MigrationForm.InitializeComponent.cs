// The designer half of MigrationForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class MigrationForm
{
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		lblMsgHdr = new global::System.Windows.Forms.Label();
		lblMsg = new global::System.Windows.Forms.Label();
		lblLink = new global::System.Windows.Forms.LinkLabel();
		btnMigrateAction = new global::System.Windows.Forms.Button();
		btnDismissAction = new global::System.Windows.Forms.Button();
		SuspendLayout();
		lblMsgHdr.Location = new global::System.Drawing.Point(12, 12);
		Controls.Add(lblMsgHdr);
		lblMsg.Location = new global::System.Drawing.Point(12, 42);
		Controls.Add(lblMsg);
		lblLink.Location = new global::System.Drawing.Point(12, 72);
		Controls.Add(lblLink);
		btnMigrateAction.Location = new global::System.Drawing.Point(12, 102);
		Controls.Add(btnMigrateAction);
		btnDismissAction.Location = new global::System.Drawing.Point(12, 132);
		Controls.Add(btnDismissAction);
		ClientSize = new global::System.Drawing.Size(400, 174);
		ResumeLayout(false);
		PerformLayout();
	}
}
