/*
 * Variant of ButtonIOS that replaces its painting entirely. It clears to BackColor and stretches
 * any BackgroundImage. It then fills a path from GraphicsHelper.GetRoundedRectangle with the base
 * gradient, using a fixed hover shading. Shadowed text is drawn inset from the left, and a grey
 * overlay covers the shape when the button is disabled. The Image property is not drawn. State,
 * hover, group handling and _format all come from the base class.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
namespace uPhoto.Controls
{
    public class ButtonPointer : ButtonIOS
    {
        /// <summary>
        /// Outside the designer this does nothing, because OnPaint clears the whole surface itself;
        /// in the designer it fills with beige.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            if (DesignMode)
            {
                pevent.Graphics.Clear(Color.Beige);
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

            // One scaled value serves as both the corner parameter of the path and the left inset
            // of the text.
            int pointerWidth = FontManager.ScaleInteger(12);

            e.Graphics.Clear(base.BackColor);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            
            if (BackgroundImage!=null)
            {
                // The image is stretched to two pixels beyond the control on each axis, so its
                // edges are clipped.
                e.Graphics.DrawImage(BackgroundImage, new Rectangle(0, 0, base.Width+2, base.Height+2), new Rectangle(0, 0, BackgroundImage.Width, BackgroundImage.Height), GraphicsUnit.Pixel);
            }

            Color colorFrom = ColorFrom;
            Color colorTo = ColorTo;

            // Unlike the base class, the shading amount is fixed at 0.2 here and NoHoverShading is
            // ignored.
            if (_hover)
            {
                colorFrom = colorFrom.Lerp(Color.Black, 0.2f);
                colorTo = colorTo.Lerp(Color.Black, 0.2f);
            }

            LinearGradientBrush br = (moState == WButtonState.Down || moState == WButtonState.Pressed) ? new LinearGradientBrush(ClientRectangle, colorTo, colorFrom, LinearGradientMode.Vertical) : new LinearGradientBrush(ClientRectangle, colorFrom, colorTo, LinearGradientMode.Vertical);

            GraphicsPath b = GraphicsHelper.GetRoundedRectangle(new Rectangle(0, 0, Width - 1, Height - 1), pointerWidth);

            if (ColorFrom != Color.Transparent)
            {
                if (ColorTo != Color.Transparent)
                {
                    e.Graphics.FillPath(br, b);
                }
            }

            if (HasBorder)
            {
                Pen p = new Pen(ColorBorder);
                e.Graphics.DrawPath(p, b);                
                p.Dispose();
            }
            else
            {
                Pen p = new Pen(br);
                e.Graphics.DrawPath(p, b);
                p.Dispose();
            }
            br.Dispose();
            if (!string.IsNullOrEmpty(Text))
            {
                int highLuminanceColorValue = (ForeColor.R + ForeColor.G + ForeColor.B) / 3;
                // Text is vertically centered by font height, then raised one pixel. For example,
                // a client height of 30 and Font.Height 15 give y = 15/2 - 1 = 6.
                Rectangle byRectangle = new Rectangle(pointerWidth, (base.ClientRectangle.Height - Font.Height)/2 - 1,
                                                     base.ClientRectangle.Width - pointerWidth, Font.Height);
                Rectangle rectangleText = byRectangle;

                if (highLuminanceColorValue > 127)
                    rectangleText.Offset(0, -1);
                else
                    rectangleText.Offset(0, +1);

                Color colorForTextShadow = (highLuminanceColorValue > 127) ? Color.FromArgb(160, 0x20, 0x20, 0x20) : Color.FromArgb(160, 0xE6, 0xE6, 0xE6);
                colorForTextShadow = colorTo.Lerp(colorForTextShadow, 0.35f);
                using (var _lp = new StringFormat())
                {
                    _lp.Alignment = StringAlignment.Center;
                    _lp.Trimming = StringTrimming.None;
                     
                    if (!FlatText)
                    {
                        using (SolidBrush brush = new SolidBrush(colorForTextShadow))
                        {
                            e.Graphics.DrawString(Text, Font, brush, rectangleText, _format);
                        }
                    }

                    using (SolidBrush brush = new SolidBrush(ForeColor))
                    {
                        e.Graphics.DrawString(Text, Font, brush, byRectangle, _format);
                    }
                }
            }
       
          // A half-transparent Gainsboro fill (alpha 128) over the path greys out the whole
          // button, text included.
          if (!Enabled)
          {
              using (SolidBrush solidBrush=new SolidBrush(Color.FromArgb(128,Color.Gainsboro)))
              {
                  e.Graphics.FillPath(solidBrush, b);
              }
          }

            // The path is disposed only after the disabled overlay, which still needs it.
            b.Dispose();
        }
    }
}
