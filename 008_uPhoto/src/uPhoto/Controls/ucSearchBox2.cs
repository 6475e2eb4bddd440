/*
 * A search box control: a text box and a small help icon, laid out at run time by Init. The icon
 * swaps between two images on hover, and clicking it opens a help form next to the cursor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Calretec.UI.UI;
using uCoreServices;
using uStorage.Data;

namespace uPhoto.Controls
{
    public class ucSearchBox2 : UserControl
    {
        public event EventHandler OnClearSearch;
        public event EventHandler<SearchObjectUI> OnSearchObject;
        public event EventHandler<string> OnSearchText;
        public TextBox TxtSearch
        {
            get { return txtSearch; }
        }

        public void Clear()
        {
            txtSearch.Text = "";
        }

        public ucSearchBox2()
        {
            InitializeComponent();

            // Both double-buffering flags are set, and UpdateStyles applies them to the control
            // that already exists.
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            UpdateStyles();
        }

        Control Invoker;

        /// <summary>
        /// Call this after the control has its final size, because the layout below reads Width and
        /// Height. The help icon stays hidden until this runs. For example, with Height 32 and a
        /// text box 26 high, the box sits at y = 3; the 16-pixel icon sits at y = (32 - 16) / 2 + 2
        /// = 10.
        /// </summary>
        public void Init(Control invoke)
        {
            Invoker = invoke;
            txtSearch.Location = new Point(0, (Height - txtSearch.Height) / 2);
            txtSearch.Width = Width - FontManager.ScaleInteger(20);
            btnExpand.Location = new Point(Width - FontManager.ScaleInteger(16), (Height - btnExpand.Height) / 2 + 2);
            btnExpand.Visible = true;

            txtSearch.KeyPress += txtSearch_KeyPress;
        }

        private void txtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
            }
        }

        /// <summary>
        /// Outside design mode nothing is painted here and the base method is not called. In the
        /// designer the area is filled beige so the control can be seen.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (DesignMode)
            {
                e.Graphics.Clear(Color.Beige);
            }
        }
        private void btnExpand_MouseEnter(object sender, EventArgs e)
        {
            btnExpand.Image = uPhoto.Properties.Resources.support16;
            btnExpand.Refresh();
        }
        private void btnExpand_MouseLeave(object sender, EventArgs e)
        {
            btnExpand.Image = uPhoto.Properties.Resources.support_disabled16;
            btnExpand.Refresh();
        }
        /// <summary>
        /// Each click creates and shows a new form without blocking. The form's right edge is
        /// placed at the cursor's X, and its top is 16 pixels above the cursor.
        /// </summary>
        private void btnExpand_MouseClick(object sender, MouseEventArgs e)
        {
            Point p = Cursor.Position;

            SearchHelpForm frm = new SearchHelpForm();
            frm.Location = new Point(p.X - frm.Width, p.Y - 16);
            frm.Show();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;
        private PictureBox btnExpand;
        private Label label1;
        private TextBox txtSearch;

        private void InitializeComponent()
        {
            label1 = new Label();
            btnExpand = new PictureBox();
            txtSearch = new TextBox();
            ((ISupportInitialize)btnExpand).BeginInit();
            SuspendLayout();
            // 
            // label1
            // 
            label1.Location = new Point(0, 0);
            label1.Name = nameof(label1);
            label1.Size = new Size(100, 23);
            label1.TabIndex = 0;
            // 
            // btnExpand
            // 
            btnExpand.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnExpand.BackColor = Color.Transparent;
            btnExpand.Image = uPhoto.Properties.Resources.support_disabled16;
            btnExpand.Location = new Point(148, 2);
            btnExpand.Name = nameof(btnExpand);
            btnExpand.Size = new Size(16, 16);
            btnExpand.TabIndex = 1;
            btnExpand.TabStop = false;
            btnExpand.Visible = false;
            btnExpand.MouseClick += btnExpand_MouseClick;
            btnExpand.MouseEnter += btnExpand_MouseEnter;
            btnExpand.MouseLeave += btnExpand_MouseLeave;
            // 
            // txtSearch
            // 
            txtSearch.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            txtSearch.Location = new Point(6, 5);
            txtSearch.Margin = new Padding(2);
            txtSearch.Name = nameof(txtSearch);
            txtSearch.Size = new Size(139, 26);
            txtSearch.TabIndex = 2;
            // 
            // ucSearchBox2
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(txtSearch);
            Controls.Add(btnExpand);
            Name = nameof(ucSearchBox2);
            Size = new Size(165, 32);
            ((ISupportInitialize)btnExpand).EndInit();
            ResumeLayout(false);
        }
    }
}
