/*
 * Base control for owner-drawn buttons: it turns on user painting with double buffering and an
 * opaque background, and it accepts drops and tab focus.
 */
using System.Windows.Forms;
using uPhoto.Controls;

internal class StatefulButtonBase : Control
{
	protected WButtonState ButtonState;
	protected bool IsPressed;

	public StatefulButtonBase()
	{
		this.SetStyle(ControlStyles.Opaque, true);
		this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		this.SetStyle(ControlStyles.UserPaint, true);
		this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
		this.SetStyle(ControlStyles.ResizeRedraw, true);
		this.SetStyle(ControlStyles.DoubleBuffer, true);
		this.UpdateStyles();

		this.AllowDrop = true;
		this.TabStop = true;
	}
}
