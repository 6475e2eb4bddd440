/*
 * A thin warning bar: a message on the left and an underlined label on the right that works as a
 * link-style button. Its colour changes on hover. Clicking the label raises OnClicked, and
 * bCB_Click raises OnClosed, so the host decides how to react. SetDefaultText fills the message
 * with the localized file-limit text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using uPhoto.Controls;
using static uPhoto.TR;

namespace Calretec
{
    public class ucWarningPanel : UserControlTR
    {
        private IContainer components;
        private Label labelText;
        private Label labelButton;

        #region Initialization
        public ucWarningPanel()
        {
            InitializeComponent();

            // Replaces the LightSkyBlue set in the designer with the normal-state colour, so the
            // label shows the same colour before and after a hover. Field initializers run before
            // this body, so the colour is already set.
            labelButton.ForeColor = LabelButtonNormalState;
        }

        public event EventHandler OnClosed;

        public event EventHandler OnClicked;

        /// <summary>
        /// With AutoSize on, the label's width follows the translated text. Left is then recomputed
        /// to keep its right edge 32 px inside the panel: for Width 1003 and a label 127 wide, Left
        /// = 844.
        /// </summary>
        public override void Translate()
        {
            labelButton.AutoSize = true;
            labelButton.Left = Width - labelButton.Width - 32;
        }
        #endregion

        #region Text
        private string _labelText;

        internal void SetText(string value)
        {
            _labelText = value;
        }

        /// <summary>
        /// Registration resolves through the static import of uPhoto.TR.
        /// </summary>
        internal void SetDefaultText()
        {
            labelText.Text = Registration.RAWLimitReached;
        }
        #endregion

        #region Colors
        private Color LabelButtonHoverState = Color.FromArgb(186, 216, 235);
        private Color LabelButtonNormalState = Color.FromArgb(112, 165, 239);
        #endregion

        #region Events handlers
        private void labelButton_MouseEnter(object sender, EventArgs e)
        {
            labelButton.ForeColor = LabelButtonHoverState;
        }

        private void labelButton_MouseLeave(object sender, EventArgs e)
        {
            labelButton.ForeColor = LabelButtonNormalState;
        }

        private void bCB_Click(object sender, EventArgs e)
        {
            if (OnClosed != null)
                OnClosed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Wired to MouseClick, which fires for any mouse button, not only the left one.
        /// </summary>
        private void bContinue_Click(object sender, MouseEventArgs e)
        {
            if (OnClicked != null)
                OnClicked(this, EventArgs.Empty);
        }
        #endregion

        #region Windows Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            labelText = new Label();
            labelButton = new Label();
            SuspendLayout();
            // 
            // labelText
            // 
            labelText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            labelText.BackColor = Color.Transparent;
            labelText.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 204);
            labelText.ForeColor = Color.WhiteSmoke;
            labelText.Location = new Point(0, 0);
            labelText.Name = "labelText";
            labelText.Size = new Size(856, 45);
            labelText.TabIndex = 29;
            labelText.Text = "You have reached a limit of number of files being processed simultaneously..";
            labelText.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // labelButton
            // 
            labelButton.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            labelButton.BackColor = Color.Transparent;
            labelButton.Font = new Font("Segoe UI", 11.25F, FontStyle.Underline, GraphicsUnit.Point, 204);
            labelButton.ForeColor = Color.LightSkyBlue;
            labelButton.Location = new Point(876, 2);
            labelButton.Name = "labelButton";
            labelButton.Size = new Size(127, 41);
            labelButton.TabIndex = 30;
            labelButton.Text = "I Understand";
            labelButton.TextAlign = ContentAlignment.MiddleCenter;
            labelButton.MouseClick += bContinue_Click;
            labelButton.MouseEnter += labelButton_MouseEnter;
            labelButton.MouseLeave += labelButton_MouseLeave;
            // 
            // ucWarningPanel
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackgroundImage = Properties.Resources.WarningPanelBackground;
            Controls.Add(labelButton);
            Controls.Add(labelText);
            Name = "ucWarningPanel";
            Size = new Size(1003, 45);
            ResumeLayout(false);
        }
        #endregion
    }
}
