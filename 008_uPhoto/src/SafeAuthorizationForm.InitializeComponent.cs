// The designer half of SafeAuthorizationForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class SafeAuthorizationForm
{
	/// <summary>
	/// Enter closes with OK, which OnFormClosing may still refuse; Escape closes with Cancel.
	/// </summary>
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		labelSafe = new global::System.Windows.Forms.Label();
		textPassword = new global::System.Windows.Forms.TextBox();
		labelPassword = new global::System.Windows.Forms.Label();
		buttonCancel = new global::System.Windows.Forms.Button();
		buttonOk = new global::System.Windows.Forms.Button();
		comboSafes = new global::System.Windows.Forms.ComboBox();
		labelLeaveSafe = new global::System.Windows.Forms.Label();
		labelWrongPassword = new global::System.Windows.Forms.Label();
		labelImage = new global::System.Windows.Forms.Label();
		labelForgotPassword = new global::System.Windows.Forms.Label();
		SuspendLayout();
		labelSafe.Location = new global::System.Drawing.Point(12, 12);
		Controls.Add(labelSafe);
		textPassword.Location = new global::System.Drawing.Point(12, 42);
		Controls.Add(textPassword);
		labelPassword.Location = new global::System.Drawing.Point(12, 72);
		Controls.Add(labelPassword);
		buttonCancel.Location = new global::System.Drawing.Point(12, 102);
		Controls.Add(buttonCancel);
		buttonOk.Location = new global::System.Drawing.Point(12, 132);
		Controls.Add(buttonOk);
		comboSafes.Location = new global::System.Drawing.Point(12, 162);
		Controls.Add(comboSafes);
		labelLeaveSafe.Location = new global::System.Drawing.Point(12, 192);
		Controls.Add(labelLeaveSafe);
		labelWrongPassword.Location = new global::System.Drawing.Point(12, 222);
		Controls.Add(labelWrongPassword);
		labelImage.Location = new global::System.Drawing.Point(12, 252);
		Controls.Add(labelImage);
		labelForgotPassword.Location = new global::System.Drawing.Point(12, 282);
		Controls.Add(labelForgotPassword);
		buttonOk.DialogResult = global::System.Windows.Forms.DialogResult.OK;
		AcceptButton = buttonOk;
		buttonCancel.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
		CancelButton = buttonCancel;
		ClientSize = new global::System.Drawing.Size(400, 324);
		ResumeLayout(false);
		PerformLayout();
	}
}
