// The designer half of ExportPhotosForm (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class ExportPhotosForm
{
    /// <summary>
    /// Escape presses btnClose, not btnCancel, so it closes the dialog without setting isStopped;
    /// the client height is 384.
    /// </summary>
    private void InitializeComponent()
    {
        components = new global::System.ComponentModel.Container();
        btnClose = new global::System.Windows.Forms.Button();
        lblStatus = new global::System.Windows.Forms.Label();
        lblProcessor = new global::System.Windows.Forms.Label();
        progressExport = new global::System.Windows.Forms.ProgressBar();
        btnCancel = new global::System.Windows.Forms.Button();
        btnExport = new global::System.Windows.Forms.Button();
        lblSize = new global::System.Windows.Forms.Label();
        lblDestination = new global::System.Windows.Forms.Label();
        btnBrowse = new global::System.Windows.Forms.Button();
        lblTitle = new global::System.Windows.Forms.Label();
        cmbSize = new global::System.Windows.Forms.ComboBox();
        rbtnConvert = new global::System.Windows.Forms.CheckBox();
        SuspendLayout();
        btnClose.Location = new global::System.Drawing.Point(12, 12);
        Controls.Add(btnClose);
        lblStatus.Location = new global::System.Drawing.Point(12, 42);
        Controls.Add(lblStatus);
        lblProcessor.Location = new global::System.Drawing.Point(12, 72);
        Controls.Add(lblProcessor);
        progressExport.Location = new global::System.Drawing.Point(12, 102);
        Controls.Add(progressExport);
        btnCancel.Location = new global::System.Drawing.Point(12, 132);
        Controls.Add(btnCancel);
        btnExport.Location = new global::System.Drawing.Point(12, 162);
        Controls.Add(btnExport);
        lblSize.Location = new global::System.Drawing.Point(12, 192);
        Controls.Add(lblSize);
        lblDestination.Location = new global::System.Drawing.Point(12, 222);
        Controls.Add(lblDestination);
        btnBrowse.Location = new global::System.Drawing.Point(12, 252);
        Controls.Add(btnBrowse);
        lblTitle.Location = new global::System.Drawing.Point(12, 282);
        Controls.Add(lblTitle);
        cmbSize.Location = new global::System.Drawing.Point(12, 312);
        Controls.Add(cmbSize);
        rbtnConvert.Location = new global::System.Drawing.Point(12, 342);
        Controls.Add(rbtnConvert);
        btnClose.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
        CancelButton = btnClose;
        ClientSize = new global::System.Drawing.Size(400, 384);
        ResumeLayout(false);
        PerformLayout();
    }
}
