/*
 * Measures and draws single-line text on a Win2D drawing session, including a glow variant that
 * draws the text into an offscreen bitmap, runs a pixel shader over it and then draws the text
 * again on top. Text formats, text layouts and measured bounds live in static caches shared by
 * every instance. GetFormat builds one format per font and alignment, and GetLayout builds one
 * layout per text, format and size, so repeated draws reuse the same objects. The drawingSession
 * field must be set before any draw, Begin or End call, and ClearCaches disposes and drops
 * everything cached.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Effects;
using Microsoft.Graphics.Canvas.Text;
using Calretec.WinUI;
using uPhoto.Controls;
using Windows.Graphics.Imaging;

internal sealed class CanvasTextRenderer
{
    #region Private Fields

    /// <summary>
    /// Target of all drawing; the caller sets it before use, and the glow bitmap takes its DPI from
    /// it.
    /// </summary>
    internal CanvasDrawingSession drawingSession;
    internal SizeF?               layoutSize;
    private  float                scale;
    private  BitmapSize           bitmapSize;

    /// <summary>
    /// Measured bounds keyed by font and text; it holds plain rectangles, so ClearCaches only
    /// empties it.
    /// </summary>
    private static Dictionary<(WinUiFont, string), RectangleF>                                   textBoundsCache;
    /// <summary>
    /// One format per font and alignment; these are disposable, and ClearCaches disposes them.
    /// </summary>
    private static Dictionary<(WinUiFont, CanvasHorizontalAlignment), CanvasTextFormat>          textFormatCache;
    /// <summary>
    /// Keyed by the format instance, so a layout matches only while its format stays cached; width
    /// and height are part of the key, so the same text in a 100×20 and a 120×20 rectangle gives
    /// two entries.
    /// </summary>
    private static Dictionary<(string, CanvasTextFormat, float, float), CanvasTextLayout>        textLayoutCache;
    /// <summary>
    /// One effect for all instances; DrawStringOuterGlow points its source at a bitmap only for the
    /// length of one draw.
    /// </summary>
    private static PixelShaderEffect                                                              shaderEffect;
    private static IDictionary<string, object>                                                    shaderProperties;
    private static byte[]                                                                         shaderBytes;
    private static readonly CanvasTextFormat                                                      defaultTextFormat;
    #endregion Private Fields

    #region Static Constructor

    static CanvasTextRenderer()
    {
        textBoundsCache   = new Dictionary<(WinUiFont, string), RectangleF>();
        textFormatCache   = new Dictionary<(WinUiFont, CanvasHorizontalAlignment), CanvasTextFormat>();
        textLayoutCache   = new Dictionary<(string, CanvasTextFormat, float, float), CanvasTextLayout>();
        // The shader bytes come from a file beside the executable; if the read throws, the type
        // initializer fails and every later use of the class throws.
        shaderBytes       = File.ReadAllBytes(Path.Combine(Application.StartupPath, StringLookup.Get(1614647044)));
        shaderEffect      = new PixelShaderEffect(shaderBytes) { Source1BorderMode = EffectBorderMode.Hard };
        // Used when a font is null; it is not stored in textFormatCache, so ClearCaches leaves it
        // alive.
        defaultTextFormat = new CanvasTextFormat
        {
            FontFamily   = FontManager.SegoeTtfPath + StringLookup.Get(1614647086),
            WordWrapping = CanvasWordWrapping.NoWrap,
        };
    }
    #endregion Static Constructor

    #region Internal Methods

    /// <summary>
    /// Bounds of the text drawn on one line in the font, from the top-left corner of its layout.
    /// Kept in textBoundsCache, so a text measured once in a font is not laid out again.
    /// </summary>
    internal RectangleF MeasureText(string text, WinUiFont font)
    {
        // Null is measured as the empty string and shares that cache entry.
        text ??= string.Empty;
        if (textBoundsCache.TryGetValue((font, text), out RectangleF bounds))
        {
            return bounds;
        }

        // Laid out left-aligned with zero width and height; the format never wraps, so the text
        // stays on one line and the layout bounds give its size.
        CanvasTextLayout layout = GetLayout(text, GetFormat(font, CanvasHorizontalAlignment.Left), 0f, 0f);
        bounds = new RectangleF(0f, 0f, (float)layout.LayoutBounds.Width, (float)layout.LayoutBounds.Height);
        textBoundsCache[(font, text)] = bounds;
        return bounds;
    }

    /// <summary>
    /// Draws the text in the font and colour, aligned inside the rectangle.
    /// </summary>
    internal void DrawText(string text, WinUiFont font, RectangleF rect, CanvasHorizontalAlignment horizontalAlignment, Windows.UI.Color color, CanvasVerticalAlignment verticalAlignment)
    {
        CanvasTextLayout layout = GetLayout(text ?? string.Empty, GetFormat(font, horizontalAlignment), rect.Width, rect.Height);
        // The layout is shared through the cache, so the alignment is set on every draw rather
        // than relying on whatever a previous caller left.
        layout.VerticalAlignment = verticalAlignment;
        drawingSession.DrawTextLayout(layout, rect.X, rect.Y, color);
    }

    /// <summary>
    /// Draws the text with a glow around it, so it stays readable over a photo: the text is drawn
    /// into a bitmap of the rectangle's size, the glow shader is drawn from that bitmap, and the
    /// text is drawn again on top.
    /// </summary>
    internal void DrawStringOuterGlow(string text, WinUiFont font, RectangleF rect, CanvasHorizontalAlignment horizontalAlignment, Windows.UI.Color color, CanvasVerticalAlignment verticalAlignment)
    {
        CanvasTextLayout layout = GetLayout(text ?? string.Empty, GetFormat(font, horizontalAlignment), rect.Width, rect.Height);
        layout.VerticalAlignment = verticalAlignment;

        // Same size as the rectangle and same DPI as the session, so the bitmap's pixels line up
        // with the text drawn at rect.X, rect.Y afterwards.
        using (var target = new CanvasRenderTarget(drawingSession, rect.Width, rect.Height, drawingSession.Dpi))
        {
            using (CanvasDrawingSession targetSession = target.CreateDrawingSession())
            {
                // Cleared to transparent so only the glyphs feed the shader.
                targetSession.Clear(Microsoft.UI.Colors.Transparent);
                targetSession.DrawTextLayout(layout, 0f, 0f, color);
            }

            shaderEffect.Source1 = target;
            drawingSession.DrawImage(shaderEffect, rect.X, rect.Y);
            // Released before the using block disposes the bitmap, so the shared effect keeps no
            // reference to it.
            shaderEffect.Source1 = null;
        }

        // Drawn last so the sharp text sits over its glow.
        drawingSession.DrawTextLayout(layout, rect.X, rect.Y, color);
    }

    /// <summary>
    /// Starts a batch of thumbnails: remembers the session transform, which End puts back.
    /// </summary>
    internal void Begin()
    {
        savedTransform = drawingSession.Transform;
    }

    /// <summary>
    /// Puts back the transform saved by Begin; without an earlier Begin it sets the identity
    /// transform, the field's starting value.
    /// </summary>
    internal void End()
    {
        drawingSession.Transform = savedTransform;
    }

    /// <summary>
    /// Empties the shared caches, after the fonts or the display scale changed.
    /// </summary>
    internal static void ClearCaches()
    {
        // Each layout and format is disposed before the dictionaries are cleared, because clearing
        // alone would drop the last references without releasing them.
        foreach (CanvasTextLayout layout in textLayoutCache.Values)
        {
            layout.Dispose();
        }

        foreach (CanvasTextFormat format in textFormatCache.Values)
        {
            format.Dispose();
        }

        textLayoutCache.Clear();
        textFormatCache.Clear();
        textBoundsCache.Clear();
    }
    #endregion Internal Methods

    #region Private Methods

    /// <summary>
    /// Transform that was in force when Begin ran; starts as identity.
    /// </summary>
    private System.Numerics.Matrix3x2 savedTransform = System.Numerics.Matrix3x2.Identity;

    private static CanvasTextFormat GetFormat(WinUiFont font, CanvasHorizontalAlignment horizontalAlignment)
    {
        // A null font always gets the shared default format, whatever alignment was asked for.
        if (font == null)
        {
            return defaultTextFormat;
        }

        if (!textFormatCache.TryGetValue((font, horizontalAlignment), out CanvasTextFormat format))
        {
            // A font without a family falls back to the default family, and wrapping is off, so
            // long text is not broken onto a new line.
            format = new CanvasTextFormat
            {
                FontFamily          = font.Family?.Source ?? defaultTextFormat.FontFamily,
                FontSize            = font.Size,
                FontWeight          = font.Weight,
                FontStyle           = font.Style,
                HorizontalAlignment = horizontalAlignment,
                WordWrapping        = CanvasWordWrapping.NoWrap,
            };
            textFormatCache[(font, horizontalAlignment)] = format;
        }

        return format;
    }

    private static CanvasTextLayout GetLayout(string text, CanvasTextFormat format, float width, float height)
    {
        if (!textLayoutCache.TryGetValue((text, format, width, height), out CanvasTextLayout layout))
        {
            // Built on the shared device rather than on the drawing session, so a cached layout is
            // not tied to any one session.
            layout = new CanvasTextLayout(CanvasDevice.GetSharedDevice(), text, format, width, height);
            textLayoutCache[(text, format, width, height)] = layout;
        }

        return layout;
    }
    #endregion Private Methods
}
