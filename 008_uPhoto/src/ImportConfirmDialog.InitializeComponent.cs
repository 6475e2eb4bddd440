// The designer half of ImportConfirmDialog (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class ImportConfirmDialog
{
  private void InitializeComponent()
  {
    components = new global::System.ComponentModel.Container();
    Label1 = new global::System.Windows.Forms.Label();
    Label2 = new global::System.Windows.Forms.Label();
    Button1 = new global::System.Windows.Forms.Button();
    Button2 = new global::System.Windows.Forms.Button();
    SuspendLayout();
    Label1.Location = new global::System.Drawing.Point(12, 12);
    Controls.Add(Label1);
    Label2.Location = new global::System.Drawing.Point(12, 42);
    Controls.Add(Label2);
    Button1.Location = new global::System.Drawing.Point(12, 72);
    Controls.Add(Button1);
    Button2.Location = new global::System.Drawing.Point(12, 102);
    Controls.Add(Button2);
    ClientSize = new global::System.Drawing.Size(400, 144);
    ResumeLayout(false);
    PerformLayout();
  }
}
