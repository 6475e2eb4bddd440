/*
 * A three-way warning dialog about a library location. Init writes the location into the
 * translated warning text, and the choice comes back through DialogResult: Overwrite returns Yes,
 * Switch returns No and Cancel returns Cancel. With the control box hidden, these three buttons
 * are the only way to close it.
 */
using System.Drawing;
using System.Windows.Forms;
using System;
namespace Calretec.UI
{
    public class frmMoveDatabaseWarning : FormTR
    {
        private System.ComponentModel.IContainer? components = null;
        private Label lblWarning;
        private Label lblIcon;
        private Button btnOverwrite;
        private Button btnSwitch;
        private Button btnCancel;

        public frmMoveDatabaseWarning()
        {
            InitializeComponent();
        }

        public override void Translate()
        {
            Text = uPhoto.BasicConstant.ProductName;

            btnOverwrite.Text = uPhoto.TR.frmMoveDatabaseWarning.Overwite_library;
            btnSwitch.Text = uPhoto.TR.frmMoveDatabaseWarning.Switch_to_library;
            btnCancel.Text = uPhoto.TR.Buttons.Cancel;
        }

        /// <summary>
        /// The translated warning is a format string whose placeholder receives the location. Call
        /// Init before showing the dialog, or the label stays empty.
        /// </summary>
        public void Init(string location)
        {
            lblWarning.Text = string.Format(uPhoto.TR.frmMoveDatabaseWarning.Warning, location);
        }

        #region Actions

        private void btnOverwrite_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Yes;
            Close();
        }

        private void btnSwitch_Click(object sender, EventArgs e)
        {
            // No stands for switching, so a caller that tests only for Yes treats switching the
            // same as cancelling.
            DialogResult = DialogResult.No;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion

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
            lblWarning = new Label();
            lblIcon = new Label();
            btnOverwrite = new Button();
            btnSwitch = new Button();
            btnCancel = new Button();
            SuspendLayout();
            // 
            // lblWarning
            // 
            lblWarning.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblWarning.Font = new Font(DefaultFont.FontFamily, 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblWarning.ImageAlign = ContentAlignment.TopLeft;
            lblWarning.Location = new Point(45, 7);
            lblWarning.Name = nameof(lblWarning);
            lblWarning.Size = new Size(462, 108);
            lblWarning.TabIndex = 0;
            lblWarning.Text = "";
            lblWarning.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblIcon
            // 
            lblIcon.Image = Properties.Resources.Warning;
            lblIcon.Location = new Point(7, 6);
            lblIcon.Name = nameof(lblIcon);
            lblIcon.Size = new Size(32, 32);
            lblIcon.TabIndex = 1;
            // 
            // btnOverwrite
            // 
            btnOverwrite.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnOverwrite.AutoSize = true;
            btnOverwrite.Font = new Font(DefaultFont.FontFamily, 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            btnOverwrite.Image = Properties.Resources.Overwrite;
            btnOverwrite.ImageAlign = ContentAlignment.MiddleLeft;
            btnOverwrite.Location = new Point(10, 128);
            btnOverwrite.Name = nameof(btnOverwrite);
            btnOverwrite.Padding = new Padding(4, 0, 4, 0);
            btnOverwrite.Size = new Size(150, 34);
            btnOverwrite.TabIndex = 9;
            btnOverwrite.Text = "";
            btnOverwrite.UseVisualStyleBackColor = true;
            btnOverwrite.Click += btnOverwrite_Click;
            // 
            // btnSwitch
            // 
            btnSwitch.Anchor = AnchorStyles.Bottom;
            btnSwitch.AutoSize = true;
            btnSwitch.Font = new Font(DefaultFont.FontFamily, 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            btnSwitch.Location = new Point(184, 128);
            btnSwitch.Name = nameof(btnSwitch);
            btnSwitch.Size = new Size(150, 34);
            btnSwitch.TabIndex = 10;
            btnSwitch.Text = "";
            btnSwitch.UseVisualStyleBackColor = true;
            btnSwitch.Click += btnSwitch_Click;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.AutoSize = true;
            btnCancel.Font = new Font(DefaultFont.FontFamily, 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            btnCancel.Location = new Point(357, 128);
            btnCancel.Name = nameof(btnCancel);
            btnCancel.Size = new Size(150, 34);
            btnCancel.TabIndex = 11;
            btnCancel.Text = "";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // frmMoveDatabaseWarning
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(519, 170);
            ControlBox = false;
            Controls.Add(btnCancel);
            Controls.Add(btnSwitch);
            Controls.Add(btnOverwrite);
            Controls.Add(lblIcon);
            Controls.Add(lblWarning);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = nameof(frmMoveDatabaseWarning);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
