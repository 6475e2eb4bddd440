/*
 * Small rename box with a text field and two buttons. Both buttons raise OnButtonClick: OK passes
 * true and Cancel passes false.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using uPhoto.Controls;

namespace Calretec.UI.UIBlocks
{
	public class ucFaceRename : UserControl
	{
		private IContainer components;

		private TextBox txtName;

		private ButtonIOS btnOk;

		private ButtonIOS btnCancel;

		public event EventHandler<bool> OnButtonClick;

		/// <summary>
		/// Exposes the text field so the host can preset and read the name, since the event carries
		/// only the button choice.
		/// </summary>
		public TextBox TextBoxControl
		{
			get
			{
				return this.txtName;
			}
		}

		public ucFaceRename()
		{
			this.InitializeComponent();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			this.OnButtonClick(this, true);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.OnButtonClick(this, false);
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
			txtName = new TextBox();
			btnOk = new ButtonIOS();
			btnCancel = new ButtonIOS();
			this.SuspendLayout();
			txtName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			txtName.Font = new Font(jx.byw(-1980278877), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
			txtName.Location = new Point(3, 3);
			txtName.Name = jx.byw(-1980280343);
			txtName.Size = new Size(180, 25);
			txtName.TabIndex = 0;
			btnOk.AllowDrop = true;
			btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnOk.BackColor = Color.FromArgb(64, 64, 64);
			btnOk.BlueHighlight = false;
			btnOk.ColorBorder = Color.FromArgb(35, 38, 46);
			btnOk.ColorFrom = Color.FromArgb(109, 153, 235);
			btnOk.ColorTo = Color.FromArgb(24, 99, 226);
			btnOk.Edge = uPhoto.Controls.ButtonEdge.None;
			btnOk.FlatText = false;
			btnOk.Font = new Font(jx.byw(-1980278877), 11.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
			btnOk.ForeColor = Color.WhiteSmoke;
			btnOk.GroupIndex = 0;
			btnOk.HasBorder = true;
			btnOk.Image = null;
			btnOk.ImagePosition = HorizontalAlignment.Left;
			btnOk.ImageToLeft = false;
			btnOk.Location = new Point(3, 30);
			btnOk.Name = jx.byw(-1980293308);
			btnOk.Size = new Size(80, 24);
			btnOk.TabIndex = 7;
			btnOk.Text = jx.byw(-1980282052);
			btnOk.Click += btnOk_Click;
			btnCancel.AllowDrop = true;
			btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnCancel.BackColor = Color.FromArgb(64, 64, 64);
			btnCancel.BlueHighlight = false;
			btnCancel.ColorBorder = Color.FromArgb(35, 38, 46);
			btnCancel.ColorFrom = Color.FromArgb(109, 115, 130);
			btnCancel.ColorTo = Color.FromArgb(76, 81, 98);
			btnCancel.Edge = uPhoto.Controls.ButtonEdge.None;
			btnCancel.FlatText = false;
			btnCancel.Font = new Font(jx.byw(-1980278877), 11.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
			btnCancel.ForeColor = Color.WhiteSmoke;
			btnCancel.GroupIndex = 0;
			btnCancel.HasBorder = true;
			btnCancel.Image = null;
			btnCancel.ImagePosition = HorizontalAlignment.Left;
			btnCancel.ImageToLeft = false;
			btnCancel.Location = new Point(103, 30);
			btnCancel.Name = jx.byw(-1980293289);
			btnCancel.Size = new Size(80, 24);
			btnCancel.TabIndex = 8;
			btnCancel.Text = jx.byw(-1980282091);
			btnCancel.Click += btnCancel_Click;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.DimGray;
			this.Controls.Add(btnCancel);
			this.Controls.Add(btnOk);
			this.Controls.Add(txtName);
			this.Name = jx.byw(-1980293277);
			this.Size = new Size(186, 58);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
