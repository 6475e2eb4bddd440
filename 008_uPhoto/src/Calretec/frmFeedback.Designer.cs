using System.Drawing;
using System.Windows.Forms;

namespace Calretec {
	partial class frmFeedback {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.txtFeedback = new System.Windows.Forms.TextBox();
			this.btnUpload = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.lblEmail = new System.Windows.Forms.Label();
			this.txtEmail = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// txtFeedback
			// 
			this.txtFeedback.Font = new Font(FontFamily.GenericSansSerif, 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.txtFeedback.Location = new Point(25, 17);
			this.txtFeedback.Multiline = true;
			this.txtFeedback.Name = "txtFeedback";
			this.txtFeedback.Size = new Size(439, 203);
			this.txtFeedback.TabIndex = 0;
			// 
			// btnUpload
			// 
			this.btnUpload.Font = new Font(FontFamily.GenericSansSerif, 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.btnUpload.Location = new Point(25, 275);
			this.btnUpload.Name = "btnUpload";
			this.btnUpload.Size = new Size(130, 32);
			this.btnUpload.TabIndex = 2;
			this.btnUpload.UseVisualStyleBackColor = true;
			this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
			// 
			// btnClose
			// 
			this.btnClose.Font = new Font(FontFamily.GenericSansSerif, 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.btnClose.Location = new Point(334, 275);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(130, 32);
			this.btnClose.TabIndex = 3;
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// lblEmail
			// 
			this.lblEmail.AutoSize = true;
			this.lblEmail.Font = new Font(FontFamily.GenericSansSerif, 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.lblEmail.Location = new Point(25, 233);
			this.lblEmail.Name = "lblEmail";
			this.lblEmail.Size = new Size(70, 17);
			this.lblEmail.TabIndex = 3;
			// 
			// txtEmail
			// 
			this.txtEmail.Font = new Font(FontFamily.GenericSansSerif, 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.txtEmail.Location = new Point(100, 230);
			this.txtEmail.Name = "txtEmail";
			this.txtEmail.Size = new Size(364, 25);
			this.txtEmail.TabIndex = 1;
			// 
			// frmFeedback
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(489, 321);
			this.Controls.Add(this.txtEmail);
			this.Controls.Add(this.lblEmail);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnUpload);
			this.Controls.Add(this.txtFeedback);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmFeedback";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "frmFeedback";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.TextBox txtFeedback;
		private System.Windows.Forms.Button btnUpload;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Label lblEmail;
		private System.Windows.Forms.TextBox txtEmail;
	}
}
