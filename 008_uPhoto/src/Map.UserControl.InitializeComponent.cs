// The designer half of DistanceSettingsPanel (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class DistanceSettingsPanel
{
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		distanceUpDown = new global::System.Windows.Forms.NumericUpDown();
		unitComboBox = new global::System.Windows.Forms.ComboBox();
		unitButton = new global::GroupedButton();
		distanceLabel = new global::System.Windows.Forms.Label();
		unitLabel = new global::System.Windows.Forms.Label();
		SuspendLayout();
		distanceUpDown.Location = new global::System.Drawing.Point(12, 12);
		Controls.Add(distanceUpDown);
		unitComboBox.Location = new global::System.Drawing.Point(12, 42);
		Controls.Add(unitComboBox);
		unitButton.Location = new global::System.Drawing.Point(12, 72);
		Controls.Add(unitButton);
		distanceLabel.Location = new global::System.Drawing.Point(12, 102);
		Controls.Add(distanceLabel);
		unitLabel.Location = new global::System.Drawing.Point(12, 132);
		Controls.Add(unitLabel);
		ResumeLayout(false);
		PerformLayout();
	}
}
