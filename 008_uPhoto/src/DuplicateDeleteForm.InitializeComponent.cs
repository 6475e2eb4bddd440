// The designer half of DuplicateDeleteForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class DuplicateDeleteForm
{
  private void InitializeComponent()
  {
    components = new global::System.ComponentModel.Container();
    cancelButton = new global::System.Windows.Forms.Button();
    aboutToDeleteLabel = new global::System.Windows.Forms.Label();
    duplicatesAndOriginalsLabel = new global::System.Windows.Forms.Label();
    summaryLabel = new global::System.Windows.Forms.Label();
    olderFilesLabel = new global::System.Windows.Forms.Label();
    deleteButton = new global::System.Windows.Forms.Button();
    SuspendLayout();
    cancelButton.Location = new global::System.Drawing.Point(12, 12);
    Controls.Add(cancelButton);
    aboutToDeleteLabel.Location = new global::System.Drawing.Point(12, 42);
    Controls.Add(aboutToDeleteLabel);
    duplicatesAndOriginalsLabel.Location = new global::System.Drawing.Point(12, 72);
    Controls.Add(duplicatesAndOriginalsLabel);
    summaryLabel.Location = new global::System.Drawing.Point(12, 102);
    Controls.Add(summaryLabel);
    olderFilesLabel.Location = new global::System.Drawing.Point(12, 132);
    Controls.Add(olderFilesLabel);
    deleteButton.Location = new global::System.Drawing.Point(12, 162);
    Controls.Add(deleteButton);
    cancelButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
    CancelButton = cancelButton;
    ClientSize = new global::System.Drawing.Size(400, 204);
    ResumeLayout(false);
    PerformLayout();
  }
}
