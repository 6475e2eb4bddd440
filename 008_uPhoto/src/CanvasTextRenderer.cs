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

    internal CanvasDrawingSession drawingSession;
    internal SizeF?               layoutSize;
    private  float                scale;
    private  BitmapSize           bitmapSize;

    /// <summary>
    /// The caches are static, so one set is shared by every renderer instance and lives for the
    /// whole process.
    /// </summary>
    private static Dictionary<(WinUiFont, string), RectangleF>                                   textBoundsCache;
    private static Dictionary<(WinUiFont, CanvasHorizontalAlignment), CanvasTextFormat>          textFormatCache;
    private static Dictionary<(string, CanvasTextFormat, float, float), CanvasTextLayout>        textLayoutCache;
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
        // Loaded from the application folder when the class is first used. A missing file makes
        // the type initializer throw, and this type then stays unusable for the rest of the
        // process.
        shaderBytes       = File.ReadAllBytes(Path.Combine(Application.StartupPath, StringLookup.Get(1614647044)));
        // Hard border mode treats samples outside the source bounds as transparent instead of
        // repeating the edge pixels.
        shaderEffect      = new PixelShaderEffect(shaderBytes) { Source1BorderMode = EffectBorderMode.Hard };
        // Text drawn with the default format is never wrapped and stays on one line.
        defaultTextFormat = new CanvasTextFormat
        {
            FontFamily   = FontManager.SegoeTtfPath + StringLookup.Get(1614647086),
            WordWrapping = CanvasWordWrapping.NoWrap,
        };
    }
    #endregion Static Constructor
}
