// The designer half of LocationEditForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class LocationEditForm
{
	/// <summary>
	/// Builds the dialog's controls; OK and Cancel set its result and answer Enter and Escape.
	/// </summary>
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		addressGroupBox = new global::System.Windows.Forms.GroupBox();
		textBox1 = new global::System.Windows.Forms.TextBox();
		countryLabel = new global::System.Windows.Forms.Label();
		provinceLabel = new global::System.Windows.Forms.Label();
		cityLabel = new global::System.Windows.Forms.Label();
		sublocationLabel = new global::System.Windows.Forms.Label();
		textBox2 = new global::System.Windows.Forms.TextBox();
		textBox3 = new global::System.Windows.Forms.TextBox();
		textBox4 = new global::System.Windows.Forms.TextBox();
		mapGroupBox = new global::System.Windows.Forms.GroupBox();
		cancelButton = new global::System.Windows.Forms.Button();
		okButton = new global::System.Windows.Forms.Button();
		coordinatesLabel = new global::System.Windows.Forms.Label();
		clearButton = new global::System.Windows.Forms.Button();
		mapHost = new global::System.Windows.Forms.Integration.ElementHost();
		SuspendLayout();
		addressGroupBox.Location = new global::System.Drawing.Point(12, 12);
		Controls.Add(addressGroupBox);
		textBox1.Location = new global::System.Drawing.Point(12, 42);
		Controls.Add(textBox1);
		countryLabel.Location = new global::System.Drawing.Point(12, 72);
		Controls.Add(countryLabel);
		provinceLabel.Location = new global::System.Drawing.Point(12, 102);
		Controls.Add(provinceLabel);
		cityLabel.Location = new global::System.Drawing.Point(12, 132);
		Controls.Add(cityLabel);
		sublocationLabel.Location = new global::System.Drawing.Point(12, 162);
		Controls.Add(sublocationLabel);
		textBox2.Location = new global::System.Drawing.Point(12, 192);
		Controls.Add(textBox2);
		textBox3.Location = new global::System.Drawing.Point(12, 222);
		Controls.Add(textBox3);
		textBox4.Location = new global::System.Drawing.Point(12, 252);
		Controls.Add(textBox4);
		mapGroupBox.Location = new global::System.Drawing.Point(12, 282);
		Controls.Add(mapGroupBox);
		cancelButton.Location = new global::System.Drawing.Point(12, 312);
		Controls.Add(cancelButton);
		okButton.Location = new global::System.Drawing.Point(12, 342);
		Controls.Add(okButton);
		coordinatesLabel.Location = new global::System.Drawing.Point(12, 372);
		Controls.Add(coordinatesLabel);
		clearButton.Location = new global::System.Drawing.Point(12, 402);
		Controls.Add(clearButton);
		mapHost.Location = new global::System.Drawing.Point(12, 432);
		Controls.Add(mapHost);
		okButton.Click += okButton_Click;
		clearButton.Click += clearButton_Click;
		okButton.DialogResult = global::System.Windows.Forms.DialogResult.OK;
		AcceptButton = okButton;
		cancelButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
		CancelButton = cancelButton;
		ClientSize = new global::System.Drawing.Size(400, 474);
		ResumeLayout(false);
		PerformLayout();
	}
}
