// Stand-in for Win2D (Microsoft.Graphics.Canvas, package Microsoft.Graphics.Win2D; its native
// Direct2D renderer is not served here). A renderer is not rebuilt: devices, bitmaps and render
// targets keep their size and pixels in memory, a drawing session records nothing and draws
// nothing. Only the members the program calls are declared.
using System;
using System.Numerics;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Graphics.DirectX;
using Windows.Graphics.Imaging;
using Windows.UI;
using Microsoft.Graphics.Canvas.Text;

namespace Microsoft.Graphics.Canvas
{
    public interface ICanvasResourceCreator
    {
        CanvasDevice Device { get; }
    }

    public interface ICanvasResourceCreatorWithDpi : ICanvasResourceCreator
    {
        float Dpi { get; }
    }

    /// <summary>Anything that can be drawn: bitmaps and effects.</summary>
    public interface ICanvasImage : IDisposable
    {
    }

    public enum CanvasImageInterpolation
    {
        NearestNeighbor = 0,
        Linear = 1,
        Cubic = 2,
        MultiSampleLinear = 3,
        Anisotropic = 4,
        HighQualityCubic = 5,
    }

    public enum CanvasEdgeBehavior
    {
        Clamp = 0,
        Wrap = 1,
        Mirror = 2,
    }

    public enum CanvasBufferPrecision
    {
        Precision8UIntNormalized = 0,
        Precision8UIntNormalizedSrgb = 1,
        Precision16UIntNormalized = 2,
        Precision16Float = 3,
        Precision32Float = 4,
    }

    public enum CanvasAlphaMode
    {
        Premultiplied = 0,
        Straight = 1,
        Ignore = 2,
    }

    public sealed class CanvasDevice : ICanvasResourceCreator, IDisposable, global::Windows.Graphics.DirectX.Direct3D11.IDirect3DDevice
    {
        private static readonly CanvasDevice shared = new CanvasDevice();

        public static CanvasDevice GetSharedDevice() => shared;

        /// <summary>The class's activation factory as interface I: there is none in this stand-in.</summary>
        public static I As<I>() => throw new NotSupportedException("Win2D's activation factory is not available in this stand-in.");

        /// <summary>IDirect3DDevice.Trim: nothing is cached, so nothing is trimmed.</summary>
        public void Trim()
        {
        }

        public CanvasDevice Device => this;

        /// <summary>
        /// Disposal releases nothing here, so the device and everything made from it stay usable
        /// afterwards, whereas Win2D throws ObjectDisposedException on later use of a disposed
        /// object.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>A bitmap: its size and, when given, its pixel bytes.</summary>
    public class CanvasBitmap : ICanvasImage, ICanvasResourceCreatorWithDpi
    {
        private readonly CanvasDevice device;

        protected byte[] pixels;

        internal CanvasBitmap(CanvasDevice device, float width, float height, float dpi, DirectXPixelFormat format, byte[] bytes)
        {
            this.device = device;
            Dpi = dpi;
            Format = format;
            SizeInPixels = new BitmapSize { Width = (uint)Math.Max(0, (int)Math.Round(width * dpi / 96f)), Height = (uint)Math.Max(0, (int)Math.Round(height * dpi / 96f)) };
            pixels = bytes ?? new byte[SizeInPixels.Width * SizeInPixels.Height * 4];
        }

        public CanvasDevice Device => device;

        public float Dpi { get; }

        public DirectXPixelFormat Format { get; }

        public BitmapSize SizeInPixels { get; }

        public Size Size => new Size(SizeInPixels.Width * 96.0 / Dpi, SizeInPixels.Height * 96.0 / Dpi);

        public Rect Bounds => new Rect(new Point(0, 0), Size);

        public static CanvasBitmap CreateFromBytes(ICanvasResourceCreator resourceCreator, byte[] bytes, int widthInPixels, int heightInPixels, DirectXPixelFormat format)
        {
            return CreateFromBytes(resourceCreator, bytes, widthInPixels, heightInPixels, format, 96f);
        }

        public static CanvasBitmap CreateFromBytes(ICanvasResourceCreator resourceCreator, byte[] bytes, int widthInPixels, int heightInPixels, DirectXPixelFormat format, float dpi)
        {
            // Four bytes a pixel are assumed whatever the format, and a short array leaves the
            // remaining bytes zero; Win2D sizes the buffer from the format's bytes per pixel, for
            // example eight for R16G16B16A16Float.
            int length = widthInPixels * heightInPixels * 4;
            byte[] copy = new byte[length];
            Array.Copy(bytes, copy, Math.Min(length, bytes.Length));
            return new CanvasBitmap(resourceCreator.Device, widthInPixels * 96f / dpi, heightInPixels * 96f / dpi, dpi, format, copy);
        }

