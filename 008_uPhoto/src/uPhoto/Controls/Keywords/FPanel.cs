using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace uPhoto.Controls.Keywords;

/// <summary>
/// Custom panel that paints its own text with a solid brush (for consistency)
/// </summary>
public class FPanel : Panel
{
	/// <summary>
	/// Opaque plus UserPaint means the panel paints its own background and text; the base panel
	/// background is not drawn.
	/// </summary>
	public FPanel()
	{
		// Enable double buffering for better performance
		SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer |
				 ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint |
				 ControlStyles.Opaque, true);

		DoubleBuffered = true;

		// Update styles
		UpdateStyles();
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		// Clear the background
		using (var br = new SolidBrush(ForeColor))
		{
			if (BackColor != Color.Transparent)
			{
				e.Graphics.Clear(BackColor);
			}
			else
			{
				// A transparent panel is faked with the parent's back colour; this throws if the
				// panel has no parent, and child controls behind it do not show through.
				e.Graphics.Clear(Parent.BackColor);
			}

			// Set high quality rendering
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

			// Draw text with the specified font and alignment
			var stringFormat = new StringFormat
			{
				Alignment = StringAlignment.Near,
				LineAlignment = StringAlignment.Center
			};

			// Panels do not normally show Text; here it is drawn at the left and centred
			// vertically, like FLabel.
			e.Graphics.DrawString(Text, Font, br, ClientRectangle, stringFormat);
		}
	}
}
