/*
 * Shows a modal dialog that asks for the password of a safe. The caller calls Init with one safe
 * or a list, then shows the form. Init fills the combo box and, when lockselector is set, either
 * locks the combo to the only safe or swaps it for a label that lists every name. If a Safe is
 * selected, OK or Enter compares the typed text with its Pass and closes with OK only on a match.
 * With nothing selected, the form closes with OK and a null OpeningSafe. The forgot-password link
 * closes with Cancel but sets PasswordRestoreRequested, which callers read after the dialog
 * closes.
 */
namespace priraVex.UI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using GraphicProcessor;
    using Calretec.UI;
    using uStorage.Data;
    using uPhoto;
    using uPhoto.Controls;
    public class frmSafeOpen : FormTR, ITranslate
    {
        /// <summary>
        /// Set on a password match, set to null when OK is pressed with nothing selected, or set to
        /// the selected item by the forgot-password link.
        /// </summary>
        private Safe safe;
        private List<Safe> safes;
        /// <summary>
        /// Only chpass_Click sets this, and nothing clears it.
        /// </summary>
        private bool passrestoreRequested;
        private IContainer components;
        private Label label1;
        private TextBox safepass;
        private Label label2;
        private Button safecancel;
        private Button safecreate;
        private ComboBox safelist;
        private Label label3;
        private Label safeerrorpass;
        private Label safenames;
        private Label chpass;
        public frmSafeOpen()
        {
            this.InitializeComponent();
        }
        public override void Translate()
        {
            base.Text = TR.frmAuthorization._Authorization;
            this.chpass.Text = TR.frmAuthorization.Forgot_password;
            this.label3.Text = TR.frmSafeOpen.Leave_safe;
            this.label2.Text = TR.frmAuthorization.Password;
            this.label1.Text = TR.frmProtectPhotos.Safe;
            this.safeerrorpass.Text = TR.frmAuthorization.wrong_password;
            this.safecancel.Text = TR.Buttons.Cancel;
            this.safecreate.Text = TR.Buttons.Ok;
        }
        public Safe OpeningSafe
        {
            get
            {
                Safe safe1 = this.safe;
                return safe1;
            }
        }
        public List<Safe> Safes
        {
            get
            {
                List<Safe> list1 = this.safes;
                return list1;
            }
        }
        public string Password
        {
            get
            {
                string text1 = this.safepass.Text;
                return text1;
            }
        }
        public bool PasswordRestoreRequested
        {
            get
            {
                bool flag1 = this.passrestoreRequested;
                return flag1;
            }
        }
        /// <summary>
        /// Wraps the safe in a one-element list, so with lockselector the single-safe branch below
        /// runs.
        /// </summary>
        public void Init(Safe safe, bool lockselector)
        {
            List<Safe> list1 = new List<Safe>();
            list1.Add(safe);
            this.Init(list1, lockselector);
        }
        public void Init(List<Safe> safes, bool lockselector)
        {
            this.Text = TR.Protected.Open_safe;
            this.safes = safes;
            this.safelist.Items.AddRange(this.safes.ToArray());
            if (lockselector)
            {
                // With one safe the combo is preselected and disabled, and the form is shrunk to a
                // scaled height of 160, which cuts off the lower area.
                if (safes.Count == 1)
                {
                    base.Height = FontManager.ScaleInteger(160);
                    this.label3.Visible = false;
                    this.safelist.Enabled = false;
                    this.safelist.SelectedItem = this.safelist.Items[0];
                }
                else
                {
                    // With several safes the combo is hidden and has no selection, so
                    // safecreate_Click takes its no-safe branch.
                    this.safelist.Visible = false;
                    this.safenames.Visible = true;
                    this.label3.Visible = false;
                    this.safenames.Text = string.Empty;
                    foreach (Safe safe1 in this.safes)
                    {
                        this.safenames.Text = this.safenames.Text + safe1.Name + Calretec.UI.Properties.Settings.Default.Safe_Splitter;
                    }
                    // Trim drops surrounding whitespace, then the last character (the splitter) is
                    // cut. For example, names A and B with the splitter ", " give "A, B, ", which
                    // becomes "A, B," and then "A, B". An empty list leaves an empty string, and
                    // the length check skips Substring.
                    this.safenames.Text = this.safenames.Text.Trim();
                    if (this.safenames.Text.Length > 0)
                    {
                        this.safenames.Text = this.safenames.Text.Substring(0, this.safenames.Text.Length - 1);
                    }
                }
            }
            // Enables the forgot-password link only when a Safe is selected.
            this.UpdateInterface();
            this.safepass.Focus();
        }
        private void safecreate_Click(object sender, EventArgs e)
        {
            if (this.safelist.SelectedItem is Safe)
            {
                Safe safe1 = this.safelist.SelectedItem as Safe;
                // The typed text is compared as a plain string with the stored Pass.
                if (this.safepass.Text == safe1.Pass)
                {
                    this.safe = safe1;
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    // The dialog stays open and the red label appears over the password box.
                    this.safeerrorpass.Visible = true;
                }
            }
            else
            {
                this.safe = null;
                this.DialogResult = DialogResult.OK;
            }
        }
        private void safecancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
        private void safepass_Enter(object sender, EventArgs e)
        {
            this.safeerrorpass.Visible = false;
        }
        private void safepass_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.safeerrorpass.Visible = false;
            // Character 13 is Enter. Focus moves to the OK button before the same click logic
            // runs.
            if (e.KeyChar == 13)
            {
                this.safecreate.Focus();
                this.safecreate_Click(null, null);
            }
        }
        /// <summary>
        /// The error label overlaps the password box, so clicking it hides the label and gives the
        /// box focus again.
        /// </summary>
        private void safeerrorpass_Click(object sender, EventArgs e)
        {
            this.safeerrorpass.Visible = false;
            this.safepass.Focus();
        }
        /// <summary>
        /// The form closes with Cancel. Callers tell this apart from a real cancel by
        /// PasswordRestoreRequested.
        /// </summary>
        private void chpass_Click(object sender, EventArgs e)
        {
            this.passrestoreRequested = true;
            Safe safe1 = this.safelist.SelectedItem as Safe;
            this.safe = safe1;
            this.DialogResult = DialogResult.Cancel;
        }
        private void safelist_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateInterface();
        }
        private void UpdateInterface()
        {
            this.chpass.Enabled = this.safelist.SelectedItem is Safe;
        }
        private void frmSafeOpen_Load(object sender, EventArgs e)
        {
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the controls. safeerrorpass sits on top of safepass, and safenames takes the
        /// place of safelist when shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.safepass = new TextBox();
            this.label2 = new Label();
            this.safecancel = new Button();
            this.safecreate = new Button();
            this.safelist = new ComboBox();
            this.label3 = new Label();
            this.safeerrorpass = new Label();
            this.safenames = new Label();
            this.chpass = new Label();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, byte.Parse("0"));
            this.label1.Location = new Point(0x57, 14);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x24, 0x11);
            this.label1.TabIndex = 0;
            this.label1.Text = "Safe:";
            this.safepass.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, byte.Parse("0"));
            this.safepass.Location = new Point(0x91, 0x3b);
            this.safepass.Name = "safepass";
            this.safepass.PasswordChar = '●';
            this.safepass.Size = new Size(0xa5, 0x19);
            this.safepass.TabIndex = 1;
            this.safepass.Enter += new EventHandler(this.safepass_Enter);
            this.safepass.KeyPress += new KeyPressEventHandler(this.safepass_KeyPress);
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, byte.Parse("0"));
            this.label2.Location = new Point(0x38, 0x3e);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x43, 0x11);
            this.label2.TabIndex = 3;
            this.label2.Text = "Password:";
            this.safecancel.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, byte.Parse("0"));
            this.safecancel.Location = new Point(0xf3, 0xd3);
            this.safecancel.Name = "safecancel";
            this.safecancel.Size = new Size(90, 30);
            this.safecancel.TabIndex = 3;
            this.safecancel.Text = "< Cancel";
            this.safecancel.UseVisualStyleBackColor = true;
            this.safecancel.Click += new EventHandler(this.safecancel_Click);
            this.safecreate.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, byte.Parse("0"));
            this.safecreate.Location = new Point(0x7f, 0xd3);
            this.safecreate.Name = "safecreate";
            this.safecreate.Size = new Size(90, 30);
            this.safecreate.TabIndex = 2;
            this.safecreate.Text = "Next >";
            this.safecreate.UseVisualStyleBackColor = true;
            this.safecreate.Click += new EventHandler(this.safecreate_Click);
            this.safelist.DropDownStyle = ComboBoxStyle.DropDownList;
            this.safelist.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, byte.Parse("0"));
            this.safelist.FormattingEnabled = true;
            this.safelist.Location = new Point(0x91, 11);
            this.safelist.Name = "safelist";
            this.safelist.Size = new Size(0xa5, 0x19);
            this.safelist.TabIndex = 0;
            this.safelist.SelectedIndexChanged += new EventHandler(this.safelist_SelectedIndexChanged);
            this.label3.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, byte.Parse("0"));
            this.label3.Location = new Point(8, 130);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x145, 0x3a);
            this.label3.TabIndex = 0x10;
            this.label3.Text = "You will leave safe. Are you want to continue?";
            this.safeerrorpass.AutoSize = true;
            this.safeerrorpass.BackColor = SystemColors.Window;
            this.safeerrorpass.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, byte.Parse("0"));
            this.safeerrorpass.ForeColor = Color.Crimson;
            this.safeerrorpass.Location = new Point(0x94, 0x3f);
            this.safeerrorpass.Name = "safeerrorpass";
            this.safeerrorpass.Size = new Size(0x6a, 0x11);
            this.safeerrorpass.TabIndex = 0x11;
            this.safeerrorpass.Text = "Wrong password!";
            this.safeerrorpass.TextAlign = ContentAlignment.MiddleCenter;
            this.safeerrorpass.Visible = false;
            this.safeerrorpass.Click += new EventHandler(this.safeerrorpass_Click);
            this.safenames.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, byte.Parse("0"));
            this.safenames.Location = new Point(0x8e, 11);
            this.safenames.Name = "safenames";
            this.safenames.Size = new Size(0xa8, 0x24);
            this.safenames.TabIndex = 0x12;
            this.safenames.Text = "label3";
            this.safenames.Visible = false;
            this.chpass.AutoSize = true;
            this.chpass.Cursor = Cursors.Hand;
            this.chpass.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, byte.Parse("0"));
            this.chpass.ForeColor = Color.RoyalBlue;
            this.chpass.Location = new Point(0x94, 0x59);
            this.chpass.Name = "chpass";
            this.chpass.Size = new Size(0x72, 0x11);
            this.chpass.TabIndex = 0x13;
            this.chpass.Text = "Forgot password?";
            this.chpass.Click += new EventHandler(this.chpass_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x159, 0xf6);
            base.Controls.Add(this.chpass);
            base.Controls.Add(this.safeerrorpass);
            base.Controls.Add(this.safelist);
            base.Controls.Add(this.safecancel);
            base.Controls.Add(this.safecreate);
            base.Controls.Add(this.safepass);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.safenames);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmSafeOpen";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Open safe";
            base.Load += new EventHandler(this.frmSafeOpen_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
