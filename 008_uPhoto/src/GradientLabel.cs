/*
 * Paints a rounded, vertically graded button face with optional border, a centered caption with a
 * contrasting drop shadow, and a grey veil when disabled. OnPaintBackground does nothing outside
 * design mode, so OnPaint owns the whole surface and clears it itself. The order of steps inside
 * OnPaint sets the layering: background image, gradient fill, outline, shadow, text, then the
 * disabled veil on top.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using uPhoto;
using uPhoto.Controls;

internal sealed class GradientLabel : GroupedButton
{
    /// <summary>
    /// Outside design mode nothing is erased here; the Clear(BackColor) in OnPaint covers the
    /// surface.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
        if (base.DesignMode)
        {
            e.Graphics.Clear(Color.Beige);
            return;
        }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        if (base.DesignMode)
        {
            e.Graphics.Clear(Color.Beige);
            return;
        }
        int cornerRadius = FontManager.ScaleInteger(12);
        e.Graphics.Clear(BackColor);
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
        if (BackgroundImage != null)
        {
            Rectangle src = new Rectangle(0, 0, BackgroundImage.Width, BackgroundImage.Height);
            // The destination is 2 pixels wider and taller than the control, so the image is
            // stretched slightly past the right and bottom edges.
            e.Graphics.DrawImage(BackgroundImage, new Rectangle(0, 0, base.Width + 2, base.Height + 2), src, GraphicsUnit.Pixel);
        }
        Color startColor = this.GetStartColor();
        Color endColor = this.GetEndColor();
        if (this.IsHovered)
        {
            // Hover darkens both ends 20 percent toward black, so a white end becomes roughly
            // (204,204,204).
            startColor = ColorExtensions.Lerp(startColor, Color.Black, 0.2f);
            endColor = ColorExtensions.Lerp(endColor, Color.Black, 0.2f);
        }
        // In the Down or Pressed state the start and end colors swap, which flips the gradient to
        // show a pushed-in face.
        LinearGradientBrush bgBrush = ((this.State == WButtonState.Down || this.State == WButtonState.Pressed) ? new LinearGradientBrush(base.ClientRectangle, endColor, startColor, LinearGradientMode.Vertical) : new LinearGradientBrush(base.ClientRectangle, startColor, endColor, LinearGradientMode.Vertical));
        // The path uses Width-1 and Height-1 so the outline's right and bottom strokes stay inside
        // the client area.
        GraphicsPath path = GraphicsHelper.GetRoundedRectangle(new Rectangle(0, 0, base.Width - 1, base.Height - 1), cornerRadius);
        // The fill is skipped when either end is Transparent, but the outline below is still
        // drawn.
        if (this.GetStartColor() != Color.Transparent)
        {
            if (this.GetEndColor() != Color.Transparent)
            {
                e.Graphics.FillPath(bgBrush, path);
            }
        }
        if (this.GetHasBorder())
        {
            Pen outline = new Pen(this.GetBorderColor());
            e.Graphics.DrawPath(outline, path);
            outline.Dispose();
        }
        else
        {
            // Without a border the outline is stroked with the gradient brush, so the edge blends
            // into the fill instead of showing a line.
            Pen outline = new Pen(bgBrush);
            e.Graphics.DrawPath(outline, path);
            outline.Dispose();
        }
        bgBrush.Dispose();
        if (!string.IsNullOrEmpty(Text))
        {
            // The average channel picks the shadow: for white text (255) the average is above 127,
            // so the shadow is dark and sits one pixel above; for dark text it is light and one
            // pixel below.
            int average = ((base.ForeColor.R + base.ForeColor.G + base.ForeColor.B) / 3);
            // The text box starts at cornerRadius on the left and sits one pixel above vertical
            // center.
            Rectangle textBounds = new Rectangle(cornerRadius, (base.ClientRectangle.Height - Font.Height) / 2 - 1, base.ClientRectangle.Width - cornerRadius, Font.Height);
            Rectangle shadowBounds = textBounds;
            if (average > 127)
            {
                shadowBounds.Offset(0, -1);
            }
            else
            {
                shadowBounds.Offset(0, 1);
            }
            Color shadowColor = ((average <= 127) ? Color.FromArgb(160, 230, 230, 230) : Color.FromArgb(160, 32, 32, 32));
            // The shadow is mixed from the gradient end color, 35 percent of the way toward the
            // shadow color, so it sits into the background.
            shadowColor = ColorExtensions.Lerp(endColor, shadowColor, 0.35f);
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.Trimming = StringTrimming.None;
                if (!this.IsShadowHidden())
                {
                    using (SolidBrush shadowBrush = new SolidBrush(shadowColor))
                    {
                        e.Graphics.DrawString(Text, Font, shadowBrush, shadowBounds, this.TextFormat);
                    }
                }
                using SolidBrush foreBrush = new SolidBrush(ForeColor);
                e.Graphics.DrawString(Text, Font, foreBrush, textBounds, this.TextFormat);
            }
        }
        // The veil is drawn after the text, so it greys the caption as well as the face.
        if (!base.Enabled)
        {
            using SolidBrush foreBrush = new SolidBrush(Color.FromArgb(128, Color.Gainsboro));
            e.Graphics.FillPath(foreBrush, path);
        }
        path.Dispose();
    }
}
