/*
 * Export dialog for a set of photos: the caller passes the total byte size and photo count to
 * Init, the user picks a target folder and a resize option, and Export hands these to the
 * StartExportDelegate subscriber. While the export runs, the caller drives the progress bar
 * through Init_Progress and ReportProgress. It also calls Reinit when the export ends. The
 * isExporting flag is the shared state: UpdateView reads it to lock or unlock the buttons.
 * OnFormClosing reads it to raise OnStopRequested. The Stop button raises that event too.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GraphicProcessor.JpegProcessor;
using uCoreServices.Text;

namespace Calretec.UI
{
    public class frmExportPhotos : FormTR
    {
        // Fields
        private long totalSize;
        /// <summary>
        /// Kept with totalSize so Reinit can rebuild the summary label.
        /// </summary>
        private int photoCount;
        /// <summary>
        /// Set by Export and cleared only by Reinit; while true the dialog cannot be browsed,
        /// exported again or closed by its button.
        /// </summary>
        private bool isExporting;
        /// <summary>
        /// Starts as the last export path from project settings and is replaced only by an accepted
        /// Browse choice.
        /// </summary>
        private string exportPath;
        public bool CutFaces;
        private IContainer components;
        private Button btnClose;
        private Label lblInfo;
        private Label lblProgress;
        private ProgressBar progressBar;
        private Button btnStop;
        private Button btnExport;
        private Label lblPath;
        private Label lblExportTo;
        private Button btnBrowse;
        private Label lblResize;
        private ComboBox cmbResize;
        private CheckBox chkRawToJpeg;

        // Events
        public event StartExportDelegate OnStartExportDelegate;

        /// <summary>
        /// Raised by the Stop button and by closing the form during an export; subscribers end the
        /// running export.
        /// </summary>
        public event EventHandler OnStopRequested;

        // Methods
        public frmExportPhotos()
        {
            this.InitializeComponent();
        }

        public override void Translate()
        {
            this.lblExportTo.Text = uPhoto.TR.frmExportPhotos.Export_to;
            this.lblProgress.Text = uPhoto.TR.frmExportPhotos.Progress;
            this.lblResize.Text = uPhoto.TR.frmExportPhotos.Resize_and_convert_to_JPEG;
            this.chkRawToJpeg.Text = uPhoto.TR.frmExportPhotos.Convert_RAW_and_HEIC_formats_to_JPEG;
            this.btnBrowse.Text = uPhoto.TR.Buttons.Browse;
            this.btnClose.Text = uPhoto.TR.Buttons.Close;
            this.btnExport.Text = uPhoto.TR.Buttons.Export;
            this.btnStop.Text = uPhoto.TR.Buttons.Stop;
            this.Text = uPhoto.TR.frmExportPhotos.Export_photos;
        }

        /// <summary>
        /// Setting SelectedIndex to 0 fires cmbResize_SelectedIndexChanged, which shows the
        /// RAW/HEIC checkbox for that first option.
        /// </summary>
        public void Init(long size, int count)
        {
            this.totalSize = size;
            this.photoCount = count;
            this.lblInfo.Text = string.Format(uPhoto.TR.frmExportPhotos.Export_0_with_total_size_1, TextFormatter.FormatPhotos(count), TextFormatter.Format_FileSize(size));
            // Reloaded from settings on every call, including through Reinit.
            this.exportPath = uCoreServices.Settings.ProjectSettings.DB.LastExportPath;
            this.cmbResize.Items.Clear();
            this.cmbResize.Items.AddRange(JpegResize.GetOptions().ToArray<object>());
            this.cmbResize.SelectedIndex = 0;
            this.UpdateView();
            this.progressBar.Value = 0;
        }

        /// <summary>
        /// Clears the exporting state first so the UpdateView inside Init re-enables the buttons.
        /// </summary>
        public void Reinit()
        {
            this.isExporting = false;
            this.Init(this.totalSize, this.photoCount);
        }

        /// <summary>
        /// Export is enabled only when the folder exists on disk; a missing folder also swaps the
        /// path label for the localized prompt.
        /// </summary>
        public void UpdateView()
        {
            var path = this.exportPath;
            bool flag = uCoreServices.IO.FileSystem.IsDirectoryExists(path);
            if (this.isExporting)
            {
                this.btnBrowse.Enabled = false;
                this.btnStop.Enabled = true;
                this.btnExport.Enabled = false;
                this.btnClose.Enabled = false;
            }
            else
            {
                this.btnBrowse.Enabled = true;
                this.btnStop.Enabled = false;
                this.btnExport.Enabled = flag;
                this.btnClose.Enabled = true;
            }
            this.lblPath.Text = flag ? path : uPhoto.TR.frmExportPhotos.select_target_folder;
        }

        /// <summary>
        /// Value is reset before Maximum changes so it is never above the new maximum.
        /// </summary>
        public void Init_Progress(int maxvalue)
        {
            this.progressBar.Value = 0;
            this.progressBar.Maximum = maxvalue;
        }

        private void btnClose_Click(object s, EventArgs e)
        {
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        private void btnExport_Click(object s, EventArgs e)
        {
            this.isExporting = true;
            this.UpdateView();
            // The RAW/HEIC flag counts only with the first resize option selected, so a checked
            // but hidden box is ignored.
            this.OnStartExportDelegate(this.exportPath, this, (JpegResizeOptions)this.cmbResize.SelectedItem,
                this.chkRawToJpeg.Checked && (this.cmbResize.SelectedIndex == 0));
        }

        public void ReportProgress(int value)
        {
            this.progressBar.Value = value;
            this.progressBar.Refresh();
            // Processes pending window messages so the bar repaints and a Stop click can be
            // handled while the caller is still reporting progress.
            Application.DoEvents();
        }

        private void btnStop_Click(object s, EventArgs e)
        {
            this.OnStopRequested(this, EventArgs.Empty);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (this.isExporting)
            {
                this.OnStopRequested(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Repeats the folder dialog until the user cancels or a choice is accepted, then refreshes
        /// the view.
        /// </summary>
        private void btnBrowse_Click(object s, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (!string.IsNullOrEmpty(this.exportPath) && uCoreServices.IO.FileSystem.IsDirectoryExists(this.exportPath))
            {
                dialog.SelectedPath = this.exportPath;
            }

            while (dialog.ShowDialog() == DialogResult.OK)
            {
                // Drives are keyed by their root name, which is matched against the first three
                // characters of the chosen path.
                Dictionary<string, DriveInfo> drives = new Dictionary<string, DriveInfo>();
                DriveInfo.GetDrives().ForEach(delegate(DriveInfo d) { drives.Add(d.Name, d); });
                string root = dialog.SelectedPath.Substring(0, 3);
                // A path whose first three characters name no drive ends the loop without changing
                // the export path.
                if (!drives.ContainsKey(root))
                {
                    break;
                }
                // Warns when less than 1 MiB (0x100000 bytes) would remain. Example: 5,000,000
                // free bytes minus 4,500,000 leaves 500,000, so the question appears. Yes reopens
                // the dialog, and No accepts the folder anyway.
                if ((drives[root].AvailableFreeSpace - this.totalSize < 0x100000L) &&
                    (MessageBox.Show(
                         string.Format(uPhoto.TR.frmExportPhotos.There_is_no_enough_free_space_on_drive_0_to_export_selected_photos_1,
                             root, TextFormatter.Format_FileSize(this.totalSize)), this.Text,
                         MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                     DialogResult.Yes))
                {
                    continue;
                }
                this.exportPath = dialog.SelectedPath;
                break;
            }
            this.UpdateView();
        }

        private void cmbResize_SelectedIndexChanged(object s, EventArgs e)
        {
            // The RAW/HEIC checkbox is visible only for the first resize option.
            this.chkRawToJpeg.Visible = this.cmbResize.SelectedIndex == 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; Translate replaces the fixed English texts set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new Button();
            this.lblInfo = new Label();
            this.lblProgress = new Label();
            this.progressBar = new ProgressBar();
            this.btnStop = new Button();
            this.btnExport = new Button();
            this.lblPath = new Label();
            this.lblExportTo = new Label();
            this.btnBrowse = new Button();
            this.lblResize = new Label();
            this.cmbResize = new ComboBox();
            this.chkRawToJpeg = new CheckBox();
            base.SuspendLayout();
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.AutoSize = true;
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            this.btnClose.Location = new System.Drawing.Point(490, 230);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(114, 30);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += this.btnClose_Click;
            this.lblInfo.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            this.lblInfo.Location = new System.Drawing.Point(12, 9);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(592, 23);
            this.lblInfo.TabIndex = 5;
            this.lblInfo.Text = "Export";
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblProgress.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            this.lblProgress.Location = new System.Drawing.Point(117, 172);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(63, 32);
            this.lblProgress.TabIndex = 14;
            this.lblProgress.Text = "Progress:";
            this.lblProgress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.progressBar.Location = new System.Drawing.Point(205, 184);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(264, 16);
            this.progressBar.TabIndex = 15;
            this.btnStop.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnStop.AutoSize = true;
            this.btnStop.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            this.btnStop.Location = new System.Drawing.Point(205, 230);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(114, 30);
            this.btnStop.TabIndex = 16;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += this.btnStop_Click;
            this.btnExport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnExport.AutoSize = true;
            this.btnExport.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            this.btnExport.Location = new System.Drawing.Point(345, 230);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(114, 30);
            this.btnExport.TabIndex = 17;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += this.btnExport_Click;
            this.lblPath.AutoEllipsis = true;
            this.lblPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
            this.lblPath.Location = new System.Drawing.Point(202, 60);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(267, 32);
            this.lblPath.TabIndex = 18;
            this.lblPath.Text = "select target folder";
            this.lblPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblExportTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            this.lblExportTo.Location = new System.Drawing.Point(61, 60);
            this.lblExportTo.Name = "lblExportTo";
            this.lblExportTo.Size = new System.Drawing.Size(119, 32);
            this.lblExportTo.TabIndex = 20;
            this.lblExportTo.Text = "Export to:";
            this.lblExportTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnBrowse.AutoSize = true;
            this.btnBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            this.btnBrowse.Location = new System.Drawing.Point(490, 62);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(114, 30);
            this.btnBrowse.TabIndex = 19;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += this.btnBrowse_Click;
            this.lblResize.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            this.lblResize.Location = new System.Drawing.Point(6, 96);
            this.lblResize.Name = "lblResize";
            this.lblResize.Size = new System.Drawing.Size(174, 32);
            this.lblResize.TabIndex = 22;
            this.lblResize.Text = "Resize and convert to JPEG:";
            this.lblResize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cmbResize.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbResize.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            this.cmbResize.FormattingEnabled = true;
            this.cmbResize.Location = new System.Drawing.Point(205, 101);
            this.cmbResize.Name = "cmbResize";
            this.cmbResize.Size = new System.Drawing.Size(264, 25);
            this.cmbResize.TabIndex = 23;
            this.cmbResize.SelectedIndexChanged += this.cmbResize_SelectedIndexChanged;
            this.chkRawToJpeg.AutoSize = true;
            this.chkRawToJpeg.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chkRawToJpeg.Location = new System.Drawing.Point(207, 142);
            this.chkRawToJpeg.Name = "chkRawToJpeg";
            this.chkRawToJpeg.Size = new System.Drawing.Size(258, 21);
            this.chkRawToJpeg.TabIndex = 24;
            this.chkRawToJpeg.Text = "Convert RAW and HEIC formats to JPEG";
            this.chkRawToJpeg.UseVisualStyleBackColor = true;
            this.chkRawToJpeg.Visible = false;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(616, 273);
            base.Controls.Add(this.chkRawToJpeg);
            base.Controls.Add(this.cmbResize);
            base.Controls.Add(this.lblResize);
            base.Controls.Add(this.lblExportTo);
            base.Controls.Add(this.lblPath);
            base.Controls.Add(this.lblProgress);
            base.Controls.Add(this.btnBrowse);
            base.Controls.Add(this.progressBar);
            base.Controls.Add(this.lblInfo);
            base.Controls.Add(this.btnStop);
            base.Controls.Add(this.btnExport);
            base.Controls.Add(this.btnClose);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmExportPhotos";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Export photos";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        // Nested Types
        public delegate void StartExportDelegate(string path, frmExportPhotos uiform, JpegResizeOptions resize,
            bool rawToJpeg);
    }
}
