/*
 * Owner-drawn button that works either alone or as one of a group of buttons sharing a group
 * index. With group index zero it is a push button that shows Pressed only while held. Otherwise a
 * click moves it into or out of the Down state, and the static WarpStyles table, keyed by group
 * index, tells whether the group has several buttons. Mouse handlers set IsHovered and State and
 * then repaint, and OnPaint hands drawing to Draw with the current back color.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Threading.Tasks;
using uCoreServices;
using uStorage;
using uStorage.Data;
using uPhoto;
using uPhoto.Controls;

internal partial class GroupedButton : Control
{
	private System.Drawing.Imaging.ImageAttributes imgAttrGrayScale;
	private Color borderColor1;
	private Color borderColor2;
	private Color borderColorMouseDown;
	private bool MouseDown;
	private bool MouseUp;
	private bool rainbow0;
	private HorizontalAlignment _TextAlign;
	protected StringFormat TextFormat = new StringFormat();
	private int _groupIndex;
	private Image _img;
	protected bool IsHovered;
	protected WButtonState State;
	private float shadow_Gamma = 0.2F;
	private ButtonEdge _edgeType;
	private bool _mouseOnImage;
	private bool _greyScaleType;
	private readonly System.Threading.SynchronizationContext _syn;
	private EventHandler groupChanged;

	internal bool SkipDelay;
	internal bool IsSelected;

	/// <summary>
	/// Buttons for each group index. OnMouseClick reads this list for any nonzero index, so a
	/// grouped button needs an entry here before it is clicked, or the indexer throws
	/// KeyNotFoundException.
	/// </summary>
	private static Dictionary<int, List<GroupedButton>> WarpStyles = new Dictionary<int, List<GroupedButton>>();
	/// <summary>
	/// Static attributes that keep color and scale alpha by 0.4 to draw a faded image; every new
	/// button sets the same matrix on this one shared instance.
	/// </summary>
	internal static ImageAttributes FadedAttributes = new ImageAttributes();

	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public int Priority = 2;

	public GroupedButton()
	{
		this.TextFormat.Alignment = StringAlignment.Center;
		this.TextFormat.LineAlignment = StringAlignment.Center;

		SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
		SetStyle(ControlStyles.UserPaint, true);
		SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		SetStyle(ControlStyles.ResizeRedraw, true);
		this.DoubleBuffered = true;
		this.UpdateStyles();
		// Context of the thread that creates the control; it is null when that thread has none.
		this._syn = SynchronizationContext.Current;

		imgAttrGrayScale = new ImageAttributes();
		// Identity color matrix plus fourth-row offsets, which add fixed amounts to each pixel's
		// red, green and blue channels.
		imgAttrGrayScale.SetColorMatrix(new ColorMatrix { Matrix00 = 1, Matrix11 = 1, Matrix22 = 1, Matrix33 = 1, Matrix40 = 0.0235f, Matrix41 = 0.35f, Matrix42 = 0.88f, Matrix44 = 1 }, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
		FadedAttributes.SetColorMatrix(new ColorMatrix()
		{
			Matrix00 = 1,
			Matrix11 = 1,
			Matrix22 = 1,
			Matrix33 = 0.4f,
			Matrix44 = 1
		}, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		Draw(e, base.BackColor);
	}

	protected override void OnMouseDown(MouseEventArgs e)
	{
		// Only an ungrouped button shows the pressed look while the mouse is held; grouped buttons
		// change state on click instead.
		if (this._groupIndex == 0)
			this.State = WButtonState.Pressed;
		this.Refresh();
		base.OnMouseDown(e);
	}

	protected override void OnMouseClick(MouseEventArgs e)
	{
		if (this._groupIndex == 0)
			this.State = WButtonState.None;
		else
		{
			// With several buttons in the group, the clicked one becomes Down and loses its hover
			// look. A lone grouped button toggles instead: a click while Down calls MouseWarpEnd,
			// and any other click calls MouseWarpStart.
			if (WarpStyles[this._groupIndex].Count > 1)
			{
				this.ChangeButtonStyle(this._groupIndex);
				this.State = WButtonState.Down;
				this.IsHovered = false;
				ChangeMouseWarpButtonToDown();
			}
			else if (this.State == WButtonState.Down)
				MouseWarpEnd();
			else
				MouseWarpStart();
		}
		this.Refresh();
		base.OnMouseClick(e);
	}

	protected override void OnMouseHover(EventArgs e)
	{
		// A Down button keeps its look, so the hover highlight is set only when it is not Down.
		if (this.State != WButtonState.Down)
			this.IsHovered = true;
		this.Refresh();
		base.OnMouseHover(e);
	}

	protected override void OnMouseLeave(EventArgs e)
	{
		this.IsHovered = false;
		this.Refresh();
		// Leaving the control resets a Pressed button to None, but Down is kept so the group's
		// choice stays visible.
		if (this.State != WButtonState.Down)
			this.State = WButtonState.None;
		base.OnMouseLeave(e);
	}

	protected override async void OnMouseEnter(EventArgs e)
	{
		if (this.State != WButtonState.Down)
		{
			this.IsHovered = true;
		}
		// HoverDelay runs on a worker thread and is awaited, so the repaint that follows comes
		// after the delay and back on the UI context; with SkipDelay set, the repaint happens at
		// once.
		if (!this.SkipDelay)
		{
			await Task.Run(() => this.HoverDelay());
		}
		this.Refresh();
		this.Draw(e);
	}
	protected override void OnMouseMove(MouseEventArgs e)
	{
		base.OnMouseMove(e);

		// Pressed and Down buttons ignore movement, so the hover look never overrides them.
		if (this.State != WButtonState.Down && this.State != WButtonState.Pressed)
		{
			this.IsHovered = true;
			this.Refresh();
		}
	}

	protected override void OnFontChanged(EventArgs e)
	{
		base.OnFontChanged(e);
		// On scaled displays only the app font is swapped for the warp font, keeping the same size
		// and style; other fonts are left alone.
		if (FontManager.DPIScaleFactor > 1f)
		{
			if (this.Font.Name == FontNames.AppFont)
				this.Font = new Font(FontNames.AppFontWarp, this.Font.Size, this.Font.Style);
		}
	}
}
