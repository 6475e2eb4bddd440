// The designer half of LiveAlbumEditForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class LiveAlbumEditForm
{
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		labelName = new global::System.Windows.Forms.Label();
		textName = new global::System.Windows.Forms.TextBox();
		panelConditions = new global::System.Windows.Forms.Panel();
		labelPopulated = new global::System.Windows.Forms.Label();
		labelTrackFolders = new global::System.Windows.Forms.Label();
		errorProvider = new global::System.Windows.Forms.ErrorProvider(components);
		SuspendLayout();
		labelName.Location = new global::System.Drawing.Point(12, 12);
		Controls.Add(labelName);
		textName.Location = new global::System.Drawing.Point(12, 42);
		Controls.Add(textName);
		panelConditions.Location = new global::System.Drawing.Point(12, 72);
		Controls.Add(panelConditions);
		labelPopulated.Location = new global::System.Drawing.Point(12, 102);
		Controls.Add(labelPopulated);
		labelTrackFolders.Location = new global::System.Drawing.Point(12, 132);
		Controls.Add(labelTrackFolders);
		ClientSize = new global::System.Drawing.Size(400, 174);
		ResumeLayout(false);
		PerformLayout();
	}
}
