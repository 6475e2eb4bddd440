/*
 * Fixed-size dialog centred on screen that shows text passed to Init in a read-only multi-line
 * box. Translate sets the localized title and the close caption.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Calretec.UI
{
	public class frmBug_TechnicalDetails : FormTR
	{
		private IContainer components;

		private Button btnClose;

		private TextBox txtDetails;

		public frmBug_TechnicalDetails()
		{
			this.InitializeComponent();
		}

		public override void Translate()
		{
			this.Text = uPhoto.TR.frmMain.View_technical_details;
			this.btnClose.Text = uPhoto.TR.Buttons.Close;
		}

		/// <summary>
		/// Replaces any earlier text rather than adding to it.
		/// </summary>
		public void Init(string text)
		{
			this.txtDetails.Text = text;
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			this.Close();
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
			this.btnClose = new Button();
			this.txtDetails = new TextBox();
			this.SuspendLayout();
			this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnClose.AutoSize = true;
			this.btnClose.Font = new Font(jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			this.btnClose.Location = new Point(494, 327);
			this.btnClose.Name = jx.byw(-1980273735);
			this.btnClose.Size = new Size(102, 31);
			this.btnClose.TabIndex = 0;
			this.btnClose.Text = jx.byw(-1980274102);
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += btnClose_Click;
			this.txtDetails.Font = new Font(jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			this.txtDetails.Location = new Point(12, 12);
			this.txtDetails.Multiline = true;
			this.txtDetails.Name = jx.byw(-1980280343);
			this.txtDetails.ReadOnly = true;
			this.txtDetails.Size = new Size(584, 307);
			this.txtDetails.TabIndex = 1;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.ClientSize = new Size(608, 364);
			this.Controls.Add(this.txtDetails);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = jx.byw(-1980294064);
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = jx.byw(-1980293782);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
