// The designer half of AlbumCreateDialog (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class AlbumCreateDialog
{
	/// <summary>
	/// Controls sit 30 pixels apart from y 42; OK and Cancel answer Enter and Escape.
	/// </summary>
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		panel2 = new global::System.Windows.Forms.Panel();
		panel1 = new global::System.Windows.Forms.Panel();
		panel3 = new global::System.Windows.Forms.Panel();
		buttonCancel = new global::System.Windows.Forms.Button();
		buttonOk = new global::System.Windows.Forms.Button();
		panelSmartAlbum = new global::uPhoto.Controls.WButton();
		panelAlbum = new global::uPhoto.Controls.WButton();
		panelFolder = new global::uPhoto.Controls.WButton();
		panel4 = new global::System.Windows.Forms.Panel();
		panelLiveAlbum = new global::uPhoto.Controls.WButton();
		SuspendLayout();
		panel2.Location = new global::System.Drawing.Point(12, 42);
		Controls.Add(panel2);
		panel1.Location = new global::System.Drawing.Point(12, 72);
		Controls.Add(panel1);
		panel3.Location = new global::System.Drawing.Point(12, 102);
		Controls.Add(panel3);
		buttonCancel.Location = new global::System.Drawing.Point(12, 132);
		Controls.Add(buttonCancel);
		buttonOk.Location = new global::System.Drawing.Point(12, 162);
		Controls.Add(buttonOk);
		panelSmartAlbum.Location = new global::System.Drawing.Point(12, 192);
		Controls.Add(panelSmartAlbum);
		panelAlbum.Location = new global::System.Drawing.Point(12, 222);
		Controls.Add(panelAlbum);
		panelFolder.Location = new global::System.Drawing.Point(12, 252);
		Controls.Add(panelFolder);
		panel4.Location = new global::System.Drawing.Point(12, 282);
		Controls.Add(panel4);
		panelLiveAlbum.Location = new global::System.Drawing.Point(12, 312);
		Controls.Add(panelLiveAlbum);
		buttonOk.DialogResult = global::System.Windows.Forms.DialogResult.OK;
		AcceptButton = buttonOk;
		buttonCancel.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
		CancelButton = buttonCancel;
		ClientSize = new global::System.Drawing.Size(400, 354);
		ResumeLayout(false);
		PerformLayout();
	}
}
