// The designer half of TroubleshootingForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class TroubleshootingForm
{
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		btnClose = new global::System.Windows.Forms.Button();
		lblOpenGLInfo = new global::System.Windows.Forms.Label();
		txtOpenGLInfo = new global::System.Windows.Forms.TextBox();
		lblLocateLog = new global::System.Windows.Forms.Label();
		chkWriteLog = new global::System.Windows.Forms.CheckBox();
		btnRemoveFaces = new global::System.Windows.Forms.Button();
		SuspendLayout();
		btnClose.Location = new global::System.Drawing.Point(12, 12);
		Controls.Add(btnClose);
		lblOpenGLInfo.Location = new global::System.Drawing.Point(12, 42);
		Controls.Add(lblOpenGLInfo);
		txtOpenGLInfo.Location = new global::System.Drawing.Point(12, 72);
		Controls.Add(txtOpenGLInfo);
		lblLocateLog.Location = new global::System.Drawing.Point(12, 102);
		Controls.Add(lblLocateLog);
		chkWriteLog.Location = new global::System.Drawing.Point(12, 132);
		Controls.Add(chkWriteLog);
		btnRemoveFaces.Location = new global::System.Drawing.Point(12, 162);
		Controls.Add(btnRemoveFaces);
		// The form only collects the choices; the host does the work (WriteLogRequested, RemoveFacesRequested).
		chkWriteLog.CheckedChanged += (sender, e) => WriteLogRequested?.Invoke(chkWriteLog, e);
		btnRemoveFaces.Click += (sender, e) => RemoveFacesRequested?.Invoke(this, e);
		btnClose.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
		// The window is shown modeless, where a DialogResult closes nothing: Close (and Esc) close it.
		btnClose.Click += (sender, e) => Close();
		CancelButton = btnClose;
		ClientSize = new global::System.Drawing.Size(400, 204);
		ResumeLayout(false);
		PerformLayout();
	}
}
