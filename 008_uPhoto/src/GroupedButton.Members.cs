using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using uPhoto.Controls;

/// <summary>
/// The members GroupedButton's mouse handlers, OnPaint and its users (GradientLabel,
/// ThumbviewSortControl) call: the latched (Down) state of grouped buttons, the hover delay and
/// the drawing of the button.
/// </summary>
partial class GroupedButton
{
	/// <summary>
	/// Releases every other button of the group, so that only the clicked one stays down.
	/// </summary>
	private void ChangeButtonStyle(int groupIndex)
	{
		foreach (GroupedButton button in WarpStyles[groupIndex])
		{
			if (button != this)
			{
				button.IsHovered = false;
				button.SetChecked(false);
			}
		}
	}

	/// <summary>
	/// The clicked button of a group has been put in Down state: it is now the selected one.
	/// </summary>
	private void ChangeMouseWarpButtonToDown()
	{
		this.IsSelected = true;
		this.groupChanged?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>A lone grouped button latches down.</summary>
	private void MouseWarpStart()
	{
		this.IsHovered = false;
		this.SetChecked(true);
		this.groupChanged?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>A lone grouped button that was down is released.</summary>
	private void MouseWarpEnd()
	{
		this.SetChecked(false);
		this.groupChanged?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>
	/// Latches the button down (checked) or releases it.
	/// </summary>
	internal void SetChecked(bool value)
	{
		this.IsSelected = value;
		this.State = value ? WButtonState.Down : WButtonState.None;
		this.Invalidate();
	}

	/// <summary>
	/// Waits the system's mouse hover time; runs on a worker thread (OnMouseEnter).
	/// </summary>
	private void HoverDelay()
	{
		Thread.Sleep(SystemInformation.MouseHoverTime);
	}

	/// <summary>
	/// Draws the button at once in its current state, outside a paint message.
	/// </summary>
	private void Draw(EventArgs e)
	{
		if (this.IsDisposed || !this.IsHandleCreated)
			return;
		using (Graphics graphics = this.CreateGraphics())
		using (PaintEventArgs paintArgs = new PaintEventArgs(graphics, this.ClientRectangle))
			this.Draw(paintArgs, this.BackColor);
	}

	/// <summary>
	/// Draws the button over the back colour: a shade for the hovered, pressed and down states
	/// (shadow_Gamma strong), the image (faded when disabled, tinted in grey-scale mode), the text
	/// and the border.
	/// </summary>
	private void Draw(PaintEventArgs e, Color backColor)
	{
		Graphics g = e.Graphics;
		Rectangle bounds = this.ClientRectangle;
		using (SolidBrush backBrush = new SolidBrush(backColor))
			g.FillRectangle(backBrush, bounds);

		bool down = this.State == WButtonState.Down || this.State == WButtonState.Pressed;
		if (down || this.IsHovered)
		{
			Color shade = Color.FromArgb((int)(255 * this.shadow_Gamma), down ? Color.Black : Color.White);
			using (SolidBrush shadeBrush = new SolidBrush(shade))
				g.FillRectangle(shadeBrush, bounds);
		}

		Rectangle textBounds = bounds;
		if (this._img != null)
		{
			ImageAttributes attributes = !this.Enabled ? FadedAttributes : (this._greyScaleType ? this.imgAttrGrayScale : null);
			// With text the image stands at the left, without it in the middle.
			int x = string.IsNullOrEmpty(this.Text) ? (bounds.Width - this._img.Width) / 2 : 4;
			Rectangle imageBounds = new Rectangle(x, (bounds.Height - this._img.Height) / 2, this._img.Width, this._img.Height);
			g.DrawImage(this._img, imageBounds, 0, 0, this._img.Width, this._img.Height, GraphicsUnit.Pixel, attributes);
			textBounds = new Rectangle(imageBounds.Right, 0, Math.Max(0, bounds.Width - imageBounds.Right), bounds.Height);
		}

		if (!string.IsNullOrEmpty(this.Text))
		{
			using (SolidBrush foreBrush = new SolidBrush(this.Enabled ? this.ForeColor : SystemColors.GrayText))
				g.DrawString(this.Text, this.Font, foreBrush, textBounds, this.TextFormat);
		}

		if (this.GetHasBorder())
		{
			using (Pen borderPen = new Pen(this.GetBorderColor()))
				g.DrawRectangle(borderPen, 0, 0, bounds.Width - 1, bounds.Height - 1);
		}
	}

	/// <summary>
	/// The top colour of a gradient face (GradientLabel): the back colour.
	/// </summary>
	protected Color GetStartColor()
	{
		return this.BackColor;
	}

	/// <summary>
	/// The bottom colour of a gradient face: the back colour shaded toward black by shadow_Gamma;
	/// a transparent back colour stays transparent.
	/// </summary>
	protected Color GetEndColor()
	{
		if (this.BackColor == Color.Transparent)
			return Color.Transparent;
		return ColorExtensions.Lerp(this.BackColor, Color.Black, this.shadow_Gamma);
	}

	/// <summary>
	/// The border colour: the mouse-down one while pressed or down, the first one otherwise.
	/// </summary>
	protected Color GetBorderColor()
	{
		return (this.State == WButtonState.Down || this.State == WButtonState.Pressed) ? this.borderColorMouseDown : this.borderColor1;
	}

	/// <summary>
	/// A border is drawn only where a border colour is set.
	/// </summary>
	protected bool GetHasBorder()
	{
		return !this.GetBorderColor().IsEmpty;
	}

	/// <summary>
	/// A shadow_Gamma of 0 draws no text shadow.
	/// </summary>
	protected bool IsShadowHidden()
	{
		return this.shadow_Gamma <= 0f;
	}
}
