/*
 * Shared static drawing resources: icon images, gradient brushes, a themed Flickr SVG document and
 * fonts fetched from FontManager. The nested SvgLoader reads an SVG file from the startup folder
 * and loads it on the shared Win2D device. It stores the result in svg_flickr and recolors one
 * element to match the current theme. Many fonts use the same typography entry; nine fields, from
 * PrimaryBoldFont to StrongFontF, all ask for BodyStrong.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using GLGDIPlus;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Brushes;
using Microsoft.Graphics.Canvas.Geometry;
using Microsoft.Graphics.Canvas.Svg;
using Microsoft.Graphics.Canvas.UI.Xaml;
using Calretec.WinUI;
using uPhoto.Controls;
using Windows.UI;
using WS = Windows.UI;

internal sealed partial class UiResources
{
	private static GLImage glm_chevron_down;

	private static GLImage glm_chevron_left;

	private static GLImage glm_chevron_right;

	internal static GLImage ToolbarIcon;

	internal static GLImage ShareIcon;

	internal static GLImage UploadIcon;

	internal static GLImage CloseIcon;

	internal static GLImage SettingsIcon;

	internal static GLImage AlbumIcon;

	internal static GLImage FolderIcon;

	internal static GLImage PhotoIcon;

	internal static GLImage MapIcon;

	internal static GLImage SearchIcon;

	internal static GLImage WarningIcon;

	internal static GLImage InfoIcon;

	private static CanvasLinearGradientBrush cnvb_BackPoint;

	private static CanvasLinearGradientBrush cnvb_BackPointDisabled;

	private static CanvasLinearGradientBrush cnvb_ShotPoint;

	private static CanvasLinearGradientBrush cnvb_ShotPointSelected;

	private static CanvasSvgDocument svg_flickr;

	/// <summary>
	/// Static initializers run in order on first use of the class, so FontManager must be ready
	/// before anything touches UiResources.
	/// </summary>
	internal static WinUiFont PrimaryBoldFont = FontManager.GetFont(Typography.BodyStrong);

	internal static WinUiFont SecondaryBoldFont = FontManager.GetFont(Typography.BodyStrong);

	internal static WinUiFont BodyFont = FontManager.GetFont(Typography.Body);

	internal static WinUiFont CaptionFont = FontManager.GetFont(Typography.Caption);

	/// <summary>
	/// The two heading fonts are built directly in the heading family, bold at sizes 18 and 16.
	/// SmallBodyFont is built the same way at size 12, normal weight.
	/// </summary>
	internal static WinUiFont LargeHeadingFont = FontManager.GetFont(new WinUiFont(FontNames.Heading, 18f, Microsoft.UI.Text.FontWeights.Bold, Windows.UI.Text.FontStyle.Normal));

	internal static WinUiFont HeadingFont = FontManager.GetFont(new WinUiFont(FontNames.Heading, 16f, Microsoft.UI.Text.FontWeights.Bold, Windows.UI.Text.FontStyle.Normal));

	internal static WinUiFont StrongFont = FontManager.GetFont(Typography.BodyStrong);

	internal static WinUiFont StrongFontA = FontManager.GetFont(Typography.BodyStrong);

	internal static WinUiFont StrongFontB = FontManager.GetFont(Typography.BodyStrong);

	internal static WinUiFont StrongFontC = FontManager.GetFont(Typography.BodyStrong);

	internal static WinUiFont StrongFontD = FontManager.GetFont(Typography.BodyStrong);

	internal static WinUiFont StrongFontE = FontManager.GetFont(Typography.BodyStrong);

	internal static WinUiFont StrongFontF = FontManager.GetFont(Typography.BodyStrong);

	internal static WinUiFont CaptionFontA = FontManager.GetFont(Typography.Caption);

	internal static WinUiFont SymbolFont = FontManager.GetFont(Typography.Symbols);

	internal static WinUiFont BodyFontA = FontManager.GetFont(Typography.Body);

	internal static WinUiFont SmallBodyFont = FontManager.GetFont(new WinUiFont(FontNames.SmallBody, 12f, Microsoft.UI.Text.FontWeights.Normal, Windows.UI.Text.FontStyle.Normal));

	internal static WinUiFont TitleFont = FontManager.GetFont(Typography.Title);

	internal static WinUiFont LargeTitleFont = FontManager.GetFont(Typography.TitleLarge);

	internal static WinUiFont LargeBodyFont = FontManager.GetFont(Typography.BodyLarge);

	internal static WinUiFont TitleFontA = FontManager.GetFont(Typography.Title);

	[Serializable]
	private sealed class DelegateCache
	{
		public static Microsoft.UI.Dispatching.DispatcherQueueHandler DispatcherHandler;

		public static readonly UiResources.DelegateCache Instance = new UiResources.DelegateCache();

		/// <summary>
		/// State 0 means it is waiting on LoadAsync and -2 means it is done. Any other value makes
		/// MoveNext start from the beginning, and resuming sets it to -1.
		/// </summary>
		[StructLayout(LayoutKind.Auto)]
		internal struct SvgLoader : IAsyncStateMachine
		{
			public int state;

			public AsyncVoidMethodBuilder builder;

			private System.IO.MemoryStream stream;

			private Windows.Storage.Streams.IRandomAccessStream randomAccessStream;

			private TaskAwaiter<CanvasSvgDocument> pendingAwaiter;

			/// <summary>
			/// On first entry it opens the streams and starts the load. If the load is still
			/// pending, it saves the awaiter, sets state 0 and returns with both streams open. On
			/// resumption it restores the awaiter and carries on to the result.
			/// </summary>
			void IAsyncStateMachine.MoveNext()
			{
				TaskAwaiter<CanvasSvgDocument> awaiter = default(TaskAwaiter<CanvasSvgDocument>);
				int num = state;
				try
				{
					if (num != 0)
					{
						// The whole file is read into memory, then turned into a WinRT
						// random-access stream, because LoadAsync takes that type.
						stream = new System.IO.MemoryStream(System.IO.File.ReadAllBytes(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, StringLookup.ect(1614616388))));
					}
					try
					{
						if (num != 0)
						{
							randomAccessStream = stream.AsRandomAccessStream();
						}
						try
						{
							if (num != 0)
							{
								awaiter = CanvasSvgDocument.LoadAsync(CanvasDevice.GetSharedDevice(), randomAccessStream).GetAwaiter();
								if (!awaiter.IsCompleted)
								{
									// Setting num to 0 before returning keeps the finally blocks
									// below from disposing the streams while the load is still
									// pending.
									num = (state = 0);
									pendingAwaiter = awaiter;
									builder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
									return;
								}
							}
							else
							{
								awaiter = pendingAwaiter;
								pendingAwaiter = default(TaskAwaiter<CanvasSvgDocument>);
								num = (state = -1);
							}
							UiResources.svg_flickr = awaiter.GetResult();
							CanvasSvgNamedElement item = UiResources.svg_flickr.FindElementById(StringLookup.ect(1614616417));
							// Blends the secondary text colour over the tertiary background by the
							// text alpha to get an opaque colour. For example, with alpha 153
							// (0.6), text R 0 and background R 250, the result is 0*0.6 + 250*0.4
							// = 100.
							float num2 = (float)Calretec.WinUI.Theme.Current.TextFillColorSecondaryBrush.A / 255f;
							WS.Color color = Calretec.WinUI.Theme.Current.TextFillColorSecondaryBrush;
							WS.Color color2 = Calretec.WinUI.Theme.Current.SolidBackgroundFillColorTertiaryBrush;
							WS.Color color3 = WS.Color.FromArgb(byte.MaxValue, (byte)Math.Round((double)((float)color.R * num2 + (float)color2.R * (1f - num2))), (byte)Math.Round((double)((float)color.G * num2 + (float)color2.G * (1f - num2))), (byte)Math.Round((double)((float)color.B * num2 + (float)color2.B * (1f - num2))));
							// The blended colour goes into one attribute of the found element as a
							// hex string, and a second attribute gets a fixed value.
							item.SetStringAttribute(StringLookup.ect(1614616432), Calretec.WinUI.FluentThemeColors.ToHex(color3, false));
							item.SetStringAttribute(StringLookup.ect(1614616333), StringLookup.ect(1614616342));
						}
						finally
						{
							if (num < 0 && randomAccessStream != null)
							{
								((IDisposable)randomAccessStream).Dispose();
							}
						}
					}
					finally
					{
						if (num < 0 && stream != null)
						{
							((IDisposable)stream).Dispose();
						}
					}
				}
				catch (Exception exception)
				{
					// On failure the machine is marked finished and drops its stream references.
					// The exception goes to the async-void builder, which raises it on the
					// captured context, as no caller awaits it.
					state = -2;
					stream = null;
					randomAccessStream = null;
					builder.SetException(exception);
					return;
				}
				state = -2;
				stream = null;
				randomAccessStream = null;
				builder.SetResult();
			}

			/// <summary>
			/// Passes the boxed state machine on to the builder so that later resumptions run on
			/// that copy.
			/// </summary>
			[DebuggerHidden]
			void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
			{
				builder.SetStateMachine(stateMachine);
			}
		}
	}
}
