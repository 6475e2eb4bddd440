namespace Calretec.UI
{
    partial class frmExifViewer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.m_pnlTop = new System.Windows.Forms.Panel();
            this.m_lbFilename = new System.Windows.Forms.Label();
            this.m_lblFilename = new System.Windows.Forms.Label();
            this.m_pnlBottom = new System.Windows.Forms.Panel();
            this.m_btnClose = new System.Windows.Forms.Button();
            this.m_pnlMain = new System.Windows.Forms.Panel();
            this.m_lvExifs = new System.Windows.Forms.ListView();
            this.m_clmDescription = new System.Windows.Forms.ColumnHeader();
            this.m_clmVaue = new System.Windows.Forms.ColumnHeader();
            this.m_pnlTop.SuspendLayout();
            this.m_pnlBottom.SuspendLayout();
            this.m_pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_pnlTop
            // 
            this.m_pnlTop.Controls.Add(this.m_lbFilename);
            this.m_pnlTop.Controls.Add(this.m_lblFilename);
            this.m_pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_pnlTop.Location = new System.Drawing.Point(0, 0);
            this.m_pnlTop.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.m_pnlTop.Name = "m_pnlTop";
            this.m_pnlTop.Size = new System.Drawing.Size(629, 44);
            this.m_pnlTop.TabIndex = 0;
            // 
            // m_lbFilename
            // 
            this.m_lbFilename.AutoEllipsis = true;
            this.m_lbFilename.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lbFilename.Location = new System.Drawing.Point(46, 0);
            this.m_lbFilename.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_lbFilename.Name = "m_lbFilename";
            this.m_lbFilename.Size = new System.Drawing.Size(583, 44);
            this.m_lbFilename.TabIndex = 1;
            this.m_lbFilename.Text = "File:";
            this.m_lbFilename.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblFilename
            // 
            this.m_lblFilename.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_lblFilename.Location = new System.Drawing.Point(0, 0);
            this.m_lblFilename.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_lblFilename.Name = "m_lblFilename";
            this.m_lblFilename.Size = new System.Drawing.Size(46, 44);
            this.m_lblFilename.TabIndex = 0;
            this.m_lblFilename.Text = "File:";
            this.m_lblFilename.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_pnlBottom
            // 
            this.m_pnlBottom.Controls.Add(this.m_btnClose);
            this.m_pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_pnlBottom.Location = new System.Drawing.Point(0, 513);
            this.m_pnlBottom.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.m_pnlBottom.Name = "m_pnlBottom";
            this.m_pnlBottom.Size = new System.Drawing.Size(629, 43);
            this.m_pnlBottom.TabIndex = 1;
            // 
            // m_btnClose
            // 
            this.m_btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnClose.AutoSize = true;
            this.m_btnClose.Location = new System.Drawing.Point(503, 6);
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Size = new System.Drawing.Size(114, 30);
            this.m_btnClose.TabIndex = 3;
            this.m_btnClose.Text = "Close";
            this.m_btnClose.UseVisualStyleBackColor = true;
            this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
            // 
            // m_pnlMain
            // 
            this.m_pnlMain.Controls.Add(this.m_lvExifs);
            this.m_pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pnlMain.Location = new System.Drawing.Point(0, 44);
            this.m_pnlMain.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.m_pnlMain.Name = "m_pnlMain";
            this.m_pnlMain.Size = new System.Drawing.Size(629, 469);
            this.m_pnlMain.TabIndex = 2;
            // 
            // m_lvExifs
            // 
            this.m_lvExifs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_clmDescription,
            this.m_clmVaue});
            this.m_lvExifs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lvExifs.FullRowSelect = true;
            this.m_lvExifs.Location = new System.Drawing.Point(0, 0);
            this.m_lvExifs.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.m_lvExifs.Name = "m_lvExifs";
            this.m_lvExifs.Size = new System.Drawing.Size(629, 469);
            this.m_lvExifs.TabIndex = 2;
            this.m_lvExifs.UseCompatibleStateImageBehavior = false;
            this.m_lvExifs.View = System.Windows.Forms.View.Details;
            // 
            // m_clmDescription
            // 
            this.m_clmDescription.Text = "Description";
            this.m_clmDescription.Width = 300;
            // 
            // m_clmVaue
            // 
            this.m_clmVaue.Text = "Value";
            this.m_clmVaue.Width = 235;
            // 
            // frmExifViewer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(629, 556);
            this.Controls.Add(this.m_pnlMain);
            this.Controls.Add(this.m_pnlBottom);
            this.Controls.Add(this.m_pnlTop);
            this.Font = uPhoto.Controls.FontManager.GetFont("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.MaximizeBox = false;
            this.Name = "frmExifViewer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "EXIF properties";
            this.m_pnlTop.ResumeLayout(false);
            this.m_pnlBottom.ResumeLayout(false);
            this.m_pnlBottom.PerformLayout();
            this.m_pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel m_pnlTop;
        private System.Windows.Forms.Panel m_pnlBottom;
        private System.Windows.Forms.Panel m_pnlMain;
        private System.Windows.Forms.ListView m_lvExifs;
        private System.Windows.Forms.ColumnHeader m_clmDescription;
        private System.Windows.Forms.ColumnHeader m_clmVaue;
        private System.Windows.Forms.Label m_lbFilename;
        private System.Windows.Forms.Label m_lblFilename;
        private System.Windows.Forms.Button m_btnClose;
    }
}
