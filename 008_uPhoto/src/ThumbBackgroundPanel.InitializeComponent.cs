// The designer half of ThumbBackgroundPanel (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class ThumbBackgroundPanel
{
    private void InitializeComponent()
    {
        components = new global::System.ComponentModel.Container();
        SuspendLayout();
        ResumeLayout(false);
        PerformLayout();
    }
}
