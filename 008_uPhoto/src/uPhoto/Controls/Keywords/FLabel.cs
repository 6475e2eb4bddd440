using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace uPhoto.Controls.Keywords;

/// <summary>
/// Custom label that paints its own text with a solid brush
/// </summary>
public class FLabel : Label
{
	/// <summary>
	/// ControlStyles.Opaque skips the base background paint, so OnPaint must fill every pixel
	/// itself.
	/// </summary>
	public FLabel()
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
		using (var br = new SolidBrush(ForeColor))
		{
			// Clear the background
			if (BackColor != Color.Transparent)
			{
				e.Graphics.Clear(BackColor);
			}
			else
			{
				// Transparent is emulated by filling with the parent's colour; this throws if the
				// label has no parent.
				e.Graphics.Clear(Parent.BackColor);
			}

			// Set high quality rendering
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			// Set before DrawString so the text uses ClearType grid fitting.
			e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

			// Draw text with the specified font and alignment
			var stringFormat = new StringFormat
			{
				Alignment = StringAlignment.Near,
				LineAlignment = StringAlignment.Center
			};

			// Text sits at the left and is centred vertically in the client area; multi-line
			// wrapping follows the rectangle.
			e.Graphics.DrawString(Text, Font, br, ClientRectangle, stringFormat);
		}
	}
}
