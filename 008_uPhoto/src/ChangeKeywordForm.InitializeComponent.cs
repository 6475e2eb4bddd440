// The designer half of ChangeKeywordForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class ChangeKeywordForm
{
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		label1 = new global::System.Windows.Forms.Label();
		lblNewKeyword = new global::System.Windows.Forms.Label();
		txtKeyword = new global::System.Windows.Forms.TextBox();
		btnCancel = new global::System.Windows.Forms.Button();
		btnOk = new global::System.Windows.Forms.Button();
		SuspendLayout();
		label1.Location = new global::System.Drawing.Point(12, 12);
		Controls.Add(label1);
		lblNewKeyword.Location = new global::System.Drawing.Point(12, 42);
		Controls.Add(lblNewKeyword);
		txtKeyword.Location = new global::System.Drawing.Point(12, 72);
		Controls.Add(txtKeyword);
		btnCancel.Location = new global::System.Drawing.Point(12, 102);
		Controls.Add(btnCancel);
		btnOk.Location = new global::System.Drawing.Point(12, 132);
		Controls.Add(btnOk);
		btnOk.DialogResult = global::System.Windows.Forms.DialogResult.OK;
		AcceptButton = btnOk;
		btnCancel.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
		CancelButton = btnCancel;
		ClientSize = new global::System.Drawing.Size(400, 174);
		ResumeLayout(false);
		PerformLayout();
	}
}
