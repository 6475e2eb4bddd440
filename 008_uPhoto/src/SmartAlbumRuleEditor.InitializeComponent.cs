// The designer half of SmartAlbumRuleEditor (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class SmartAlbumRuleEditor
{
	/// <summary>
	/// Creates the editor's controls and attribute menu items, then stacks each control 30 pixels
	/// lower while layout is suspended.
	/// </summary>
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		cmbOperator = new global::System.Windows.Forms.ComboBox();
		cmbAttributesText = new global::System.Windows.Forms.ComboBox();
		btnRemove = new global::System.Windows.Forms.Button();
		btnAdd = new global::System.Windows.Forms.Button();
		label1 = new global::System.Windows.Forms.Label();
		numericUpDown1 = new global::System.Windows.Forms.NumericUpDown();
		cmbValueList = new global::System.Windows.Forms.ComboBox();
		menuStrip_Attributes = new global::System.Windows.Forms.ContextMenuStrip(components);
		tsmiFiles = new global::System.Windows.Forms.ToolStripMenuItem();
		tsmiTags = new global::System.Windows.Forms.ToolStripMenuItem();
		tsmiXMP = new global::System.Windows.Forms.ToolStripMenuItem();
		tsmiIPTC = new global::System.Windows.Forms.ToolStripMenuItem();
		tsmiExif = new global::System.Windows.Forms.ToolStripMenuItem();
		tsmiRawImages = new global::System.Windows.Forms.ToolStripMenuItem();
		toolStripSeparator1 = new global::System.Windows.Forms.ToolStripSeparator();
		txtUsrText = new global::System.Windows.Forms.TextBox();
		comboBox1 = new global::System.Windows.Forms.ComboBox();
		dtpDate2 = new global::System.Windows.Forms.DateTimePicker();
		dtpDate1 = new global::System.Windows.Forms.DateTimePicker();
		localizerTooltip1 = new global::DistanceSettingsPanel();
		SuspendLayout();
		cmbOperator.Location = new global::System.Drawing.Point(12, 12);
		Controls.Add(cmbOperator);
		cmbAttributesText.Location = new global::System.Drawing.Point(12, 42);
		Controls.Add(cmbAttributesText);
		btnRemove.Location = new global::System.Drawing.Point(12, 72);
		Controls.Add(btnRemove);
		btnAdd.Location = new global::System.Drawing.Point(12, 102);
		Controls.Add(btnAdd);
		label1.Location = new global::System.Drawing.Point(12, 132);
		Controls.Add(label1);
		numericUpDown1.Location = new global::System.Drawing.Point(12, 162);
		Controls.Add(numericUpDown1);
		cmbValueList.Location = new global::System.Drawing.Point(12, 192);
		Controls.Add(cmbValueList);
		txtUsrText.Location = new global::System.Drawing.Point(12, 222);
		Controls.Add(txtUsrText);
		comboBox1.Location = new global::System.Drawing.Point(12, 252);
		Controls.Add(comboBox1);
		dtpDate2.Location = new global::System.Drawing.Point(12, 282);
		Controls.Add(dtpDate2);
		dtpDate1.Location = new global::System.Drawing.Point(12, 312);
		Controls.Add(dtpDate1);
		localizerTooltip1.Location = new global::System.Drawing.Point(12, 342);
		Controls.Add(localizerTooltip1);
		ClientSize = new global::System.Drawing.Size(400, 384);
		ResumeLayout(false);
		PerformLayout();
	}
}
