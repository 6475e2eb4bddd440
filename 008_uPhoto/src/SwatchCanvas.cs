/// <summary>
/// Holds one shared 256 by 16 bitmap with its drawing surface, created once and cleared to
/// transparent.
/// </summary>
sealed class SwatchCanvas
{
	public static System.Drawing.Bitmap Canvas;

	private static System.Drawing.Graphics canvasGraphics;

	static SwatchCanvas()
	{
		Canvas = new System.Drawing.Bitmap(256, 16);
		canvasGraphics = System.Drawing.Graphics.FromImage(Canvas);
		canvasGraphics.Clear(System.Drawing.Color.Transparent);
	}
}
