using System.Drawing;
using System.Windows.Forms;

namespace Calretec {
	partial class frmAboutScreen {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblEULA = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblVersion
			// 
			this.lblVersion.AutoSize = true;
			this.lblVersion.BackColor = Color.Transparent;
			this.lblVersion.Font = new Font(FontFamily.GenericSansSerif, 11.25F, FontStyle.Bold, GraphicsUnit.Point, 204);
			this.lblVersion.ForeColor = Color.FromArgb(64, 64, 64);
			this.lblVersion.Location = new Point(55, 166);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new Size(53, 20);
			this.lblVersion.TabIndex = 1;
			// 
			// lblEULA
			// 
			this.lblEULA.AutoSize = true;
			this.lblEULA.BackColor = Color.Transparent;
			this.lblEULA.Cursor = Cursors.Hand;
			this.lblEULA.Font = new Font(FontFamily.GenericSansSerif, 11.25F, FontStyle.Bold, GraphicsUnit.Point, 204);
			this.lblEULA.ForeColor = Color.FromArgb(64, 64, 64);
			this.lblEULA.Location = new Point(55, 198);
			this.lblEULA.Name = "lblEULA";
			this.lblEULA.Size = new Size(203, 20);
			this.lblEULA.TabIndex = 2;
			this.lblEULA.MouseClick += new MouseEventHandler(this.lblEULA_MouseClick);
			// 
			// frmAboutScreen
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.BackgroundImage = global::Calretec.Properties.Resources.AboutBackground;
			this.BackgroundImageLayout = ImageLayout.None;
			this.ClientSize = new Size(699, 438);
			this.Controls.Add(this.lblEULA);
			this.Controls.Add(this.lblVersion);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAboutScreen";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblEULA;
	}
}
