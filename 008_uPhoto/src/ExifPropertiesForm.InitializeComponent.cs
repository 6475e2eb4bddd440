// The designer half of ExifPropertiesForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class ExifPropertiesForm
{
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		panel1 = new global::System.Windows.Forms.Panel();
		panel2 = new global::System.Windows.Forms.Panel();
		panel3 = new global::System.Windows.Forms.Panel();
		listView = new global::System.Windows.Forms.ListView();
		columnHeader1 = new global::System.Windows.Forms.ColumnHeader();
		columnHeader2 = new global::System.Windows.Forms.ColumnHeader();
		lbFileValue = new global::System.Windows.Forms.Label();
		label4 = new global::System.Windows.Forms.Label();
		btnClose = new global::System.Windows.Forms.Button();
		SuspendLayout();
		panel1.Location = new global::System.Drawing.Point(12, 12);
		Controls.Add(panel1);
		panel2.Location = new global::System.Drawing.Point(12, 42);
		Controls.Add(panel2);
		panel3.Location = new global::System.Drawing.Point(12, 72);
		Controls.Add(panel3);
		listView.Location = new global::System.Drawing.Point(12, 102);
		Controls.Add(listView);
		lbFileValue.Location = new global::System.Drawing.Point(12, 132);
		Controls.Add(lbFileValue);
		label4.Location = new global::System.Drawing.Point(12, 162);
		Controls.Add(label4);
		btnClose.Location = new global::System.Drawing.Point(12, 192);
		Controls.Add(btnClose);
		btnClose.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
		CancelButton = btnClose;
		ClientSize = new global::System.Drawing.Size(400, 234);
		ResumeLayout(false);
		PerformLayout();
	}
}
