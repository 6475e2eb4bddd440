/*
 * Slider built on FrameAnimatedButton. A press records the pointer and starting value, a drag
 * while pressed maps the horizontal offset to a new value, and a motionless click on the track
 * outside the knob jumps toward the click. Each step reads width, knob size and knob start from
 * GetFrameDimensions, then calls SetValue and RefreshView.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using uPhoto.Controls;

internal sealed class SliderTrackControl : FrameAnimatedButton
{
	public SliderTrackControl()
	{
		frameOffset = 7;
	}

	protected override void OnMouseDown(MouseEventArgs e)
	{
		// Saves the press point and the current frameStep (in hoverState); OnMouseMove measures
		// drags from both.
		this.ButtonState = WButtonState.Pressed;
		this.mouseLocation = e.Location;
		this.hoverState = this.frameStep;
		base.OnMouseDown(e);
		int width;
		int sliderSize;
		int sliderStart;
		this.GetFrameDimensions(out width, out sliderSize, out sliderStart);
		// A press outside the knob runs the move path at once, and with zero offset that sets the
		// value to hoverState.
		if (e.X < sliderStart || e.X > sliderStart + sliderSize)
		{
			this.OnMouseMove(e);
		}
		base.Invalidate();
	}

	protected override void OnMouseMove(MouseEventArgs e)
	{
		base.OnMouseMove(e);
		if (this.ButtonState == WButtonState.Pressed)
		{
			int width;
			int sliderSize;
			int sliderStart;
			this.GetFrameDimensions(out width, out sliderSize, out sliderStart);
			int x = e.Location.X - this.mouseLocation.X;
			// With width 200, knob 20, frameCount 100, currentFrame 10, hoverState 30 and a 45 px
			// drag, this gives 30 + 45/180*90 = 52.5, which Convert.ToInt32 rounds to even, giving
			// 52.
			int num = Convert.ToInt32(this.hoverState + x / ((double)width - (double)sliderSize) * (this.frameCount - this.currentFrame));
			this.SetValue(num);
			this.RefreshView();
		}
	}

	protected override void OnMouseUp(MouseEventArgs e)
	{
		base.OnMouseUp(e);
		int width;
		int sliderSize;
		int num;
		this.GetFrameDimensions(out width, out sliderSize, out num);
		if (e.Location == this.mouseLocation)
		{
			if (e.X < num || e.X > num + sliderSize)
			{
				// With the same numbers, a click at X 110 gives 10 + (110-10)/180*90 = 60;
				// sliderSize/2 is integer division.
				int num2 = Convert.ToInt32(this.currentFrame + (this.mouseLocation.X - sliderSize / 2) / ((double)width - (double)sliderSize) * (this.frameCount - this.currentFrame));
				this.SetValue(num2);
				this.RefreshView();
			}
		}
	}

	/// <summary>
	/// Static initializers run in declaration order, so the brushes must stay below the images they
	/// tile.
	/// </summary>
	private sealed class SliderImageCache
	{
		internal static Image SliderTrackImage = SliderImages.Track();

		internal static Image SliderPressedImage = SliderImages.Pressed();

		internal static Image SliderHighlightImage = SliderImages.Highlight();

		internal static Image SliderDisabledImage = SliderImages.Disabled();

		internal static Image SliderHoverImage = SliderImages.Hover();

		internal static Image SliderFillImage = SliderImages.Fill();

		internal static Image SliderKnobImage = SliderImages.Knob();

		internal static Image SliderFocusImage = SliderImages.Focus();

		internal static TextureBrush FillBrush = new TextureBrush(SliderImageCache.SliderFillImage, WrapMode.Tile);

		internal static TextureBrush TrackBrush = new TextureBrush(SliderImageCache.SliderTrackImage, WrapMode.Tile);
	}
}
