/*
 * Shows a read-only license dialog whose rich text comes from a translated template for the
 * current language, with a button that closes it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Calretec.UI
{
    public class frmEULA : FormTR
    {
        // Fields
        private IContainer components;
        private RichTextBox eula;
        private Button btnClose;

        // Methods
        public frmEULA()
        {
            this.InitializeComponent();
            // The rich text box exists only after InitializeComponent, so the template is loaded
            // after it.
            this.eula.Rtf = uPhoto.TR.GetTemplate(uPhoto.TR.CurrentLang, "EULA");
        }

        public override void Translate()
        {
            // Only the window title is translated.
            this.Text = uPhoto.TR.frmAbout.End_User_License_Agreement;
        }

        private void btnClose_Click(object s, EventArgs e)
        {
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.eula = new RichTextBox();
            this.btnClose = new Button();
            base.SuspendLayout();
            this.eula.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right | (AnchorStyles.Top | AnchorStyles.Left));
            this.eula.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.eula.Location = new System.Drawing.Point(0x1a, 12);
            this.eula.Name = "eula";
            this.eula.ReadOnly = true;
            this.eula.Size = new System.Drawing.Size(0x1dc, 0x19e);
            this.eula.TabIndex = 0;
            this.eula.Text = string.Empty;
            this.btnClose.Anchor = AnchorStyles.Bottom;
            this.btnClose.AutoSize = true;
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.btnClose.Location = new System.Drawing.Point(0xd9, 0x1b7);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(0x59, 0x1b);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += this.btnClose_Click;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(0x20d, 0x1de);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.eula);
            base.Name = "frmEULA";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "frmEULA";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
