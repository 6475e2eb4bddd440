/*
 * Dialog that shows when the photo library was last backed up and to which path, and the path for
 * the next backup. Render fills the labels from a LibraryBackupModel. The Change and Backup
 * buttons raise OnChangePath and OnBackup, so a handler must subscribe to both events before the
 * form is shown. Close sets DialogResult.OK before closing. Translate replaces the designer
 * captions with localized text.
 */
using Calretec.UI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using uStorage;

namespace Calretec.UI
{
    public class LibraryBackupView : FormTR
    {
        public event EventHandler OnChangePath;
        public event EventHandler OnBackup;

        private IContainer components = null;
        private Label fLastCopyTax;
        private Label fLastBackupLbl;
        private Label fLastCopyLbl;
        private Button f_Run;
        private Button f_Close;
        private Button fBrowse;
        private TextBox tbPath;
        private Label lPath;
        private TableLayoutPanel tableLayoutPanel1;
        private Label fLastBackupTax;
        private Button fRestoreButton;

        public LibraryBackupView()
        {
            InitializeComponent();
        }

        public override void Translate()
        {
            base.Translate();
            // Runs after base.Translate so these localized captions are the ones left on the form.
            Text = uPhoto.TR.LibraryBackupView.Library_Backup;

            fLastBackupTax.Text = uPhoto.TR.LibraryBackupView.Last_backup_was_on;
            fLastCopyTax.Text = uPhoto.TR.LibraryBackupView.Last_backup_path;
            lPath.Text = uPhoto.TR.LibraryBackupView.This_backup_path;
            fBrowse.Text = uPhoto.TR.Buttons.Change___;
            f_Run.Text = uPhoto.TR.LibraryBackupView.Backup_library;
            fRestoreButton.Text = uPhoto.TR.LibraryBackupView.Restore_library;
            f_Close.Text = uPhoto.TR.Buttons.Close;
        }