        public static CanvasBitmap CreateFromSoftwareBitmap(ICanvasResourceCreator resourceCreator, SoftwareBitmap sourceBitmap)
        {
            // The source's pixels, format and DPI are not read: the result is always B8G8R8A8 at
            // 96 DPI with all bytes zero, whereas Win2D copies the software bitmap's pixels.
            return new CanvasBitmap(resourceCreator.Device, sourceBitmap.PixelWidth, sourceBitmap.PixelHeight, 96f, DirectXPixelFormat.B8G8R8A8UIntNormalized, null);
        }

        public byte[] GetPixelBytes() => (byte[])pixels.Clone();

        public void SetPixelBytes(byte[] valueElements)
        {
            Array.Copy(valueElements, pixels, Math.Min(valueElements.Length, pixels.Length));
        }

        public void Dispose()
        {
        }
    }

    /// <summary>A bitmap that can be drawn into.</summary>
    public sealed class CanvasRenderTarget : CanvasBitmap
    {
        public CanvasRenderTarget(ICanvasResourceCreator resourceCreator, float width, float height, float dpi)
            : base(resourceCreator.Device, width, height, dpi, DirectXPixelFormat.B8G8R8A8UIntNormalized, null)
        {
        }

        /// <summary>
        /// Sessions draw nothing, so drawing never changes this target's pixels: GetPixelBytes
        /// gives zeros, or whatever SetPixelBytes last wrote, where Win2D gives the rendered image.
        /// </summary>
        public CanvasDrawingSession CreateDrawingSession() => new CanvasDrawingSession(Device, Dpi);
    }

    /// <summary>A swap chain: its size and DPI; drawing into it and presenting show nothing.</summary>
    public sealed class CanvasSwapChain : ICanvasResourceCreatorWithDpi, IDisposable
    {
        public CanvasSwapChain(ICanvasResourceCreator resourceCreator, float width, float height, float dpi)
        {
            Device = resourceCreator.Device;
            Size = new Size(width, height);
            Dpi = dpi;
        }

        public CanvasDevice Device { get; }

        public float Dpi { get; private set; }

        public Size Size { get; private set; }

        /// <summary>
        /// clearColor is ignored here and Present shows nothing, whereas Win2D clears the back
        /// buffer to clearColor when the session opens.
        /// </summary>
        public CanvasDrawingSession CreateDrawingSession(Color clearColor) => new CanvasDrawingSession(Device, Dpi);

        public void ResizeBuffers(float newWidth, float newHeight, float newDpi)
        {
            Size = new Size(newWidth, newHeight);
            Dpi = newDpi;
        }

        public void Present()
        {
        }

        public void Dispose()
        {
        }
    }

    /// <summary>A batch of bitmaps drawn with one transform each: it draws nothing.</summary>
    public sealed class CanvasSpriteBatch : IDisposable
    {
        public void Draw(CanvasBitmap bitmap, Matrix3x2 transform)
        {
        }

        public void Dispose()
        {
        }
    }

    /// <summary>A drawing session: keeps its state (transform, antialiasing), draws nothing.</summary>
    public sealed class CanvasDrawingSession : ICanvasResourceCreatorWithDpi, IDisposable
    {
        public CanvasDrawingSession(CanvasDevice device, float dpi)
        {
            Device = device;
            Dpi = dpi;
        }

        public CanvasDevice Device { get; }

        public float Dpi { get; }

        public Matrix3x2 Transform { get; set; } = Matrix3x2.Identity;

        public CanvasTextAntialiasing TextAntialiasing { get; set; }


        public void Clear(Color color)
        {
        }

        public void DrawImage(ICanvasImage image)
        {
        }

        public void DrawImage(ICanvasImage image, float x, float y)
        {
        }

        public void DrawImage(ICanvasImage image, Vector2 offset)
        {
        }

        public void DrawImage(ICanvasImage image, Rect destinationRectangle, Rect sourceRectangle)
        {
        }

        public void DrawImage(ICanvasImage image, Rect destinationRectangle, Rect sourceRectangle, float opacity)
        {
        }

        public void DrawImage(ICanvasImage image, Rect destinationRectangle, Rect sourceRectangle, float opacity, CanvasImageInterpolation interpolation)
        {
        }

        public void DrawImage(CanvasBitmap bitmap, Rect destinationRectangle)
        {
        }

        public void DrawImage(CanvasBitmap bitmap, Rect destinationRectangle, Rect sourceRectangle, float opacity, CanvasImageInterpolation interpolation)
        {
        }

        public CanvasSpriteBatch CreateSpriteBatch() => new CanvasSpriteBatch();

