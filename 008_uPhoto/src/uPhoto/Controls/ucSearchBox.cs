/*
 * A search field drawn entirely in OnPaint as a rounded grey box with a magnifier icon and hint
 * text, with a borderless TextBox that stays hidden until the box is clicked. Clicking reveals and
 * focuses the TextBox, and focus swaps in a custom caret and repaints without the hint. Losing
 * focus with no text hides it again. Typing shows a clear button, and Up, Down, Escape and Return
 * are handed to the owner through OnControlKeyPressed. Init must run once the control has its
 * final size, since it lays out the child controls and stores the control that Blink marshals
 * through.
 */
using Calretec.UI.UI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows.Forms;
using uPhoto.Properties;

namespace uPhoto.Controls
{
    public class ucSearchBox : UserControl
    {
        private static Color BoxColor = Color.Gray;
        private static Font HintFont = new(FontFamilies.SegoeUISemibold, 11.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
        private int blinkCount;
        private TextBox txtSearch;
        private WButton btnClear;
        /// <summary>
        /// Kept in a field so Clear can detach and reattach the exact same delegate instance.
        /// </summary>
        private EventHandler textChangedHandler;
        /// <summary>
        /// Static, so every constructed instance overwrites it, and all instances build their caret
        /// from the most recent bitmap.
        /// </summary>
        private static Bitmap caretBitmap;
        private Control invokeTarget;
        private IContainer components;
        private PictureBox picHelp;
        private Label lblTimeRec;
        /// <summary>
        /// Uses the fill colour, so the border blends into the box instead of standing out as an
        /// outline.
        /// </summary>
        private Pen borderPen = new(BoxColor);

        [DllImport("User32.dll")]
        private static extern bool CreateCaret(IntPtr hWnd, IntPtr hBitmap, Int32 nWidth, Int32 nHeight);

        [DllImport("User32.dll")]
        private static extern bool SetCaretPos(Int32 x, Int32 y);

        [DllImport("User32.dll")]
        private static extern bool DestroyCaret();

        [DllImport("User32.dll")]
        private static extern bool ShowCaret(IntPtr hWnd);

        [DllImport("User32.dll")]
        private static extern bool HideCaret(IntPtr hWnd);

        public delegate void TextChangedDelegate(string value);

        public event KeyEventHandler OnControlKeyPressed;

        public event EventHandler OnClearSearch;

        public TextBox TxtSearch => txtSearch;

        public ucSearchBox()
        {
            InitializeComponent();
            textChangedHandler = OnSearchTextChanged;
            txtSearch = new TextBox();
            txtSearch.BorderStyle = BorderStyle.None;
            txtSearch.Font = new Font(FontFamilies.SegoeUISemibold, 10.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            txtSearch.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            txtSearch.Name = "txtFlickrSearchBox";
            txtSearch.Size = new Size(159, 14);
            txtSearch.Location = new Point(22, 2);
            txtSearch.TabIndex = 25;
            txtSearch.TextChanged += textChangedHandler;
            txtSearch.KeyDown += OnSearchKeyDown;
            txtSearch.BackColor = BoxColor;
            txtSearch.ForeColor = Color.White;
            txtSearch.Margin = new Padding(0, 0, 0, 0);
            txtSearch.GotFocus += OnSearchGotFocus;
            txtSearch.LostFocus += OnSearchLostFocus;
            Controls.Add(txtSearch);
            // Hidden from the start; only OnBoxMouseClick makes it visible, so the painted hint
            // shows until the user clicks.
            txtSearch.Visible = false;
            btnClear = new WButton();
            btnClear.AllowDrop = true;
            btnClear.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            btnClear.BackgroundImage = null;
            btnClear.BackgroundImageDown = null;
            btnClear.BackgroundImageHovered = null;
            btnClear.BackgroundImagePressed = null;
            btnClear.GroupIndex = 0;
            btnClear.Image = null;
            btnClear.Location = new Point(127, 4);
            btnClear.Name = "sbSearchClear";
            btnClear.Size = new Size(16, 16);
            btnClear.TabIndex = 28;
            btnClear.Visible = false;
            btnClear.Click += OnClearClick;
            btnClear.BackColor = Color.FromArgb(128, 128, 128);
            Controls.Add(btnClear);
            // A 2-pixel-wide solid Gainsboro strip as tall as the text box, later handed to
            // CreateCaret as the caret shape.
            caretBitmap = new Bitmap(2, txtSearch.Height, PixelFormat.Format24bppRgb);
            Graphics graphics = Graphics.FromImage(caretBitmap);
            graphics.Clear(Color.Gainsboro);
            graphics.Dispose();
            // Full user painting with double buffering lets OnPaint draw the rounded box and hint
            // without flicker.
            SetStyle(ControlStyles.UserPaint, value: true);
            SetStyle(ControlStyles.DoubleBuffer, value: true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, value: true);
            SetStyle(ControlStyles.ResizeRedraw, value: true);
            // Opaque means the background is never erased first; OnPaint must fill everything
            // itself, which the clear at the start of OnPaint and the design-mode clear do.
            SetStyle(ControlStyles.Opaque, value: true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, value: true);
            UpdateStyles();
        }

        private void OnSearchLostFocus(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtSearch.Text))
            {
                // Only an empty box reverts to the painted hint; a box with text stays visible so
                // the query remains on screen.
                _ = HideCaret(txtSearch.Handle);
                DestroyCaret();
                txtSearch.Visible = false;
            }
            // Repaints so the hint, which is drawn only while the text box is unfocused, appears
            // again.
            Refresh();
        }

