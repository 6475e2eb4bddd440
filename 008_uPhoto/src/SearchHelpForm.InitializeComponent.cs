// The designer half of SearchHelpForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class SearchHelpForm
{
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		helpText = new global::System.Windows.Forms.RichTextBox();
		SuspendLayout();
		helpText.Location = new global::System.Drawing.Point(12, 12);
		Controls.Add(helpText);
		ClientSize = new global::System.Drawing.Size(400, 120);
		ResumeLayout(false);
		PerformLayout();
	}

	/// <summary>
	/// The help window is a popup: it closes when it loses focus.
	/// </summary>
	private void SearchHelpForm_Deactivate(object sender, global::System.EventArgs e)
	{
		Close();
	}
}