        private void fClose_Click(object sender, EventArgs e)
        {
            // Set before Close so a ShowDialog caller receives OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        internal void Render(LibraryBackupModel Model)
        {
            // Only the newest backup event is shown. With an empty list the path reads "-" and the
            // date reads the localized "never".
            if (Model.Settings.BackupEvents.Count > 0)
            {
                fLastCopyLbl.Text = Model.Settings.BackupEvents.Last().Path;
                fLastBackupLbl.Text = Model.Settings.BackupEvents.Last().Time.ToString();
            }
            else
            {
                fLastCopyLbl.Text = "-";
                fLastBackupLbl.Text = uPhoto.TR.LibraryBackupView.never;
            }

            // tbPath is read-only, so the displayed path only changes when Render is called again.
            tbPath.Text = Model.Path;
        }

        private void fRun_Click(object sender, EventArgs e)
        {
            // Called without a null check, so clicking Backup with no subscriber to OnBackup
            // throws.
            OnBackup(sender, e);
        }

        private void fBrowse_Click(object sender, EventArgs e)
        {
            OnChangePath(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes designer-owned components only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.fLastCopyTax = new System.Windows.Forms.Label();
            this.fLastBackupLbl = new System.Windows.Forms.Label();
            this.fLastCopyLbl = new System.Windows.Forms.Label();
            this.f_Run = new System.Windows.Forms.Button();
            this.f_Close = new System.Windows.Forms.Button();
            this.fBrowse = new System.Windows.Forms.Button();
            this.tbPath = new System.Windows.Forms.TextBox();
            this.lPath = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.fLastBackupTax = new System.Windows.Forms.Label();
            this.fRestoreButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // fLastCopyTax
            // 
            this.fLastCopyTax.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.fLastCopyTax.AutoSize = true;
            this.fLastCopyTax.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fLastCopyTax.Location = new System.Drawing.Point(19, 37);
            this.fLastCopyTax.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.fLastCopyTax.Name = "fLastCopyTax";
            this.fLastCopyTax.Size = new System.Drawing.Size(122, 13);
            this.fLastCopyTax.TabIndex = 1;
            this.fLastCopyTax.Text = "Last backup path:";
            this.fLastCopyTax.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // fLastBackupLbl
            // 
            this.fLastBackupLbl.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.fLastBackupLbl.AutoSize = true;
            this.fLastBackupLbl.Location = new System.Drawing.Point(147, 6);
            this.fLastBackupLbl.Name = "fLastBackupLbl";
            this.fLastBackupLbl.Size = new System.Drawing.Size(40, 17);
            this.fLastBackupLbl.TabIndex = 3;
            this.fLastBackupLbl.Text = "never";
            // 
            // fLastCopyLbl
            // 
            this.fLastCopyLbl.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.fLastCopyLbl.AutoSize = true;
            this.fLastCopyLbl.Location = new System.Drawing.Point(147, 35);
            this.fLastCopyLbl.Name = "fLastCopyLbl";
            this.fLastCopyLbl.Size = new System.Drawing.Size(38, 17);
            this.fLastCopyLbl.TabIndex = 4;
            this.fLastCopyLbl.Text = "path";
            // 
            // f_Run
            // 
            this.f_Run.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.f_Run.AutoSize = true;
            this.f_Run.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.f_Run.Location = new System.Drawing.Point(12, 169);
            this.f_Run.Name = "f_Run";
            this.f_Run.Size = new System.Drawing.Size(138, 38);
            this.f_Run.TabIndex = 8;
            this.f_Run.Text = "Backup library";
            this.f_Run.UseVisualStyleBackColor = true;
            this.f_Run.Click += new System.EventHandler(this.fRun_Click);
            // 
            // f_Close
            // 
            this.f_Close.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.f_Close.AutoSize = true;
            this.f_Close.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.f_Close.Location = new System.Drawing.Point(449, 169);
            this.f_Close.Name = "f_Close";
            this.f_Close.Size = new System.Drawing.Size(102, 38);
            this.f_Close.TabIndex = 9;
            this.f_Close.Text = "Close";
            this.f_Close.UseVisualStyleBackColor = true;
            this.f_Close.Click += new System.EventHandler(this.fClose_Click);
            // 
            // fBrowse
            // 
            this.fBrowse.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.fBrowse.AutoSize = true;
            this.fBrowse.Location = new System.Drawing.Point(437, 61);
            this.fBrowse.Name = "fBrowse";
            this.fBrowse.Size = new System.Drawing.Size(102, 30);
            this.fBrowse.TabIndex = 12;
            this.fBrowse.Text = "Change...";
            this.fBrowse.UseVisualStyleBackColor = true;
            this.fBrowse.Click += new System.EventHandler(this.fBrowse_Click);
            // 
            // tbPath
            // 
            this.tbPath.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tbPath.Location = new System.Drawing.Point(147, 63);
            this.tbPath.Name = "tbPath";
            this.tbPath.ReadOnly = true;
            this.tbPath.Size = new System.Drawing.Size(226, 25);
            this.tbPath.TabIndex = 11;
            // 
            // lPath
            // 
            this.lPath.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lPath.AutoSize = true;
            this.lPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lPath.Location = new System.Drawing.Point(19, 69);
            this.lPath.Name = "lPath";
            this.lPath.Size = new System.Drawing.Size(122, 13);
            this.lPath.TabIndex = 10;
            this.lPath.Text = "This backup path:";
            this.lPath.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.fBrowse, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.tbPath, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lPath, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.fLastBackupLbl, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.fLastCopyLbl, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.fLastCopyTax, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.fLastBackupTax, 0, 0);
            this.tableLayoutPanel1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 28);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(542, 114);
            this.tableLayoutPanel1.TabIndex = 13;
            // 
            // fLastBackupTax
            // 
            this.fLastBackupTax.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.fLastBackupTax.AutoSize = true;
            this.fLastBackupTax.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fLastBackupTax.Location = new System.Drawing.Point(3, 8);
            this.fLastBackupTax.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.fLastBackupTax.Name = "fLastBackupTax";
            this.fLastBackupTax.Size = new System.Drawing.Size(138, 13);
            this.fLastBackupTax.TabIndex = 14;
            this.fLastBackupTax.Text = "Last backup was on:";
            this.fLastBackupTax.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // fRestoreButton
            // 
            this.fRestoreButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.fRestoreButton.AutoSize = true;
            this.fRestoreButton.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fRestoreButton.Location = new System.Drawing.Point(177, 169);
            this.fRestoreButton.Name = "fRestoreButton";
            this.fRestoreButton.Size = new System.Drawing.Size(138, 38);
            this.fRestoreButton.TabIndex = 14;
            this.fRestoreButton.Text = "Restore library";
            this.fRestoreButton.UseVisualStyleBackColor = true;
            // 
            // LibraryBackupView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(562, 219);
            this.Controls.Add(this.fRestoreButton);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.f_Run);
            this.Controls.Add(this.f_Close);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LibraryBackupView";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Library Backup";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
