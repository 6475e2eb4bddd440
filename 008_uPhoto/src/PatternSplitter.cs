/*
 * A Splitter that paints its own face. It clears to the back colour, tiles a pattern image across
 * the width when docked top, bottom, fill or none, and draws its Text at the padding offset in a
 * small caption font.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using uPhoto.Controls;

internal sealed partial class PatternSplitter : Splitter
{
    public PatternSplitter()
    {
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        e.Graphics.Clear(this.BackColor);
        if (this.Dock == DockStyle.Top || this.Dock == DockStyle.Bottom || this.Dock == DockStyle.Fill || this.Dock == DockStyle.None)
        {
            if (this.egd() != null)
            {
                // Width / tileWidth + 1 tiles cover the full width; for example, 250 pixels with a
                // 64-pixel tile draws 4 tiles, reaching 256. Each tile is stretched to the
                // control's height, and the last source column is left out.
                for (int i = 0; i < base.Width / this.egd().Width + 1; i++)
                {
                    e.Graphics.DrawImage(this.egd(), new Rectangle(i * this.egd().Width, 0, this.egd().Width, base.Height), new Rectangle(0, 0, this.egd().Width - 1, this.egd().Height), GraphicsUnit.Pixel);
                }
            }
        }

        e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
        e.Graphics.TextContrast = 0;
        e.Graphics.DrawString(this.Text, this.captionFont, Brushes.Black, new PointF((float)base.Padding.Left, (float)base.Padding.Top));
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        // Double buffering and a full invalidate make the tiled face repaint completely after each
        // resize.
        base.DoubleBuffered = true;
        base.OnSizeChanged(e);
        base.Invalidate();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    private Image patternImage;

    private IContainer components;

    private Font captionFont = FontManager.GetFont(FontNames.btd, 9f, FontStyle.Regular, FontScale.ScaleDown);
}
