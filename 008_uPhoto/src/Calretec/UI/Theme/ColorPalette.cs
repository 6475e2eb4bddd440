/*
 * Colors for drawing face selections, face tags, thumbnail overlays and the main form border. They
 * are public mutable fields, so each palette instance can be changed on its own.
 */
using System.Drawing;
namespace Calretec.UI.Theme;

public class ColorPalette
{
	public Color FaceSelectedBorder = Color.FromArgb(255, 36, 99, 191);

	/// <summary>
	/// With four arguments, FromArgb takes alpha first, so 151 out of 255 gives a partly
	/// see-through fill over the selection.
	/// </summary>
	public Color FaceSelectedBorderFill = Color.FromArgb(151, 44, 125, 224);

	public Color MainForm_BorderColor = Color.FromArgb(81, 81, 81);

	public Color MainForm_BorderBottomColor = Color.FromArgb(80, 81, 81, 81);

	public Color VideoFileInfoOverlay = Color.FromArgb(128, 64, 64, 64);

	public Color ThumbnailIconOverlay = Color.White;

	public Color PersonTitle = Color.FromArgb(253, 253, 253);

	public Color FaceCircle_1 = Color.RoyalBlue;

	public Color FaceCircle_2 = Color.White;

	/// <summary>
	/// This overload keeps the DarkGray channels and replaces only the alpha with 120.
	/// </summary>
	public Color FaceCircle_3 = Color.FromArgb(120, Color.DarkGray);

	public Color FaceTag_1 = Color.FromArgb(139, 139, 139);

	public Color FaceTag_2 = Color.FromArgb(34, 34, 34);

	public Color FaceTag_3 = Color.White;

	public Color FaceTag_Blue = Color.FromArgb(80, 65, 65, 65);

	public Color FaceTag_Gold = Color.Gold;

	public Color FaceTag_Gray = Color.FromArgb(156, 156, 156);
}
