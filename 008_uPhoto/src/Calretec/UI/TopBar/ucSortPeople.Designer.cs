namespace Calretec.UI.TopBar
{
    partial class ucSortPeople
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_lblSort = new System.Windows.Forms.Label();
            this.m_ctxmSort = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_mniSNAME = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mniLNAME = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mniPCOUNT = new System.Windows.Forms.ToolStripMenuItem();
            this.m_lblArrow = new System.Windows.Forms.Label();
            this.m_ctxmSort.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lblSort
            // 
            this.m_lblSort.AutoSize = true;
            this.m_lblSort.BackColor = System.Drawing.Color.Transparent;
            this.m_lblSort.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_lblSort.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblSort.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.m_lblSort.Location = new System.Drawing.Point(10, 0);
            this.m_lblSort.Name = "m_lblSort";
            this.m_lblSort.Size = new System.Drawing.Size(57, 17);
            this.m_lblSort.TabIndex = 5;
            this.m_lblSort.Text = "Sort:";
            // 
            // m_ctxmSort
            // 
            this.m_ctxmSort.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_ctxmSort.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mniSNAME,
            this.m_mniLNAME,
            this.m_mniPCOUNT});
            this.m_ctxmSort.Name = "m_ctxmSort";
            this.m_ctxmSort.Size = new System.Drawing.Size(181, 120);
            // 
            // m_mniSNAME
            // 
            this.m_mniSNAME.CheckOnClick = true;
            this.m_mniSNAME.Name = "m_mniSNAME";
            this.m_mniSNAME.Size = new System.Drawing.Size(180, 22);
            this.m_mniSNAME.Tag = "SNAME";
            this.m_mniSNAME.Text = "By first name";
            // 
            // m_mniLNAME
            // 
            this.m_mniLNAME.CheckOnClick = true;
            this.m_mniLNAME.Name = "m_mniLNAME";
            this.m_mniLNAME.Size = new System.Drawing.Size(180, 22);
            this.m_mniLNAME.Tag = "NAME";
            this.m_mniLNAME.Text = "By last name";
            // 
            // m_mniPCOUNT
            // 
            this.m_mniPCOUNT.CheckOnClick = true;
            this.m_mniPCOUNT.Name = "m_mniPCOUNT";
            this.m_mniPCOUNT.Size = new System.Drawing.Size(180, 22);
            this.m_mniPCOUNT.Tag = "PCOUNT";
            this.m_mniPCOUNT.Text = "By count";
            // 
            // m_lblArrow
            // 
            this.m_lblArrow.AutoSize = true;
            this.m_lblArrow.BackColor = System.Drawing.Color.Transparent;
            this.m_lblArrow.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_lblArrow.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblArrow.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.m_lblArrow.Location = new System.Drawing.Point(67, 0);
            this.m_lblArrow.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.m_lblArrow.Name = "m_lblArrow";
            this.m_lblArrow.Size = new System.Drawing.Size(20, 17);
            this.m_lblArrow.TabIndex = 7;
            this.m_lblArrow.Text = "▼";
            // 
            // ucSortPeople
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(39)))), ((int)(((byte)(39)))), ((int)(((byte)(39)))));
            this.Controls.Add(this.m_lblSort);
            this.Controls.Add(this.m_lblArrow);
            this.Name = "ucSortPeople";
            this.Size = new System.Drawing.Size(87, 24);
            this.m_ctxmSort.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label m_lblSort;
        private System.Windows.Forms.ContextMenuStrip m_ctxmSort;
        private System.Windows.Forms.ToolStripMenuItem m_mniSNAME;
        private System.Windows.Forms.ToolStripMenuItem m_mniLNAME;
        private System.Windows.Forms.ToolStripMenuItem m_mniPCOUNT;
        private System.Windows.Forms.Label m_lblArrow;
    }
}
