/*
 * Defines small immutable message records (text and title, thumbnail size, web upload cancel,
 * retry and bar refresh, window focus, screen layout) and a static converter from Windows.System
 * virtual keys to WinForms Keys values.
 */
namespace Calretec.BusinessLogic
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using global::Windows.System;
	using uStorage.Data;
	using uPhoto;

	public record UpdateUI2(string Text, string Title);

	public record ViewSetThumbSize(int size);

	public static class VirtualKeyConverter
	{
		/// <summary>
		/// Filled once by the static constructor and only read afterwards; it holds twenty key
		/// pairs.
		/// </summary>
		static readonly Dictionary<global::Windows.System.VirtualKey, Keys> dict;

		static VirtualKeyConverter()
		{
			dict = new Dictionary<VirtualKey, Keys>
			{
				{ VirtualKey.A, Keys.A },
				{ VirtualKey.Left, Keys.Left },
				{ VirtualKey.Right, Keys.Right },
				{ VirtualKey.Up, Keys.Up },
				{ VirtualKey.Down, Keys.Down },
				{ VirtualKey.PageUp, Keys.PageUp },
				{ VirtualKey.PageDown, Keys.PageDown },
				{ VirtualKey.Home, Keys.Home },
				{ VirtualKey.End, Keys.End },
				{ VirtualKey.Space, Keys.Space },
				{ VirtualKey.Enter, Keys.Enter },
				{ VirtualKey.Escape, Keys.Escape },
				{ VirtualKey.F2, Keys.F2 },
				{ VirtualKey.Number1, Keys.D1 },
				{ VirtualKey.Number2, Keys.D2 },
				{ VirtualKey.Number3, Keys.D3 },
				{ VirtualKey.Divide, Keys.Divide },
				{ VirtualKey.Multiply, Keys.Multiply },
				{ VirtualKey.Add, Keys.Add },
				{ VirtualKey.Subtract, Keys.Subtract }
			};
		}

		/// <summary>
		/// Looks the key up in the table; any unmapped key, such as VirtualKey.Number4, yields
		/// Keys.None, while Number1 to Number3 become the top-row digits D1 to D3.
		/// </summary>
		public static Keys Convert(VirtualKey virtualKey)
		{
			if (dict.TryGetValue(virtualKey, out var value))
			{
				return value;
			}

			return Keys.None;
		}
	}

	public record WebCancelUpload;

	public record WebRefreshBar(WebAlbum album);

	public record WebRetryUpload;

	public record WindowFocus;

	public record WindowLayoutSet(ScreensLayout layout);
}
