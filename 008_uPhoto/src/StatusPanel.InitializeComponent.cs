// The designer half of StatusPanel (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class StatusPanel
{
  private void InitializeComponent()
  {
    components = new global::System.ComponentModel.Container();
    titleLabel = new global::System.Windows.Forms.Label();
    statusLabel = new global::System.Windows.Forms.Label();
    SuspendLayout();
    titleLabel.Location = new global::System.Drawing.Point(12, 12);
    Controls.Add(titleLabel);
    statusLabel.Location = new global::System.Drawing.Point(12, 42);
    Controls.Add(statusLabel);
    ClientSize = new global::System.Drawing.Size(400, 120);
    ResumeLayout(false);
    PerformLayout();
  }
}
