/*
 * Draws and drives a vertical scroll bar from skin images. CalcBasicValues turns the base class's
 * total size, view size and value into a knob length and a pixel position. RenderKnob builds the
 * knob bitmap, and RenderControl puts the track, the end images, the knob and a left edge line
 * into one bitmap that the base OnPaint copies to the screen. The mouse handlers reuse the same
 * geometry: a press on the top or bottom image steps the value by 128 on release, a drag moves it
 * in proportion to pointer travel, and a click on the track outside the knob pages by the view
 * size.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace uPhoto.Controls
{
	public class WVScrollBar : uScrollBarBase
	{
		/// <summary>
		/// Records which zone the last press landed in. OnMouseDown sets it, and OnMouseUp reads it
		/// to choose between a fixed 128 step and drag or paging behavior.
		/// </summary>
		protected ScrollBarClick moBarClick;
		public WVScrollBar()
		{
			this.miCapDepth = 0;
		}

		/// <summary>
		/// Raises the knob height to at least 25 pixels, the same floor CalcBasicValues uses, so
		/// the bitmap matches the slot it is drawn into. Returns null in the designer or if any
		/// drawing step throws, and RenderControl then leaves the knob out.
		/// </summary>
		protected override Bitmap RenderKnob(int KnobHeight, int CapDepth)
		{
			if (this.DesignMode)
			{
				return null;
			}
			try
			{
				int num = KnobHeight;
				Bitmap image;
				if (num < 25)
				{
					num = 25;
				}

				// The knob is as wide as the skin image when one loaded, otherwise as wide as the
				// control.
				if (Resources.VBarImages != null)
				{
					image = new Bitmap(Resources.VBarImages.Width, num);
				}
				else
				{
					image = new Bitmap(this.Width, num);
				}
				Graphics graphics = Graphics.FromImage(image);
				try
				{
					int num2 = (Resources.VBarUpperImage != null ? Resources.VBarUpperImage.Height : 0);
					int num3 = (Resources.VBarLowerImage != null ? Resources.VBarLowerImage.Height : 0);
					graphics.Clear(Color.Transparent);
					if (Resources.VBarImages != null)
					{
						// The tiled texture fills only the middle band between the upper and lower
						// knob images, which are drawn over the ends afterwards.
						graphics.FillRectangle(Resources.TexturedBrush, 0, num2, image.Width, image.Height - num2 - num3);
					}
					else
					{
						using (Brush brush = new SolidBrush(this.ForeColor))
						{
							graphics.FillRectangle(brush, 0, num2, image.Width, image.Height - num3);
						}
					}
					if (Resources.VBarUpperImage != null)
					{
						graphics.DrawImage(Resources.VBarUpperImage, 0, 0);
					}
					if (Resources.VBarLowerImage != null)
					{
						graphics.DrawImage(Resources.VBarLowerImage, 0, num - Resources.VBarLowerImage.Height);
					}
				}
				finally
				{
					if (graphics != null)
					{
						((IDisposable)graphics).Dispose();
					}
				}
				return image;
			}
			catch
			{
			}
			return null;
		}
		/// <summary>
		/// Example with Height 200, miCapDepth 0, view 20, total 100 and value 40: EffectiveHeight
		/// is 200, KnobLength is max(25, 0.2 × 200) = 40, and KnobPos is 40 / 80 × 160 = 80. The
		/// divisor, total minus view, is at least 1 because the base class keeps ViewSize below
		/// TotalSize.
		/// </summary>
		protected override void CalcBasicValues(out int EffectiveHeight, out int KnobLength, out int KnobPos)
		{
			EffectiveHeight = base.Height - miCapDepth;
			KnobLength = Math.Max(25, Convert.ToInt32(((double)miViewSize / (double)miTotalSize) * EffectiveHeight));
			KnobPos = Convert.ToInt32(miValue / (double)(miTotalSize - miViewSize) * (EffectiveHeight - KnobLength - miCapDepth) + miCapDepth);
		}
		protected override Bitmap RenderControl()
		{
			Bitmap result = new Bitmap(base.Width, base.Height);
			this.CalcBasicValues(out int effectiveHeight, out int knobLength, out int knobPos);
			Bitmap bitmap = RenderKnob(knobLength, miCapDepth);
			if (bitmap != null)
			{
				Graphics graphics = Graphics.FromImage(result);
				try
				{
					graphics.Clear(base.BackColor);
					if (Resources.VBarImgBackground != null)
					{
						graphics.FillRectangle(Resources.TxrVBackground, 0, 0, base.Width, base.Height);
					}
					if (Resources.VBarTopImage != null)
					{
						graphics.DrawImage(Resources.VBarTopImage, 0, 0);
					}
					if (Resources.VBarBottomImage != null)
					{
						graphics.DrawImage(Resources.VBarBottomImage, 0, base.Height - Resources.VBarBottomImage.Height);
					}
					// The knob is stretched to the control width but keeps its rendered height.
					graphics.DrawImage(bitmap, new Rectangle(0, knobPos, base.Width, bitmap.Height));
					if (base.Parent != null)
					{
						Color backColor = base.Parent.BackColor;
						// The edge line uses a gray built from the parent's red component minus
						// 25, or black when that component is 25 or less.
						if (backColor.R > 25)
						{
							backColor = Color.FromArgb(backColor.R - 25, backColor.R - 25, backColor.R - 25);
						}
						else
						{
							backColor = Color.Black;
						}
						using (Pen pen = new Pen(backColor))
						{
							graphics.DrawLine(pen, 0, 0, 0, base.Height);
						}
					}
					bitmap.Dispose();
				}
				finally
				{
					if (graphics != null)
					{
						((IDisposable)graphics).Dispose();
					}
				}
			}
			return result;
		}

		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			base.OnMouseDown(mevent);
			// Presses within the height of the top or bottom image count as end clicks. When no
			// such image is loaded, that zone has zero height.
			if (mevent.Y < (Resources.VBarTopImage?.Height ?? 0))
			{
				moBarClick = ScrollBarClick.Begin;
			}
			else if (mevent.Y > base.Height - (Resources.VBarBottomImage?.Height ?? 0))
			{
				moBarClick = ScrollBarClick.End;
			}
			else
			{
				moBarClick = ScrollBarClick.None;
				moState = WButtonState.Pressed;
				moMouse_DownPoint = mevent.Location;
				miValue_DownPoint = miValue;
				this.CalcBasicValues(out int effectiveHeight, out int knobLength, out int knobPos);
				// A press on the track outside the knob runs one move with zero travel. That keeps
				// the value but still raises ValueChanged; the page jump itself waits for
				// OnMouseUp.
				if (mevent.Y < knobPos || mevent.Y > (knobPos + knobLength))
				{
					this.OnMouseMove(mevent);
				}
			}
			base.Invalidate();
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (this.moState == WButtonState.Pressed)
			{
				Point point = e.Location;
				this.CalcBasicValues(out int effectiveHeight, out int knobLength, out int knobPos);
				int delta = point.Y - this.moMouse_DownPoint.Y;
				// Converts pointer travel from track pixels to value units. With EffectiveHeight
				// 200, a knob of 40 and a range of 80, dragging 16 pixels adds 16 / 160 × 80 = 8.
				// When the knob fills the track, the start value is kept so there is no division
				// by zero.
				int num3 = (effectiveHeight == knobLength) ? this.miValue_DownPoint : Convert.ToInt32((double)this.miValue_DownPoint + (((double)delta) / ((double)effectiveHeight - (double)knobLength)) * (double)(this.miTotalSize - this.miViewSize));
				this.SetValue(num3);
				this.RaiseValueChangedEvent();
			}
		}

		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			// The base handler clears the pressed state before anything here runs, so the
			// OnMouseMove call it makes changes nothing.
			base.OnMouseUp(mevent);
			if (this.moBarClick == ScrollBarClick.Begin)
			{
				this.SetValue(miValue - 128);
				RaiseValueChangedEvent();
				return;
			}
			if (this.moBarClick == ScrollBarClick.End)
			{
				this.SetValue(miValue + 128);
				RaiseValueChangedEvent();
				return;
			}
			else
			{
				this.CalcBasicValues(out int effectiveHeight, out int knobLength, out int knobPos);
				// Paging happens only when the pointer is released exactly where it went down, so
				// a drag never also pages.
				if (mevent.Location == moMouse_DownPoint)
				{
					if ((mevent.Y < knobPos) || (mevent.Y > (knobPos + knobLength)))
					{
						int num3 = (mevent.Y < knobPos) ? (miValue - miViewSize) : (miValue + miViewSize);
						SetValue(num3);
						RaiseValueChangedEvent();
					}
				}
			}
		}

		private sealed class Resources
		{
			internal static Image VBarImgBackground;
			internal static Image VBarTopImage;
			internal static Image VBarBottomImage;
			internal static TextureBrush TxrVBackground;
			internal static Image VBarImages = global::SkinImages.VBarKnob();
			internal static Image VBarUpperImage = global::SkinImages.VBarKnobTop();
			internal static Image VBarLowerImage = global::SkinImages.VBarKnobBottom();
			internal static TextureBrush TexturedBrush = new TextureBrush(VBarImages, WrapMode.Tile);
		}
	}
}
