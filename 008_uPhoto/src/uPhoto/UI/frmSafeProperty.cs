/*
 * Dialog that edits a safe's name, password and invisible flag. The caller calls Init() for a new
 * safe or Init(safe) to prefill from an existing one, shows the form, and after OK reads SafeName,
 * Invisible and Password. Both password boxes share one TextChanged handler that keeps OK enabled
 * only while the two entries match.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Calretec.UI;
using uStorage.Data;

namespace uPhoto.UI;


	public class frmSafeProperty : FormTR, ITranslate
	{

		private Safe editedSafe;

		private IContainer components;
		private Label lblName;

		private TextBox txtName;

		private CheckBox chkInvisible;

		private TextBox txtPassword;

		private Label lblPassword;

		private TextBox txtRepeatPassword;

		private Label lblRepeatPassword;

		private Button btnCancel;

		private Button btnOk;

        public frmSafeProperty()
		{
            InitializeComponent();
		}

		public override void Translate()
		{
			Text = TR.frmProtectPhotos.Safe;
			lblName.Text = TR.frmSafeProperty.Name;
			lblPassword.Text = TR.frmProtectPhotos.Password;
			lblRepeatPassword.Text = TR.frmProtectPhotos.Repeat_password;
			chkInvisible.Text = TR.frmProtectPhotos.Invisible_safe;
			btnCancel.Text = TR.Buttons.Cancel;
			btnOk.Text = TR.Buttons.Ok;
		}

		public string SafeName => txtName.Text;

        public bool Invisible => chkInvisible.Checked;

        public string Password => txtPassword.Text;

        public void Init()
		{
			Text = TR.Protected.Add_safe;
			txtName.Text = TR.Protected.New_safe;
			txtName.Focus();
		}

		/// <summary>
		/// Both boxes get the same stored password, so the match check leaves OK enabled. The
		/// checkbox holds the inverse of Visible: a visible safe leaves it unchecked.
		/// </summary>
		public void Init(Safe safe)
		{
			Text = TR.Protected.Edit_safe;
			editedSafe = safe;
			txtName.Text = editedSafe.Name;
			txtRepeatPassword.Text = safe.Pass;
			txtPassword.Text = safe.Pass;
			chkInvisible.Checked = !safe.Visible;
			txtName.Focus();
		}

		/// <summary>
		/// Shared by both password boxes. The comparison is case-sensitive, so "abc" against "ABC"
		/// turns the repeat box MistyRose and disables OK. Two empty boxes count as a match.
		/// </summary>
		private void txtPassword_TextChanged(object sender, EventArgs e)
		{
			txtRepeatPassword.BackColor = ((txtPassword.Text != txtRepeatPassword.Text) ? Color.MistyRose : SystemColors.Window);
			btnOk.Enabled = txtPassword.Text == txtRepeatPassword.Text;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// Setting DialogResult on a modal form closes it, and the caller then reads the public
			// properties.
			base.DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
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
			lblName = new Label();
			txtName = new TextBox();
			chkInvisible = new CheckBox();
			txtPassword = new TextBox();
			lblPassword = new Label();
			txtRepeatPassword = new TextBox();
			lblRepeatPassword = new Label();
			btnCancel = new Button();
			btnOk = new Button();
			SuspendLayout();
			lblName.AutoSize = true;
			lblName.Font = new Font(jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			lblName.Location = new Point(8, 14);
			lblName.Name = jx.byw(-1980254951);
			lblName.Size = new Size(46, 17);
			lblName.TabIndex = 0;
			lblName.Text = jx.byw(-1980254933);
			txtName.Font = new Font(jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			txtName.Location = new Point(186, 11);
			txtName.Name = jx.byw(-1980256001);
			txtName.Size = new Size(149, 25);
			txtName.TabIndex = 0;
			chkInvisible.AutoSize = true;
			chkInvisible.Font = new Font(jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			chkInvisible.Location = new Point(9, 190);
			chkInvisible.Name = jx.byw(-1980254302);
			chkInvisible.Size = new Size(101, 21);
			chkInvisible.TabIndex = 2;
			chkInvisible.Text = jx.byw(-1980254288);
			chkInvisible.UseVisualStyleBackColor = true;
			txtPassword.Font = new Font(jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			txtPassword.Location = new Point(186, 73);
			txtPassword.Name = jx.byw(-1980256119);
			txtPassword.PasswordChar = '●';
			txtPassword.Size = new Size(149, 25);
			txtPassword.TabIndex = 1;
			txtPassword.TextChanged += txtPassword_TextChanged;
			lblPassword.AutoSize = true;
			lblPassword.Font = new Font(jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			lblPassword.Location = new Point(6, 76);
			lblPassword.Name = jx.byw(-1980256097);
			lblPassword.Size = new Size(67, 17);
			lblPassword.TabIndex = 3;
			lblPassword.Text = jx.byw(-1980256087);
			txtRepeatPassword.Font = new Font(jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			txtRepeatPassword.Location = new Point(186, 131);
			txtRepeatPassword.Name = jx.byw(-1980256071);
			txtRepeatPassword.PasswordChar = '●';
			txtRepeatPassword.Size = new Size(149, 25);
			txtRepeatPassword.TabIndex = 2;
			txtRepeatPassword.TextChanged += txtPassword_TextChanged;
			lblRepeatPassword.AutoSize = true;
			lblRepeatPassword.Font = new Font(jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			lblRepeatPassword.Location = new Point(6, 134);
			lblRepeatPassword.Name = jx.byw(-1980254386);
			lblRepeatPassword.Size = new Size(113, 17);
			lblRepeatPassword.TabIndex = 5;
			lblRepeatPassword.Text = jx.byw(-1980254369);
			btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnCancel.Font = new Font(jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnCancel.Location = new Point(215, 232);
			btnCancel.Name = jx.byw(-1980282107);
			btnCancel.Size = new Size(120, 30);
			btnCancel.TabIndex = 4;
			btnCancel.Text = jx.byw(-1980282091);
			btnCancel.UseVisualStyleBackColor = true;
			btnCancel.Click += btnCancel_Click;
			btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnOk.Font = new Font(jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnOk.Location = new Point(67, 232);
			btnOk.Name = jx.byw(-1980282080);
			btnOk.Size = new Size(120, 30);
			btnOk.TabIndex = 3;
			btnOk.Text = jx.byw(-1980282052);
			btnOk.UseVisualStyleBackColor = true;
			btnOk.Click += btnOk_Click;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(357, 274);
			Controls.Add(btnCancel);
			Controls.Add(btnOk);
			Controls.Add(txtRepeatPassword);
			Controls.Add(lblRepeatPassword);
			Controls.Add(txtPassword);
			Controls.Add(lblPassword);
			Controls.Add(chkInvisible);
			Controls.Add(txtName);
			Controls.Add(lblName);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			Name = jx.byw(-1980254937);
			StartPosition = FormStartPosition.CenterScreen;
			Text = jx.byw(-1980254937);
			ResumeLayout(false);
			PerformLayout();
		}
	}