        private void OnSearchGotFocus(object sender, EventArgs e)
        {
            // Because a bitmap is passed, Windows takes the caret's size from the bitmap, so the
            // width and height arguments have no effect on its shape.
            _ = CreateCaret(txtSearch.Handle, caretBitmap.GetHbitmap(), 1, txtSearch.Height);
            ShowCaret(txtSearch.Handle);
            Refresh();
        }

        private void OnSearchKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Escape || e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                // Suppressing the key press keeps the TextBox from handling these keys itself,
                // leaving them entirely to the OnControlKeyPressed subscriber.
                e.SuppressKeyPress = true;
                KeyEventHandler keyEventHandler = OnControlKeyPressed;
                keyEventHandler?.Invoke(this, e);
            }
        }

        private void OnClearClick(object sender, EventArgs e)
        {
            txtSearch.Text = string.Empty;
            // Raised only for a click on the clear button; the public Clear method does not raise
            // it.
            OnClearSearch?.Invoke(this, null);
        }

        private void OnSearchTextChanged(object sender, EventArgs e)
        {
            btnClear.Visible = txtSearch.TextLength > 0;
            // The clear button overlaps the right end of the text box, so it is raised above it
            // whenever its visibility may change.
            btnClear.BringToFront();
        }

        public void Clear()
        {
            // Detached so clearing the text does not run OnSearchTextChanged; the clear button is
            // hidden explicitly instead, and no event reaches listeners.
            txtSearch.TextChanged -= textChangedHandler;
            txtSearch.Text = string.Empty;
            btnClear.Visible = false;
            txtSearch.Visible = false;
            txtSearch.TextChanged += textChangedHandler;
        }

        public void Init(Control invoke)
        {
            Padding padding = Padding;
            invokeTarget = invoke;
            // Vertically centred: with a 42-pixel control and a 20-pixel text box, y = (42 - 20) /
            // 2 = 11.
            txtSearch.Location = new Point(padding.Left + 8, (Height - txtSearch.Height) / 2);
            TextBox textBox = txtSearch;
            padding = Padding;
            // Leaves a scaled 44-pixel strip at the right for the clear button and the help icon.
            textBox.Width = Width - padding.Left - FontManager.ScaleInteger(44);
            btnClear.BackgroundImage = Resources.ce_normal;
            btnClear.BackgroundImageDown = Resources.ce_hover;
            btnClear.BackgroundImagePressed = Resources.ce_hover;
            btnClear.BackgroundImageHovered = Resources.ce_hover;
            // Placed 4 pixels inside the text box's right edge, which is why OnSearchTextChanged
            // brings it to the front.
            btnClear.Location = new Point(txtSearch.Right - 4, (Height - btnClear.Height) / 2);
            btnClear.Visible = false;
            picHelp.Location = new Point(Width - 16, (Height - picHelp.Height) / 2 + 2);
            picHelp.Visible = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (base.DesignMode)
            {
                e.Graphics.Clear(Color.Beige);
                return;
            }
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            e.Graphics.Clear(BackColor);
            // The box is 4 pixels taller than the text box and centred the same way, so the text
            // box sits inside it with a 2-pixel margin above and below.
            int num = txtSearch.Height + 4;
            int y = (Height - num) / 2;
            Padding padding = Padding;
            // The width of Width - 20 leaves the right-hand strip free for the help icon.
            e.Graphics.DrawRoundedBox(new Rectangle(padding.Left, y, Width - 20, num), 8, borderPen, BoxColor, null);
            // The icon and hint are drawn whenever the text box lacks focus; while focused it
            // shows the caret and the typed text instead.
            if (!txtSearch.Focused)
            {
                e.Graphics.DrawImage(Resources.search, Width / 4, (Height - 12) / 2, 16, 16);
                e.Graphics.DrawString(TR.General.Search, HintFont, Brushes.Gainsboro, Width / 4 + 20, (Height - HintFont.Height) / 2);
            }
        }

        private void OnHelpMouseEnter(object sender, EventArgs e)
        {
            picHelp.Image = Resources.info_normal;
            picHelp.Refresh();
        }

        private void OnHelpMouseLeave(object sender, EventArgs e)
        {
            picHelp.Image = Resources.info_pressed;
            picHelp.Refresh();
        }

        private void OnHelpMouseClick(object sender, MouseEventArgs e)
        {
            Point position = Cursor.Position;
            SearchHelpForm frmSearchHelp = new();
            // Opens the help form so its right edge lines up with the cursor and its top sits 16
            // pixels above it.
            frmSearchHelp.Location = new Point(position.X - frmSearchHelp.Width, Cursor.Position.Y - 16);
            frmSearchHelp.Show();
        }

        public void Blink()
        {
            // Fires every 300 ms on a thread-pool thread, which is why OnBlinkTimerElapsed
            // marshals through invokeTarget.
            System.Timers.Timer timer = new(300.0);
            blinkCount = 0;
            timer.AutoReset = true;
            timer.Elapsed += OnBlinkTimerElapsed;
            // Runs the first step immediately, so the colour changes without waiting for the first
            // 300 ms tick.
            OnBlinkTimerElapsed(timer, null);
            timer.Start();
        }

        private void OnBlinkTimerElapsed(object sender, ElapsedEventArgs e)
        {
            blinkCount++;
            // Counts 1 through 8 change colour (odd gives Gold, even gives White), ending on
            // White. The ninth call stops the timer, about 2.1 seconds after Blink.
            if (blinkCount > 8)
            {
                (sender as System.Timers.Timer)?.Stop();
                return;
            }
            Color bc = blinkCount % 2 == 0 ? Color.White : Color.Gold;
            // Requires Init to have supplied invokeTarget; the label may only be touched on the UI
            // thread.
            invokeTarget.Invoke(new MethodInvoker(delegate
            {
                lblTimeRec.BackColor = bc;
                lblTimeRec.ForeColor = Color.Black;
            }));
        }

        private void OnBoxMouseClick(object sender, MouseEventArgs e)
        {
            txtSearch.Visible = true;
            // Giving focus triggers OnSearchGotFocus, which creates the caret and repaints without
            // the hint.
            _ = txtSearch.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            // Child controls added to Controls are released by base.Dispose, so only the designer
            // component container needs disposing here.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the help icon hidden until Init positions it, and wires the control's own
        /// MouseClick to reveal the text box.
        /// </summary>
        private void InitializeComponent()
        {
            lblTimeRec = new System.Windows.Forms.Label();
            picHelp = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)picHelp).BeginInit();
            SuspendLayout();
            // 
            // lblTimeRec
            // 
            lblTimeRec.Location = new System.Drawing.Point(0, 0);
            lblTimeRec.Name = "lblTimeRec";
            lblTimeRec.Size = new System.Drawing.Size(100, 23);
            lblTimeRec.TabIndex = 0;
            // 
            // picHelp
            // 
            picHelp.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            picHelp.BackColor = System.Drawing.Color.Transparent;
            picHelp.Image = Resources.info_pressed;
            picHelp.Location = new System.Drawing.Point(197, 3);
            picHelp.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            picHelp.Name = "picHelp";
            picHelp.Size = new System.Drawing.Size(21, 21);
            picHelp.TabIndex = 1;
            picHelp.TabStop = false;
            picHelp.Visible = false;
            picHelp.MouseClick += new System.Windows.Forms.MouseEventHandler(OnHelpMouseClick);
            picHelp.MouseEnter += new System.EventHandler(OnHelpMouseEnter);
            picHelp.MouseLeave += new System.EventHandler(OnHelpMouseLeave);
            // 
            // ucSearchBox
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(picHelp);
            Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            Name = "ucSearchBox";
            Size = new System.Drawing.Size(220, 42);
            MouseClick += new System.Windows.Forms.MouseEventHandler(OnBoxMouseClick);
            ((System.ComponentModel.ISupportInitialize)picHelp).EndInit();
            ResumeLayout(false);
        }
    }
}
