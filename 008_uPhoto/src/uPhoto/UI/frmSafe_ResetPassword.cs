/*
 * Modal dialog that asks twice for a new safe password and exposes the first entry through
 * Password after OK. The constructor runs the match check once the controls exist, and both boxes
 * then rerun it through their shared TextChanged handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Calretec.UI;


namespace uPhoto.UI;

	public class frmSafe_ResetPassword : FormTR, ITranslate
	{

		private IContainer components;

		private TextBox txtPassword;

		private Label lblPassword;

		private TextBox txtRepeatPassword;

		private Label lblRepeatPassword;

		private Button btnCancel;

		private Button btnOk;

		private Label lblEnterPassword;

		private GroupBox groupBox;

        public frmSafe_ResetPassword()
		{
            InitializeComponent();
            // Both boxes start empty and so match, which leaves OK enabled and the repeat box in
            // the window colour.
            CheckPasswords();
		}

		public override void Translate()
		{
			Text = TR.frmProtectPhotos.Protect_items;
			lblEnterPassword.Text = TR.frmProtectPhotos.Enter_new_password_for_safe;
			lblPassword.Text = TR.frmProtectPhotos.Password;
			lblRepeatPassword.Text = TR.frmProtectPhotos.Repeat_password;
			btnCancel.Text = TR.Buttons.Cancel;
			btnOk.Text = TR.Buttons.Ok;
		}

		public string Password => txtPassword.Text;

        private void txtPassword_TextChanged(object sender, EventArgs e)
		{
            UpdatePasswordMatch();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// Assigning DialogResult closes the modal form with OK.
			base.DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
		}

		private void CheckPasswords()
		{
            UpdatePasswordMatch();
		}

		/// <summary>
		/// While the texts differ (for example "abc" against "ab"), the repeat box turns MistyRose
		/// and OK is disabled. Equal texts, including two empty ones, restore the colour and enable
		/// OK.
		/// </summary>
		private void UpdatePasswordMatch()
		{
			txtRepeatPassword.BackColor = ((txtPassword.Text != txtRepeatPassword.Text) ? Color.MistyRose : SystemColors.Window);
			btnOk.Enabled = txtPassword.Text == txtRepeatPassword.Text;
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
			txtPassword = new TextBox();
			lblPassword = new Label();
			txtRepeatPassword = new TextBox();
			lblRepeatPassword = new Label();
			btnCancel = new Button();
			btnOk = new Button();
			lblEnterPassword = new Label();
			groupBox = new GroupBox();
			groupBox.SuspendLayout();
			SuspendLayout();
			txtPassword.Font = new Font(jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			txtPassword.Location = new Point(180, 58);
			txtPassword.Name = jx.byw(-1980256119);
			txtPassword.PasswordChar = '●';
			txtPassword.Size = new Size(149, 25);
			txtPassword.TabIndex = 1;
			txtPassword.TextChanged += txtPassword_TextChanged;
			lblPassword.AutoSize = true;
			lblPassword.Font = new Font(jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			lblPassword.Location = new Point(9, 61);
			lblPassword.Name = jx.byw(-1980256097);
			lblPassword.Size = new Size(67, 17);
			lblPassword.TabIndex = 3;
			lblPassword.Text = jx.byw(-1980256087);
			txtRepeatPassword.Font = new Font(jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			txtRepeatPassword.Location = new Point(180, 103);
			txtRepeatPassword.Name = jx.byw(-1980256071);
			txtRepeatPassword.PasswordChar = '●';
			txtRepeatPassword.Size = new Size(149, 25);
			txtRepeatPassword.TabIndex = 2;
			txtRepeatPassword.TextChanged += txtPassword_TextChanged;
			lblRepeatPassword.AutoSize = true;
			lblRepeatPassword.Font = new Font(jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			lblRepeatPassword.Location = new Point(9, 106);
			lblRepeatPassword.Name = jx.byw(-1980254386);
			lblRepeatPassword.Size = new Size(113, 17);
			lblRepeatPassword.TabIndex = 5;
			lblRepeatPassword.Text = jx.byw(-1980254369);
			btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnCancel.Font = new Font(jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnCancel.Location = new Point(244, 210);
			btnCancel.Name = jx.byw(-1980282107);
			btnCancel.Size = new Size(120, 30);
			btnCancel.TabIndex = 2;
			btnCancel.Text = jx.byw(-1980282091);
			btnCancel.UseVisualStyleBackColor = true;
			btnCancel.Click += btnCancel_Click;
			btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnOk.Font = new Font(jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnOk.Location = new Point(96, 210);
			btnOk.Name = jx.byw(-1980282080);
			btnOk.Size = new Size(120, 30);
			btnOk.TabIndex = 1;
			btnOk.Text = jx.byw(-1980282052);
			btnOk.UseVisualStyleBackColor = true;
			btnOk.Click += btnOk_Click;
			lblEnterPassword.AutoSize = true;
			lblEnterPassword.Font = new Font(jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			lblEnterPassword.Location = new Point(6, 17);
			lblEnterPassword.Name = jx.byw(-1980292409);
			lblEnterPassword.Size = new Size(157, 17);
			lblEnterPassword.TabIndex = 10;
			lblEnterPassword.Text = jx.byw(-1980254368);
			groupBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			groupBox.Controls.Add(lblEnterPassword);
			groupBox.Controls.Add(lblPassword);
			groupBox.Controls.Add(txtPassword);
			groupBox.Controls.Add(lblRepeatPassword);
			groupBox.Controls.Add(txtRepeatPassword);
			groupBox.Font = new Font(jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			groupBox.Location = new Point(6, 2);
			groupBox.Name = jx.byw(-1980279721);
			groupBox.Size = new Size(358, 202);
			groupBox.TabIndex = 0;
			groupBox.TabStop = false;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(372, 249);
			Controls.Add(groupBox);
			Controls.Add(btnCancel);
			Controls.Add(btnOk);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = jx.byw(-1980254775);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = jx.byw(-1980254594);
			groupBox.ResumeLayout(false);
			groupBox.PerformLayout();
			ResumeLayout(false);
		}
	}
