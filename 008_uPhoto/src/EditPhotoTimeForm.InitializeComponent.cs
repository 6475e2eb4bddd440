// The designer half of EditPhotoTimeForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class EditPhotoTimeForm
{
	/// <summary>
	/// Stacks the fifteen controls 30 pixels apart from y 12; the last sits at 432, plus 42, giving
	/// height 474.
	/// </summary>
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		labelDateRange = new global::System.Windows.Forms.Label();
		labelCurrentRange = new global::System.Windows.Forms.Label();
		labelNewEarliest = new global::System.Windows.Forms.Label();
		labelNewRange = new global::System.Windows.Forms.Label();
		labelNewDateRange = new global::System.Windows.Forms.Label();
		buttonDone = new global::System.Windows.Forms.Button();
		buttonCancel = new global::System.Windows.Forms.Button();
		pickerEarliest = new global::System.Windows.Forms.DateTimePicker();
		checkModifyOriginals = new global::System.Windows.Forms.CheckBox();
		radioShift = new global::System.Windows.Forms.RadioButton();
		groupShift = new global::System.Windows.Forms.GroupBox();
		pickerNewDate = new global::System.Windows.Forms.DateTimePicker();
		labelNewDate = new global::System.Windows.Forms.Label();
		radioSetDate = new global::System.Windows.Forms.RadioButton();
		groupSetDate = new global::System.Windows.Forms.GroupBox();
		SuspendLayout();
		labelDateRange.Location = new global::System.Drawing.Point(12, 12);
		Controls.Add(labelDateRange);
		labelCurrentRange.Location = new global::System.Drawing.Point(12, 42);
		Controls.Add(labelCurrentRange);
		labelNewEarliest.Location = new global::System.Drawing.Point(12, 72);
		Controls.Add(labelNewEarliest);
		labelNewRange.Location = new global::System.Drawing.Point(12, 102);
		Controls.Add(labelNewRange);
		labelNewDateRange.Location = new global::System.Drawing.Point(12, 132);
		Controls.Add(labelNewDateRange);
		buttonDone.Location = new global::System.Drawing.Point(12, 162);
		Controls.Add(buttonDone);
		buttonCancel.Location = new global::System.Drawing.Point(12, 192);
		Controls.Add(buttonCancel);
		pickerEarliest.Location = new global::System.Drawing.Point(12, 222);
		Controls.Add(pickerEarliest);
		checkModifyOriginals.Location = new global::System.Drawing.Point(12, 252);
		Controls.Add(checkModifyOriginals);
		radioShift.Location = new global::System.Drawing.Point(12, 282);
		Controls.Add(radioShift);
		groupShift.Location = new global::System.Drawing.Point(12, 312);
		Controls.Add(groupShift);
		pickerNewDate.Location = new global::System.Drawing.Point(12, 342);
		Controls.Add(pickerNewDate);
		labelNewDate.Location = new global::System.Drawing.Point(12, 372);
		Controls.Add(labelNewDate);
		radioSetDate.Location = new global::System.Drawing.Point(12, 402);
		Controls.Add(radioSetDate);
		groupSetDate.Location = new global::System.Drawing.Point(12, 432);
		Controls.Add(groupSetDate);
		buttonCancel.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
		CancelButton = buttonCancel;
		ClientSize = new global::System.Drawing.Size(400, 474);
		ResumeLayout(false);
		PerformLayout();
	}
}