        public void DrawLine(Vector2 point0, Vector2 point1, Color color)
        {
        }

        public void DrawLine(Vector2 point0, Vector2 point1, Color color, float strokeWidth)
        {
        }

        public void DrawLine(float x0, float y0, float x1, float y1, Color color)
        {
        }

        public void DrawLine(float x0, float y0, float x1, float y1, Color color, float strokeWidth)
        {
        }

        public void DrawRectangle(Rect rect, Color color)
        {
        }

        public void DrawRectangle(Rect rect, Color color, float strokeWidth)
        {
        }

        public void DrawRectangle(float x, float y, float w, float h, Color color)
        {
        }

        public void DrawRectangle(float x, float y, float w, float h, Color color, float strokeWidth)
        {
        }

        public void FillRectangle(Rect rect, Color color)
        {
        }

        public void FillRectangle(Rect rect, ICanvasBrush brush)
        {
        }

        public void FillRectangle(float x, float y, float w, float h, Color color)
        {
        }

        public void FillRectangle(float x, float y, float w, float h, ICanvasBrush brush)
        {
        }

        public void DrawRoundedRectangle(Rect rect, float radiusX, float radiusY, Color color)
        {
        }

        public void DrawRoundedRectangle(Rect rect, float radiusX, float radiusY, Color color, float strokeWidth)
        {
        }

        public void FillRoundedRectangle(Rect rect, float radiusX, float radiusY, Color color)
        {
        }

        public void FillRoundedRectangle(Rect rect, float radiusX, float radiusY, ICanvasBrush brush)
        {
        }

        public void DrawCircle(Vector2 centerPoint, float radius, Color color)
        {
        }

        public void DrawCircle(Vector2 centerPoint, float radius, Color color, float strokeWidth)
        {
        }

        public void FillEllipse(Vector2 centerPoint, float radiusX, float radiusY, Color color)
        {
        }

        public void DrawText(string text, Vector2 point, Color color)
        {
        }

        public void DrawText(string text, Vector2 point, Color color, CanvasTextFormat format)
        {
        }

        public void DrawText(string text, Rect rectangle, Color color, CanvasTextFormat format)
        {
        }

        public void DrawText(string text, float x, float y, Color color, CanvasTextFormat format)
        {
        }

        public void DrawTextLayout(CanvasTextLayout textLayout, Vector2 point, Color color)
        {
        }

        public void DrawTextLayout(CanvasTextLayout textLayout, float x, float y, Color color)
        {
        }

        public void Flush()
        {
        }

        public void Dispose()
        {
        }
    }


    public interface ICanvasBrush : IDisposable
    {
        float Opacity { get; set; }
    }
}

namespace Microsoft.Graphics.Canvas.Brushes
{
    using Microsoft.Graphics.Canvas;

    public struct CanvasGradientStop
    {
        public float Position;
        public Color Color;
    }

    public sealed class CanvasLinearGradientBrush : ICanvasBrush
    {
        public CanvasLinearGradientBrush(ICanvasResourceCreator resourceCreator, Color startColor, Color endColor)
        {
            Stops = new[] { new CanvasGradientStop { Position = 0f, Color = startColor }, new CanvasGradientStop { Position = 1f, Color = endColor } };
        }

        public CanvasLinearGradientBrush(ICanvasResourceCreator resourceCreator, CanvasGradientStop[] gradientStops)
        {
            Stops = gradientStops;
        }

        public CanvasGradientStop[] Stops { get; }

        public float Opacity { get; set; } = 1f;

        public void Dispose()
        {
        }
    }
}

namespace Microsoft.Graphics.Canvas.Text
{
    public enum CanvasHorizontalAlignment
    {
        Left = 0,
        Right = 1,
        Center = 2,
        Justified = 3,
    }

    public enum CanvasVerticalAlignment
    {
        Top = 0,
        Bottom = 1,
        Center = 2,
    }

    public enum CanvasWordWrapping
    {
        Wrap = 0,
        NoWrap = 1,
        EmergencyBreak = 2,
        WholeWord = 3,
        Character = 4,
    }

    public enum CanvasTextAntialiasing
    {
        Auto = 0,
        ClearType = 1,
        Grayscale = 2,
        Aliased = 3,
    }

    public sealed class CanvasTextFormat : IDisposable
    {
        public string FontFamily { get; set; } = "Segoe UI";

        public float FontSize { get; set; } = 20f;

        public global::Windows.UI.Text.FontWeight FontWeight { get; set; }

        public global::Windows.UI.Text.FontStyle FontStyle { get; set; }

        public CanvasHorizontalAlignment HorizontalAlignment { get; set; }

        public CanvasVerticalAlignment VerticalAlignment { get; set; }

