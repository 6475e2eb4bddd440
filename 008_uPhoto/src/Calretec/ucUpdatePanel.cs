/*
 * A status bar for an update in the form of a user control, moved from state to state by its host.
 * The host calls Step1 to offer the update with Yes/No buttons, then Step2 when downloading
 * starts, then Step_Progress with values from 0 to 100. If the download or install fails, the host
 * calls one of the two failure steps instead. The panel never acts on clicks itself. Each button
 * click raises one of three public events, with this panel as sender, so the host decides what
 * happens next.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using uPhoto.Controls;

namespace Calretec
{
    public class ucUpdatePanel : UserControlTR
    {
        private IContainer components;
        private Label label1;
        private ProgressBar progressBar;
        private WButton buttonOpenAppFolder;
        #region IOS Buttons
        private Panel panel1;
        private ButtonIOS bNo;
        private ButtonIOS bYes;
        private ButtonIOS button1;
        #endregion

        #region Initialization
        public ucUpdatePanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Overwrites the Yes/No texts set in the designer with localized strings; label1 gets its
        /// text from the Step methods instead.
        /// </summary>
        public override void Translate()
        {
            bYes.Text = uPhoto.TR.Buttons.Update;
            bNo.Text = uPhoto.TR.Buttons.Cancel;
        }
        #endregion

        public event EventHandler OnButtonYesClicked;
        public event EventHandler OnButtonNoClicked;
        public event EventHandler OnButtonCloseClicked;

        private void BYes_Click(object sender, EventArgs e)
        {
            // An event with no subscribers is null, so the check prevents a NullReferenceException
            // when nobody listens.
            if (OnButtonYesClicked != null)
                OnButtonYesClicked(this, EventArgs.Empty);
        }

        private void BNo_Click(object sender, EventArgs e)
        {
            if (OnButtonNoClicked != null)
                OnButtonNoClicked(this, EventArgs.Empty);
        }

        /// <summary>
        /// Wired to buttonOpenAppFolder's Click, so that button raises OnButtonCloseClicked.
        /// </summary>
        private void CB_Click(object sender, EventArgs e)
        {
            if (OnButtonCloseClicked != null)
                OnButtonCloseClicked(this, EventArgs.Empty);
        }

        /// <summary>
        /// Restores the offer state and hides the progress bar and folder button, so it also clears
        /// a previous failure state.
        /// </summary>
        public void Step1()
        {
            label1.Text = uPhoto.TR.ucUpdatePanel.The_new_version_of_Calretec_is_available;
            bYes.Visible = true;
            bNo.Visible = true;
            progressBar.Visible = false;
            buttonOpenAppFolder.Visible = false;
        }

        /// <summary>
        /// Failure states hide Yes/No and leave only the folder button, whose click reaches the
        /// host as OnButtonCloseClicked.
        /// </summary>
        public void Step_FailedToDownload()
        {
            label1.Text = uPhoto.TR.ucUpdatePanel.Failed_to_download_update_package;
            bYes.Visible = false;
            bNo.Visible = false;
            buttonOpenAppFolder.Visible = true;
            progressBar.Visible = false;
        }

        public void Step_FailedToExtract()
        {
            label1.Text = uPhoto.TR.ucUpdatePanel.Failed_to_install_new_version;
            bYes.Visible = false;
            bNo.Visible = false;
            buttonOpenAppFolder.Visible = true;
            progressBar.Visible = false;
        }

        /// <summary>
        /// Fixes the progress range at 0 to 100, which Step_Progress relies on; the folder button's
        /// visibility is left unchanged.
        /// </summary>
        public void Step2()
        {
            label1.Text = uPhoto.TR.ucUpdatePanel.Downloading_new_version;
            bYes.Visible = false;
            bNo.Visible = false;
            progressBar.Visible = true;
            progressBar.Minimum = 0;
            progressBar.Maximum = 100;
            progressBar.Value = 0;
        }

        /// <summary>
        /// The value must lie within 0 to 100 as set by Step2, or ProgressBar throws
        /// ArgumentOutOfRangeException. Refresh repaints the bar at once instead of waiting for the
        /// next paint message.
        /// </summary>
        public void Step_Progress(int value)
        {
            progressBar.Value = value;
            progressBar.Refresh();
        }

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
            label1 = new Label();
            progressBar = new ProgressBar();
            buttonOpenAppFolder = new WButton();
            panel1 = new Panel();
            bNo = new ButtonIOS();
            bYes = new ButtonIOS();
            button1 = new ButtonIOS();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.BackColor = Color.Transparent;
            label1.Font = new Font("Segoe UI", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label1.ForeColor = Color.WhiteSmoke;
            label1.Location = new Point(3, 6);
            label1.Name = "label1";
            label1.Size = new Size(471, 20);
            label1.TabIndex = 5;
            label1.Text = "There is new version of Calretec!\r\n";
            // 
            // progressBar
            // 
            progressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            progressBar.Location = new Point(5, 41);
            progressBar.Name = "progressBar";
            progressBar.Size = new Size(578, 11);
            progressBar.TabIndex = 8;
            progressBar.Visible = false;
            // 
            // buttonOpenAppFolder
            // 
            buttonOpenAppFolder.AllowDrop = true;
            buttonOpenAppFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonOpenAppFolder.BackColor = Color.LightGreen;
            buttonOpenAppFolder.BackColorDown = Color.Empty;
            buttonOpenAppFolder.BackColorHover = Color.Empty;
            buttonOpenAppFolder.BackgroundImageDisabled = null;
            buttonOpenAppFolder.BackgroundImageDown = null;
            buttonOpenAppFolder.BackgroundImagePressed = null;
            buttonOpenAppFolder.BackImage = null;
            buttonOpenAppFolder.GroupIndex = 0;
            buttonOpenAppFolder.Image = null;
            buttonOpenAppFolder.ImagePadding = new Padding(0);
            buttonOpenAppFolder.LabelPadding = new Padding(0);
            buttonOpenAppFolder.Location = new Point(862, 5);
            buttonOpenAppFolder.Name = "buttonOpenAppFolder";
            buttonOpenAppFolder.Size = new Size(14, 16);
            buttonOpenAppFolder.TabIndex = 28;
            buttonOpenAppFolder.Visible = false;
            buttonOpenAppFolder.Click += CB_Click;
            // 
            // panel1
            // 
            panel1.BackColor = Color.Transparent;
            panel1.Controls.Add(bNo);
            panel1.Controls.Add(bYes);
            panel1.Dock = DockStyle.Right;
            panel1.Location = new Point(637, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(246, 65);
            panel1.TabIndex = 29;
            // 
            // bNo
            // 
            bNo.AllowDrop = true;
            bNo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bNo.BackColor = Color.FromArgb(64, 64, 64);
            bNo.ColorBorder = Color.FromArgb(35, 38, 46);
            bNo.ColorFrom = Color.FromArgb(109, 115, 130);
            bNo.ColorTo = Color.FromArgb(76, 81, 98);
            bNo.Edge = ButtonEdge.None;
            bNo.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 204);
            bNo.ForeColor = Color.WhiteSmoke;
            bNo.GroupIndex = 0;
            bNo.HasBorder = true;
            bNo.Image = null;
            bNo.ImageToLeft = false;
            bNo.Location = new Point(130, 18);
            bNo.Name = "bNo";
            bNo.Size = new Size(100, 30);
            bNo.TabIndex = 7;
            bNo.Text = "NO";
            bNo.Click += BNo_Click;
            // 
            // bYes
            // 
            bYes.AllowDrop = true;
            bYes.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bYes.BackColor = Color.FromArgb(64, 64, 64);
            bYes.ColorBorder = Color.FromArgb(35, 38, 46);
            bYes.ColorFrom = Color.FromArgb(109, 153, 235);
            bYes.ColorTo = Color.FromArgb(24, 99, 226);
            bYes.Edge = ButtonEdge.None;
            bYes.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 204);
            bYes.ForeColor = Color.WhiteSmoke;
            bYes.GroupIndex = 0;
            bYes.HasBorder = true;
            bYes.Image = null;
            bYes.ImageToLeft = false;
            bYes.Location = new Point(3, 18);
            bYes.Name = "bYes";
            bYes.Size = new Size(100, 30);
            bYes.TabIndex = 6;
            bYes.Text = "Yes";
            bYes.Click += BYes_Click;
            // 
            // button1
            // 
            button1.AllowDrop = true;
            button1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button1.BackColor = Color.FromArgb(64, 64, 64);
            button1.ColorBorder = Color.FromArgb(35, 38, 46);
            button1.ColorFrom = Color.FromArgb(109, 153, 235);
            button1.ColorTo = Color.FromArgb(24, 99, 226);
            button1.Edge = ButtonEdge.None;
            button1.Font = new Font("Segoe UI", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 204);
            button1.ForeColor = Color.WhiteSmoke;
            button1.GroupIndex = 0;
            button1.HasBorder = true;
            button1.Image = null;
            button1.ImageToLeft = false;
            button1.Location = new Point(3, 18);
            button1.Name = "button1";
            button1.Size = new Size(100, 30);
            button1.TabIndex = 6;
            button1.Text = "Yes";
            button1.Click += BYes_Click;
            // 
            // ucUpdatePanel
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.LightSteelBlue;
            BackgroundImage = Properties.Resources.UpdatePanelBackground;
            BackgroundImageLayout = ImageLayout.Stretch;
            Controls.Add(panel1);
            Controls.Add(buttonOpenAppFolder);
            Controls.Add(progressBar);
            Controls.Add(label1);
            Name = "ucUpdatePanel";
            Size = new Size(883, 65);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
