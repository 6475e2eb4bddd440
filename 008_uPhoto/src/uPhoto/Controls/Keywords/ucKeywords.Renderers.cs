/*
 * Holds the shared drawing resources for the keyword pills: theme-derived background, text and
 * border colors, fixed gray and white brushes, the separator pen, the keyword font and the image
 * drawn on excluded keywords.
 */
using System.Drawing;

namespace uPhoto.Controls.Keywords
{
	partial class ucKeywords
	{
		/// <summary>
		/// All members are static and set once, when the class is first used. The theme colors are
		/// read at that moment and shared by every control instance. OnPaint reads these resources
		/// and makes its own copy of the font before shrinking it.
		/// </summary>
		private sealed class Styles
		{
			internal static System.Drawing.Color BackgroundColor = DrawConvertorsExtension.Color(Calretec.WinUI.Theme.Current.SolidBackgroundFillColorSecondaryBrush);

			internal static System.Drawing.Color EditBackgroundColor = DrawConvertorsExtension.Color(Calretec.WinUI.Theme.Current.SolidBackgroundFillColorQuarternaryBrush);

			internal static Brush SuggestionsBackBrush = new SolidBrush(DrawConvertorsExtension.Color(Calretec.WinUI.Theme.Current.SolidBackgroundFillColorSecondaryBrush));

			internal static Pen SeparatorPen = new Pen(System.Drawing.Color.FromArgb(186, 186, 186));

			internal static Brush BadgeTextBrush = new SolidBrush(System.Drawing.Color.White);

			internal static Brush KeywordTextBrush = new SolidBrush(DrawConvertorsExtension.Color(Calretec.WinUI.Theme.Current.TextFillColorPrimaryBrush));

			internal static Brush StarTextBrush = new SolidBrush(System.Drawing.Color.White);

			internal static Brush EditorPickTextBrush = new SolidBrush(System.Drawing.Color.FromArgb(37, 37, 37));

			internal static Brush EditorPickHoverTextBrush = new SolidBrush(System.Drawing.Color.White);

			internal static Brush CircleBrush = new SolidBrush(System.Drawing.Color.FromArgb(142, 142, 142));

			internal static Brush StarEditorCircleBrush = new SolidBrush(System.Drawing.Color.FromArgb(120, 120, 120));

			internal static Image UnderConstructionImage = ImagesFactory.UnderConstructionImage;

			internal static Font KeywordFont = FontManager.GetFont(FontFamilies.SegoeUISemibold, 10f, FontScale.NoScale);

			internal static Brush BorderBrush = new SolidBrush(DrawConvertorsExtension.Color(Calretec.WinUI.Theme.Current.ControlStrokeColorDefaultBrush));
		}
	}
}
