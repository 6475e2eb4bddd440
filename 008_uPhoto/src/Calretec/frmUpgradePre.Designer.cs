using System.Drawing;
using System.Windows.Forms;

namespace Calretec {
	partial class frmUpgradePre {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.btnClose = new System.Windows.Forms.Button();
			this.lblMsg = new System.Windows.Forms.Label();
			this.lnkLabel = new System.Windows.Forms.LinkLabel();
			this.btnUndo = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnClose.Font = new Font(FontFamily.GenericSansSerif, 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.btnClose.Location = new Point(398, 189);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(114, 38);
			this.btnClose.TabIndex = 2;
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// lblMsg
			// 
			this.lblMsg.Font = new Font(FontFamily.GenericSansSerif, 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.lblMsg.Location = new Point(22, 18);
			this.lblMsg.Name = "lblMsg";
			this.lblMsg.Size = new Size(490, 103);
			this.lblMsg.TabIndex = 3;
			// 
			// lnkLabel
			// 
			this.lnkLabel.AutoSize = true;
			this.lnkLabel.Cursor = Cursors.Hand;
			this.lnkLabel.Font = new Font(FontFamily.GenericSansSerif, 18F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.lnkLabel.LinkColor = Color.RoyalBlue;
			this.lnkLabel.Location = new Point(12, 136);
			this.lnkLabel.Name = "lnkLabel";
			this.lnkLabel.Size = new Size(238, 32);
			this.lnkLabel.TabIndex = 4;
			this.lnkLabel.TabStop = true;
			this.lnkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkLabel_LinkClicked);
			// 
			// btnUndo
			// 
			this.btnUndo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnUndo.Font = new Font(FontFamily.GenericSansSerif, 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.btnUndo.Location = new Point(196, 189);
			this.btnUndo.Name = "btnUndo";
			this.btnUndo.Size = new Size(184, 38);
			this.btnUndo.TabIndex = 5;
			this.btnUndo.UseVisualStyleBackColor = true;
			this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
			// 
			// frmUpgradePre
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(524, 239);
			this.Controls.Add(this.btnUndo);
			this.Controls.Add(this.lnkLabel);
			this.Controls.Add(this.lblMsg);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Name = "frmUpgradePre";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "frmFeedback";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Label lblMsg;
		private System.Windows.Forms.LinkLabel lnkLabel;
		private System.Windows.Forms.Button btnUndo;
	}
}
