using System.Runtime.CompilerServices;
using Microsoft.Graphics.Canvas;
using uPhoto.Controls;
using WS = Windows.UI;

// Members UiResources reads and CalvazoViewModel calls.

internal sealed partial class UiResources
{
	/// <summary>
	/// The drawing resources are made once the window's device exists: the service logo
	/// (svg_flickr) is read and recoloured in the background (DelegateCache.SvgLoader).
	/// </summary>
	internal static void Load(CanvasDevice device)
	{
		if (device == null || svg_flickr != null)
			return;
		DelegateCache.SvgLoader loader = new DelegateCache.SvgLoader
		{
			builder = AsyncVoidMethodBuilder.Create(),
			state = -1
		};
		loader.builder.Start(ref loader);
	}
}

// Text fonts of UiResources' headings and small body text.
internal static partial class FontNames
{
	internal static string Heading => FontFamilies.SegoeUI;

	internal static string SmallBody => FontFamilies.SegoeUI;
}

namespace Calretec.WinUI
{
	/// <summary>Colours written as the hex text XAML and SVG read.</summary>
	internal static class FluentThemeColors
	{
		/// <summary>#RRGGBB, or #AARRGGBB with alpha.</summary>
		internal static string ToHex(WS.Color color, bool withAlpha)
		{
			return withAlpha
				? $"#{color.A:X2}{color.R:X2}{color.G:X2}{color.B:X2}"
				: $"#{color.R:X2}{color.G:X2}{color.B:X2}";
		}
	}
}
