/*
 * A fixed-size dialog that shows the folder used for locally stored photos and lets the user
 * accept it, cancel, or ask for a different folder. Callers set Path before showing the dialog,
 * attach a handler to OnChangeLocation for the Change button, and read DialogResult afterwards: OK
 * from the OK button, Cancel from the Cancel button. Translate supplies all visible texts, because
 * InitializeComponent leaves every control empty.
 */
using System.Drawing;
using System.Windows.Forms;
using System;
namespace Calretec.UI
{
    public class frmLocalStoreSelection : FormTR
    {
        /// <summary>
        /// Raised by the Change button while the dialog stays open, so a handler can choose a
        /// folder and assign Path again to refresh the label. A handler must be attached before the
        /// button can be clicked.
        /// </summary>
        public event EventHandler? OnChangeLocation;

        private string? mPath;

        private System.ComponentModel.IContainer? components = null;
        private Button btnOk;
        private Button btnChange;
        private Label lblDescription;
        private Label lblPath;
        private Button btnCancel;
        private Label lblFolderWarning;

        public frmLocalStoreSelection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting the path also copies it into the label, so the shown text always matches the
        /// stored value.
        /// </summary>
        public string? Path
        {
            get { return mPath; }
            set
            {
                mPath = value;
                lblPath.Text = value;
            }
        }


        public override void Translate()
        {
            Text = uPhoto.TR.frmLibraryManage.Local_photos_store;

            lblDescription.Text = uPhoto.TR.frmLibraryManage.Images_from_removable_drives;
            lblFolderWarning.Text = uPhoto.TR.frmLibraryManage.You_can_change_this_behavior_in_Settings;

            btnChange.Text = uPhoto.TR.frmLibraryManage.Change_folder;
            btnCancel.Text = uPhoto.TR.Buttons.Cancel;
            btnOk.Text = uPhoto.TR.Buttons.Ok;
        }

        private void btnChange_Click(object sender, EventArgs e)
        {
            OnChangeLocation!.Invoke(this, EventArgs.Empty);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void frmLocalStoreSelection_Shown(object sender, EventArgs e)
        {
            // Focus goes to OK when the form is shown, so pressing Enter accepts the current
            // folder.
            btnOk.Focus();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            btnOk = new Button();
            btnChange = new Button();
            lblDescription = new Label();
            lblPath = new Label();
            btnCancel = new Button();
            lblFolderWarning = new Label();
            SuspendLayout();
            // 
            // btnOk
            // 
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOk.AutoSize = true;
            btnOk.Font = new Font(DefaultFont.FontFamily, 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            btnOk.Location = new Point(251, 129);
            btnOk.Name = nameof(btnOk);
            btnOk.Size = new Size(120, 34);
            btnOk.TabIndex = 0;
            btnOk.Text = "";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += btnOk_Click;
            // 
            // btnChange
            // 
            btnChange.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnChange.Font = new Font(DefaultFont.FontFamily, 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            btnChange.Location = new Point(12, 129);
            btnChange.Name = nameof(btnChange);
            btnChange.Size = new Size(130, 34);
            btnChange.TabIndex = 1;
            btnChange.Text = "";
            btnChange.UseVisualStyleBackColor = true;
            btnChange.Click += btnChange_Click;
            // 
            // lblDescription
            // 
            lblDescription.Font = new Font(DefaultFont.FontFamily, 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblDescription.Location = new Point(12, 9);
            lblDescription.Name = nameof(lblDescription);
            lblDescription.Size = new Size(485, 24);
            lblDescription.TabIndex = 2;
            lblDescription.Text = "";
            lblDescription.TextAlign = ContentAlignment.TopCenter;
            // 
            // lblPath
            // 
            lblPath.Font = new Font(DefaultFont.FontFamily, 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblPath.Location = new Point(12, 44);
            lblPath.Name = nameof(lblPath);
            lblPath.Size = new Size(485, 29);
            lblPath.TabIndex = 4;
            lblPath.Text = "";
            lblPath.TextAlign = ContentAlignment.TopCenter;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.AutoSize = true;
            btnCancel.Font = new Font(DefaultFont.FontFamily, 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            btnCancel.Location = new Point(377, 129);
            btnCancel.Name = nameof(btnCancel);
            btnCancel.Size = new Size(120, 34);
            btnCancel.TabIndex = 5;
            btnCancel.Text = "";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // lblFolderWarning
            // 
            lblFolderWarning.Font = new Font(DefaultFont.FontFamily, 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblFolderWarning.Location = new Point(15, 83);
            lblFolderWarning.Name = nameof(lblFolderWarning);
            lblFolderWarning.Size = new Size(482, 24);
            lblFolderWarning.TabIndex = 6;
            lblFolderWarning.Text = "";
            lblFolderWarning.TextAlign = ContentAlignment.TopCenter;
            // 
            // frmLocalStoreSelection
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(509, 169);
            Controls.Add(lblFolderWarning);
            Controls.Add(btnCancel);
            Controls.Add(lblPath);
            Controls.Add(lblDescription);
            Controls.Add(btnChange);
            Controls.Add(btnOk);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = nameof(frmLocalStoreSelection);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "";
            Shown += frmLocalStoreSelection_Shown;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
