/*
 * Confirmation dialog shown before files are deleted. Init picks the message, and OK and Cancel
 * answer Yes or No through DialogResult, which closes a dialog opened with ShowDialog. Escape also
 * answers No, because KeyPreview lets the form see key presses first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Calretec.UI
{
	public class frmDelete_FilesConfirm : FormTR
	{
		private IContainer components;

		private Panel pnlIcon;

		private Label lblMessage;

		private Button btnOk;

		private Button btnCancel;

		public frmDelete_FilesConfirm()
		{
			this.InitializeComponent();
		}

		public override void Translate()
		{
			this.Text = uPhoto.TR.frmMain.Confirm_File_Delete;
			this.btnCancel.Text = uPhoto.TR.Buttons.Cancel;
			this.btnOk.Text = uPhoto.TR.Buttons.Ok;
		}

		public void Init(string filename, int count)
		{
			// Two or more files show the count; 1, 0 or a negative count falls back to the single
			// file name.
			if (count > 1)
			{
				this.lblMessage.Text = string.Format(uPhoto.TR.frmMain.Are_you_sure_you_want_to_delete_these, count);
			}
			else
			{
				this.lblMessage.Text = string.Format(uPhoto.TR.frmMain.Are_you_sure_you_want_to_delete, filename);
			}
		}

		private void frmDelete_FilesConfirm_Shown(object sender, EventArgs e)
		{
			// Giving OK the focus when the dialog appears lets Enter confirm the deletion.
			this.btnOk.Focus();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Yes;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.No;
		}

		private void frmDelete_FilesConfirm_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Character 27 is Escape.
			if (e.KeyChar == (char)27)
			{
				this.DialogResult = DialogResult.No;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.pnlIcon = new Panel();
			this.lblMessage = new Label();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			this.pnlIcon.BackColor = Color.Transparent;
			this.pnlIcon.BackgroundImage = (Image)gw.blj();
			this.pnlIcon.BackgroundImageLayout = ImageLayout.None;
			this.pnlIcon.Location = new Point(16, 19);
			this.pnlIcon.Name = jx.byw(-1980273746);
			this.pnlIcon.Size = new Size(40, 36);
			this.pnlIcon.TabIndex = 0;
			this.lblMessage.Font = new Font(jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			this.lblMessage.Location = new Point(62, 7);
			this.lblMessage.Name = jx.byw(-1980294030);
			this.lblMessage.Size = new Size(361, 64);
			this.lblMessage.TabIndex = 1;
			this.lblMessage.Text = jx.byw(-1980294131);
			this.btnOk.AutoSize = true;
			this.btnOk.Font = new Font(jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			this.btnOk.Location = new Point(176, 77);
			this.btnOk.Name = jx.byw(-1980293308);
			this.btnOk.Size = new Size(80, 30);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = jx.byw(-1980294106);
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += btnOk_Click;
			this.btnCancel.AutoSize = true;
			this.btnCancel.Font = new Font(jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			this.btnCancel.Location = new Point(318, 77);
			this.btnCancel.Name = jx.byw(-1980293289);
			this.btnCancel.Size = new Size(80, 30);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = jx.byw(-1980294084);
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += btnCancel_Click;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(435, 117);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.pnlIcon);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = jx.byw(-1980293941);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = jx.byw(-1980293930);
			this.Shown += frmDelete_FilesConfirm_Shown;
			this.KeyPress += frmDelete_FilesConfirm_KeyPress;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
