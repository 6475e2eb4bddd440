// The designer half of SortMenuControl (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class SortMenuControl
{
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		sortLabel = new global::System.Windows.Forms.Label();
		sortMenu = new global::System.Windows.Forms.ContextMenuStrip(components);
		byFirstNameItem = new global::System.Windows.Forms.ToolStripMenuItem();
		byLastNameItem = new global::System.Windows.Forms.ToolStripMenuItem();
		byCountItem = new global::System.Windows.Forms.ToolStripMenuItem();
		captionLabel = new global::System.Windows.Forms.Label();
		SuspendLayout();
		sortLabel.Location = new global::System.Drawing.Point(12, 12);
		Controls.Add(sortLabel);
		captionLabel.Location = new global::System.Drawing.Point(12, 42);
		Controls.Add(captionLabel);
		ClientSize = new global::System.Drawing.Size(400, 120);
		ResumeLayout(false);
		PerformLayout();
	}
}
