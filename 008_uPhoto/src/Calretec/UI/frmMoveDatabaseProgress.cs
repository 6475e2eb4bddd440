/*
 * A progress dialog for a long-running database move. Init sets the target path, the bar range and
 * an optional caption, then starts listening for progress. UpdateProgress pushes values into a
 * subject, and sampled values reach AddProgress, which moves the bar. The form has no control box,
 * so the code that opened it must also close it. The static This field holds the most recently
 * constructed instance.
 */
using System.Drawing;
using System;
using Calretec.BusinessLogic;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using System.Windows.Forms;

namespace Calretec.UI
{
    public class frmMoveDatabaseProgress : FormTR
    {
        private Subject<int> lProgress = new Subject<int>();

        public static frmMoveDatabaseProgress? This;

        private int mMax;
        private int mDoneFiles;

        private System.ComponentModel.IContainer? components = null;
        private Label lblMovingDatabase;
        private Label lblPath;
        private ProgressBar barProgress;

        public frmMoveDatabaseProgress()
        {
            This = this;

            InitializeComponent();
        }

        public override void Translate()
        {
            Text = uPhoto.BasicConstant.ProductName;
            lblMovingDatabase.Text = uPhoto.TR.frmLibraryManage.Moving_database_to_location;
        }

        public void Init(string location, int total, string? caption = null)
        {
            lblPath.Text = location;
            mMax = total;

            barProgress.Maximum = total;
            barProgress.Minimum = 0;
            barProgress.Value = 0;
            barProgress.Visible = true;

            if (caption is not null)
                lblMovingDatabase.Text = caption;

            // Sampling keeps only the latest value in each 200 ms window, so 1000 updates in one
            // second move the bar about five times. ObserveOnDispatcher captures the dispatcher of
            // the thread calling Init, so Init belongs on the UI thread.
            lProgress.Sample(TimeSpan.FromMilliseconds(200))
                .ObserveOnDispatcher()
                .Subscribe(AddProgress);
        }

        public void UpdateProgress(int value, int total)
        {
            // Updates with a total of zero or less are dropped. Other values must lie between 0
            // and the total passed to Init, because ProgressBar.Value rejects anything outside its
            // range.
            if (total <= 0)
                return;

            lProgress.OnNext(value);
        }

        private delegate void Delegate(int x);
        private void AddProgress(int value)
        {
            barProgress.Value = value;
            Refresh();
            // Processes pending window messages so the bar repaints even when the UI thread stays
            // busy between samples.
            System.Windows.Forms.Application.DoEvents();
        }

        private void frmMoveDatabaseProgress_Load(object sender, EventArgs e)
        {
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
            lblMovingDatabase = new Label();
            lblPath = new Label();
            barProgress = new ProgressBar();
            SuspendLayout();
            // 
            // lblMovingDatabase
            // 
            lblMovingDatabase.AutoSize = true;
            lblMovingDatabase.Font = new Font(DefaultFont.FontFamily, 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblMovingDatabase.Location = new Point(12, 7);
            lblMovingDatabase.Name = nameof(lblMovingDatabase);
            lblMovingDatabase.Size = new Size(179, 17);
            lblMovingDatabase.TabIndex = 0;
            lblMovingDatabase.Text = "";
            // 
            // lblPath
            // 
            lblPath.AutoEllipsis = true;
            lblPath.Font = new Font(DefaultFont.FontFamily, 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblPath.Location = new Point(12, 45);
            lblPath.Name = nameof(lblPath);
            lblPath.Size = new Size(380, 42);
            lblPath.TabIndex = 1;
            lblPath.Text = "";
            // 
            // barProgress
            // 
            barProgress.Location = new Point(15, 92);
            barProgress.Name = nameof(barProgress);
            barProgress.Size = new Size(377, 12);
            barProgress.TabIndex = 2;
            // 
            // frmMoveDatabaseProgress
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(404, 116);
            ControlBox = false;
            Controls.Add(barProgress);
            Controls.Add(lblPath);
            Controls.Add(lblMovingDatabase);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = nameof(frmMoveDatabaseProgress);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "";
            Load += frmMoveDatabaseProgress_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
