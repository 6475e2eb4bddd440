using Microsoft.UI.Xaml.Media;
using Windows.UI.Text;

namespace Calretec.WinUI
{
	/// <summary>
	/// A font for the WinUI views: family, size, weight and style, as FontManager scales it.
	/// </summary>
	public sealed class WinUiFont
	{
		public WinUiFont(FontFamily family, float size, FontWeight weight, FontStyle style)
		{
			Family = family;
			Size = size;
			Weight = weight;
			Style = style;
		}

		public WinUiFont(string family, float size, FontWeight weight, FontStyle style)
			: this(new FontFamily(family), size, weight, style)
		{
		}

		public FontFamily Family { get; }

		public float Size { get; }

		public FontWeight Weight { get; }

		public FontStyle Style { get; }
	}
}
