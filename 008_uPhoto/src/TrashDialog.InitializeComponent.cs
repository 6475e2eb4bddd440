// The designer half of TrashDialog (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class TrashDialog
{
  private void InitializeComponent()
  {
    components = new global::System.ComponentModel.Container();
    btnCancel = new global::System.Windows.Forms.Button();
    Label1 = new global::System.Windows.Forms.Label();
    btnOk = new global::System.Windows.Forms.Button();
    cbDelete = new global::System.Windows.Forms.Button();
    SuspendLayout();
    btnCancel.Location = new global::System.Drawing.Point(12, 12);
    Controls.Add(btnCancel);
    Label1.Location = new global::System.Drawing.Point(12, 42);
    Controls.Add(Label1);
    btnOk.Location = new global::System.Drawing.Point(12, 72);
    Controls.Add(btnOk);
    cbDelete.Location = new global::System.Drawing.Point(12, 102);
    Controls.Add(cbDelete);
    btnOk.DialogResult = global::System.Windows.Forms.DialogResult.OK;
    AcceptButton = btnOk;
    btnCancel.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
    CancelButton = btnCancel;
    ClientSize = new global::System.Drawing.Size(400, 144);
    ResumeLayout(false);
    PerformLayout();
  }
}
