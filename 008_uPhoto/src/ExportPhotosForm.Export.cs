using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using GraphicProcessor.JpegProcessor;
using uCoreServices.Text;
using uPhoto;

// The working half of ExportPhotosForm (its handlers are not in the tree): the target folder, the
// size list, the export run with its progress, and stop.
internal sealed partial class ExportPhotosForm
{
    private string destination;

    /// <summary>
    /// Prepares the dialog for count files of totalSize bytes; resizeCall runs the export on a
    /// worker thread when Export is pressed, setupComplete is called when the finished dialog
    /// closes.
    /// </summary>
    internal void Setup(int count, long totalSize, ExportRequestHandler resizeCall, EventHandler setupComplete)
    {
        _total = count;
        _totalExported = 0;
        _resizeCall = resizeCall;
        _setupComplete = setupComplete;
        lblSize.Text = string.Format(TR.frmExportPhotos.Export_0_with_total_size_1, count, TextFormatter.Format_FileSize(totalSize));
        lblStatus.Text = TR.frmExportPhotos.Please_select;
        cmbSize.Items.Clear();
        foreach (JpegResizeOptions option in JpegResize.GetOptions())
            cmbSize.Items.Add(option);
        if (cmbSize.Items.Count > 0)
            cmbSize.SelectedIndex = 0;
        progressExport.Minimum = 0;
        progressExport.Maximum = Math.Max(1, count);
        btnCancel.Enabled = false;
        btnBrowse.Click += (_, _) => SelectDestination();
        btnExport.Click += (_, _) => StartExport(totalSize);
        btnCancel.Click += (_, _) => isStopped = true;
    }

    private void SelectDestination()
    {
        using FolderBrowserDialog dialog = new FolderBrowserDialog { Description = TR.frmExportPhotos.select_target_folder };
        if (dialog.ShowDialog(this) == DialogResult.OK)
        {
            destination = dialog.SelectedPath;
            lblStatus.Text = destination;
        }
    }

    private void StartExport(long totalSize)
    {
        if (string.IsNullOrEmpty(destination))
        {
            SelectDestination();
            if (string.IsNullOrEmpty(destination))
                return;
        }
        DriveInfo drive = new DriveInfo(Path.GetPathRoot(destination));
        if (drive.IsReady && drive.AvailableFreeSpace < totalSize)
        {
            MessageBox.Show(this, string.Format(TR.frmExportPhotos.There_is_no_enough_free_space_on_drive_0_to_export_selected_photos_1, drive.Name, TextFormatter.Format_FileSize(totalSize)), BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }
        JpegResizeOptions options = cmbSize.SelectedItem as JpegResizeOptions ?? new JpegResizeOptions(null);
        bool convert = rbtnConvert.Checked;
        string target = destination;
        isStopped = false;
        btnExport.Enabled = false;
        btnBrowse.Enabled = false;
        btnCancel.Enabled = true;
        Task.Run(() => _resizeCall(target, this, options, convert)).ContinueWith(_ => BeginInvoke((Action)Complete));
    }

    /// <summary>One more file is exported (called from the export thread).</summary>
    internal void ReportProgress(string fileName)
    {
        BeginInvoke((Action)(() =>
        {
            _totalExported++;
            progressExport.Value = Math.Min(progressExport.Maximum, _totalExported);
            lblStatus.Text = fileName;
        }));
    }

    private void Complete()
    {
        isFormComplete = true;
        btnCancel.Enabled = false;
        lblStatus.Text = destination;
    }
}
