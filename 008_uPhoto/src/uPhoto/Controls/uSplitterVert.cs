/*
 * Paints a vertical splitter entirely with its own code. The style flags and the empty
 * OnPaintBackground leave OnPaint to fill the whole area with BackColor2 and draw a one-pixel
 * border line down the left edge.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace uPhoto.Controls
{
    public class uSplitterVert : Splitter
    {
        private IContainer components;
        public int SelectionPosition = -1;
        public int SelectionHeight = -1;


        public uSplitterVert()
        {
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.Opaque, true);
            this.DoubleBuffered = true;
            this.UpdateStyles();
        }

        /// <summary>
        /// One pen is shared by all instances, created from the skin's border color when the class
        /// is first used.
        /// </summary>
        private static Pen BorderPen = new Pen(global::Skin.ctx.MainForm_BorderColor);


        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(this.BackColor2);
            e.Graphics.DrawLine(uSplitterVert.BorderPen, 0, 0, 0, this.Height);
        }

        private Color _BKColor2;
        public virtual Color BackColor2
        {
            get { return this._BKColor2; }
            // Setting the color repaints the control at once.
            set { this._BKColor2 = value; this.Refresh(); }
        }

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
            components = new Container();
        }

    }
}
