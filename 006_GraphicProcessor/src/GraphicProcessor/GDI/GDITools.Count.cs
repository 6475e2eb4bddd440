using System.Drawing;
using System.Drawing.Drawing2D;

namespace GraphicProcessor.GDI
{
	public static partial class GDITools
	{
		/// <summary>
		/// Draws a count in a red circle at the top right corner of the bitmap (the number of items
		/// a drag carries, over its icon). The circle is a quarter of the bitmap's shorter side,
		/// at least 16 pixels.
		/// </summary>
		public static void GDI_DrawRedCircle( Bitmap bitmap, int count )
		{
			if( bitmap == null )
				return;
			int size = System.Math.Max( 16, System.Math.Min( bitmap.Width, bitmap.Height ) / 4 );
			var circle = new Rectangle( bitmap.Width - size - 1, 1, size, size );
			using( Graphics g = Graphics.FromImage( bitmap ) )
			using( var fill = new SolidBrush( Color.Red ) )
			using( var font = new Font( FontFamily.GenericSansSerif, size / 2.5f, FontStyle.Bold, GraphicsUnit.Pixel ) )
			using( var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center } )
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.FillEllipse( fill, circle );
				g.DrawString( count.ToString(), font, Brushes.White, circle, format );
			}
		}
	}
}
