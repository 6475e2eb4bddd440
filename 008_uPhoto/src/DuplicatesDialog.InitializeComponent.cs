// The designer half of DuplicatesDialog (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class DuplicatesDialog
{
  /// <summary>
  /// Stacks the ten controls 30 pixels apart from y 12, so the last sits at 282 and the client
  /// height is 324.
  /// </summary>
  private void InitializeComponent()
  {
    components = new global::System.ComponentModel.Container();
    btnCancel = new global::System.Windows.Forms.Button();
    lblAreYouSure = new global::System.Windows.Forms.Label();
    Label5 = new global::System.Windows.Forms.Label();
    Label1 = new global::System.Windows.Forms.Label();
    Label3 = new global::System.Windows.Forms.Label();
    Label4 = new global::System.Windows.Forms.Label();
    Label6 = new global::System.Windows.Forms.Label();
    Label2 = new global::System.Windows.Forms.Label();
    Button2 = new global::System.Windows.Forms.Button();
    Button1 = new global::System.Windows.Forms.Button();
    SuspendLayout();
    btnCancel.Location = new global::System.Drawing.Point(12, 12);
    Controls.Add(btnCancel);
    lblAreYouSure.Location = new global::System.Drawing.Point(12, 42);
    Controls.Add(lblAreYouSure);
    Label5.Location = new global::System.Drawing.Point(12, 72);
    Controls.Add(Label5);
    Label1.Location = new global::System.Drawing.Point(12, 102);
    Controls.Add(Label1);
    Label3.Location = new global::System.Drawing.Point(12, 132);
    Controls.Add(Label3);
    Label4.Location = new global::System.Drawing.Point(12, 162);
    Controls.Add(Label4);
    Label6.Location = new global::System.Drawing.Point(12, 192);
    Controls.Add(Label6);
    Label2.Location = new global::System.Drawing.Point(12, 222);
    Controls.Add(Label2);
    Button2.Location = new global::System.Drawing.Point(12, 252);
    Controls.Add(Button2);
    Button1.Location = new global::System.Drawing.Point(12, 282);
    Controls.Add(Button1);
    btnCancel.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
    CancelButton = btnCancel;
    ClientSize = new global::System.Drawing.Size(400, 324);
    ResumeLayout(false);
    PerformLayout();
  }
}