        public CanvasWordWrapping WordWrapping { get; set; }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Laid-out text. Without a text engine the bounds are estimated: each character is taken as
    /// 0.55 of the font size wide and a line as 1.33 of it high, wrapped to the requested width
    /// unless wrapping is off.
    /// </summary>
    public sealed class CanvasTextLayout : IDisposable
    {
        /// <summary>
        /// Example: font size 20, ten characters, requested width 50. charWidth is 11, so width is
        /// 110, which is over 50; lines = ceil(2.2) = 3, width becomes 50 and the height is 3 ×
        /// 26.6 = 79.8.
        /// </summary>
        public CanvasTextLayout(ICanvasResourceCreator resourceCreator, string textString, CanvasTextFormat textFormat, float requestedWidth, float requestedHeight)
        {
            Text = textString ?? string.Empty;
            Format = textFormat ?? new CanvasTextFormat();
            double charWidth = Format.FontSize * 0.55;
            double lineHeight = Format.FontSize * 1.33;
            double width = Text.Length * charWidth;
            int lines = 1;
            if (Format.WordWrapping != CanvasWordWrapping.NoWrap && requestedWidth > 0 && width > requestedWidth)
            {
                lines = (int)Math.Ceiling(width / requestedWidth);
                width = requestedWidth;
            }

            double left = Format.HorizontalAlignment switch
            {
                CanvasHorizontalAlignment.Right => Math.Max(0, requestedWidth - width),
                CanvasHorizontalAlignment.Center => Math.Max(0, (requestedWidth - width) / 2),
                _ => 0,
            };
            LayoutBounds = new Rect(left, 0, width, lines * lineHeight);
            // DrawBounds equals LayoutBounds here, whereas Win2D measures DrawBounds from the
            // glyph ink, so the two can differ.
            DrawBounds = LayoutBounds;
        }

        public string Text { get; }

        public CanvasTextFormat Format { get; }

        public Rect LayoutBounds { get; }

        public Rect DrawBounds { get; }

        /// <summary>
        /// The setter writes through to the CanvasTextFormat that was passed in, so that format
        /// changes too, and the bounds set in the constructor stay as they were; Win2D's layout
        /// keeps its own settings and lays the text out again.
        /// </summary>
        public CanvasWordWrapping WordWrapping { get => Format.WordWrapping; set => Format.WordWrapping = value; }

        /// <summary>
        /// Only stored here and moves neither bounds, whereas in Win2D it places the text within
        /// the requested height.
        /// </summary>
        public CanvasVerticalAlignment VerticalAlignment { get; set; }

        public void Dispose()
        {
        }
    }
}

namespace Microsoft.Graphics.Canvas.Svg
{
    using System.IO;
    using global::Windows.Storage.Streams;

    /// <summary>An SVG document kept as its text; elements are found by their id attribute.</summary>
    public sealed class CanvasSvgDocument : IDisposable
    {
        private readonly System.Xml.Linq.XDocument document;

        private CanvasSvgDocument(System.Xml.Linq.XDocument document)
        {
            this.document = document;
        }

        public static global::Windows.Foundation.IAsyncOperation<CanvasSvgDocument> LoadAsync(ICanvasResourceCreator resourceCreator, IRandomAccessStream stream)
        {
            return Task.Run(() =>
            {
                using Stream s = stream.AsStreamForRead();
                return new CanvasSvgDocument(System.Xml.Linq.XDocument.Load(s));
            }).AsAsyncOperation();
        }

        public CanvasSvgNamedElement FindElementById(string id)
        {
            foreach (System.Xml.Linq.XElement element in document.Descendants())
            {
                if ((string)element.Attribute("id") == id)
                {
                    return new CanvasSvgNamedElement(element);
                }
            }

            return null;
        }

        public void Dispose()
        {
        }
    }

    public sealed class CanvasSvgNamedElement
    {
        private readonly System.Xml.Linq.XElement element;

        internal CanvasSvgNamedElement(System.Xml.Linq.XElement element)
        {
            this.element = element;
        }

        public string Tag => element.Name.LocalName;

        public void SetStringAttribute(string attributeName, string attributeValue)
        {
            element.SetAttributeValue(attributeName, attributeValue);
        }
    }
}

namespace Microsoft.Graphics.Canvas.UI.Xaml
{
    /// <summary>Arguments of a canvas Draw event. Nothing calls its members: the program only
    /// names this namespace in a using directive.</summary>
    public sealed class CanvasDrawEventArgs : EventArgs
    {
    }
}

namespace Microsoft.Graphics.Canvas.Geometry
{
    /// <summary>How lines are stroked. Nothing calls its members: the program only names this
    /// namespace in a using directive.</summary>
    public sealed class CanvasStrokeStyle
    {
    }
}
