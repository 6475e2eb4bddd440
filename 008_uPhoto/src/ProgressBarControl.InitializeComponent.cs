// The designer half of ProgressBarControl (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class ProgressBarControl
{
	private void InitializeComponent()
	{
		components = new global::System.ComponentModel.Container();
		animationTimer = new global::System.Timers.Timer();
		SuspendLayout();
		ResumeLayout(false);
		PerformLayout();
	}
}
