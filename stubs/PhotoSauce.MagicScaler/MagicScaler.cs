// Stand-in for PhotoSauce.MagicScaler (an image processing pipeline, not served by any registry).
// Only the members the program calls: it really crops, resizes (SkiaSharp, Mitchell cubic) and
// encodes JPEG at the asked quality and chroma subsampling. Colour profiles are not handled: the
// pixels go out as they come in, and ColorProfileMode is not read.
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using SkiaSharp;

namespace PhotoSauce.MagicScaler
{
    /// <summary>
    /// A source of pixels in one of the WIC pixel formats (Format is the WIC format id).
    /// </summary>
    public interface IPixelSource
    {
        Guid Format { get; }
        int Width { get; }
        int Height { get; }
        void CopyPixels(Rectangle sourceArea, int cbStride, Span<byte> buffer);
    }

    /// <summary>
    /// WIC pixel format ids of the formats this stand-in reads.
    /// </summary>
    internal static class WicPixelFormats
    {
        public static readonly Guid Grey8bpp = new Guid("6fddc324-4e03-4bfe-b185-3d77768dc908");
        public static readonly Guid Bgr24bpp = new Guid("6fddc324-4e03-4bfe-b185-3d77768dc90c");
        public static readonly Guid Bgra32bpp = new Guid("6fddc324-4e03-4bfe-b185-3d77768dc90f");
    }

    public enum CropScaleMode
    {
        Crop,
        Stretch,
    }

    public enum ChromaSubsampleMode
    {
        Default,
        Subsample420,
        Subsample422,
        Subsample444,
    }

    public enum ColorProfileMode
    {
        Normalize,
        NormalizeAndEmbed,
        Preserve,
        ConvertToSrgb,
        Ignore,
    }

    public interface IEncoderOptions
    {
    }

    public sealed class JpegEncoderOptions : IEncoderOptions
    {
        public int Quality { get; init; }
        public ChromaSubsampleMode Subsample { get; init; }
    }

    public sealed class ProcessImageSettings
    {
        private string mimeType;

        /// <summary>
        /// Source area to use; empty means the whole image.
        /// </summary>
        public Rectangle Crop { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public CropScaleMode ResizeMode { get; set; }
        public IEncoderOptions EncoderOptions { get; set; }
        public ColorProfileMode ColorProfileMode { get; set; }

        /// <summary>
        /// This stand-in encodes JPEG only: any other type is refused.
        /// </summary>
        public bool TrySetEncoderFormat(string mimeType)
        {
            if (!string.Equals(mimeType, "image/jpeg", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            this.mimeType = mimeType;
            return true;
        }

        internal string MimeType => mimeType;
    }

    public sealed class ProcessImageResult
    {
        internal ProcessImageResult(ProcessImageSettings settings)
        {
            Settings = settings;
        }

        public ProcessImageSettings Settings { get; }
    }

    public static class MagicImageProcessor
    {
        /// <summary>
        /// Crops the source, scales it to Width x Height (Crop: fill and cut the overflow evenly
        /// from both sides; Stretch: exactly) and writes it to outStream as JPEG.
        /// </summary>
        public static ProcessImageResult ProcessImage(IPixelSource imgSource, Stream outStream, ProcessImageSettings settings)
        {
            if (settings.MimeType == null)
            {
                throw new NotSupportedException("Only JPEG output is supported by this stand-in.");
            }

            Rectangle crop = settings.Crop.IsEmpty ? new Rectangle(0, 0, imgSource.Width, imgSource.Height) : settings.Crop;
            int width = settings.Width > 0 ? settings.Width : Math.Max(1, crop.Width * settings.Height / crop.Height);
            int height = settings.Height > 0 ? settings.Height : Math.Max(1, crop.Height * width / crop.Width);

            if (settings.ResizeMode == CropScaleMode.Crop)
            {
                // Narrow the source area to the output's aspect ratio, keeping it centred.
                if ((long)crop.Width * height > (long)width * crop.Height)
                {
                    int w = (int)Math.Round((double)crop.Height * width / height);
                    crop = new Rectangle(crop.X + (crop.Width - w) / 2, crop.Y, w, crop.Height);
                }
                else
                {
                    int h = (int)Math.Round((double)crop.Width * height / width);
                    crop = new Rectangle(crop.X, crop.Y + (crop.Height - h) / 2, crop.Width, h);
                }
            }

            using SKBitmap source = ReadPixels(imgSource, crop);
            using SKBitmap scaled = source.Resize(new SKImageInfo(width, height, SKColorType.Bgra8888, SKAlphaType.Opaque), new SKSamplingOptions(SKCubicResampler.Mitchell));
            JpegEncoderOptions jpeg = settings.EncoderOptions as JpegEncoderOptions;
            SKJpegEncoderDownsample downsample = jpeg?.Subsample switch
            {
                ChromaSubsampleMode.Subsample422 => SKJpegEncoderDownsample.Downsample422,
                ChromaSubsampleMode.Subsample444 => SKJpegEncoderDownsample.Downsample444,
                _ => SKJpegEncoderDownsample.Downsample420,
            };
            int quality = jpeg != null && jpeg.Quality > 0 ? jpeg.Quality : 90;
            using SKPixmap pixmap = scaled.PeekPixels();
            using SKData data = pixmap.Encode(new SKJpegEncoderOptions(quality, downsample, SKJpegEncoderAlphaOption.Ignore));
            data.SaveTo(outStream);
            return new ProcessImageResult(settings);
        }

        private static SKBitmap ReadPixels(IPixelSource imgSource, Rectangle area)
        {
            int channels = imgSource.Format == WicPixelFormats.Bgra32bpp ? 4 : imgSource.Format == WicPixelFormats.Bgr24bpp ? 3 : imgSource.Format == WicPixelFormats.Grey8bpp ? 1 : 0;
            if (channels == 0)
            {
                throw new NotSupportedException("Pixel format not supported by this stand-in.");
            }

            int stride = area.Width * channels;
            byte[] pixels = new byte[stride * area.Height];
            imgSource.CopyPixels(area, stride, pixels);

            byte[] bgra = new byte[area.Width * area.Height * 4];
            for (int i = 0, o = 0; i < pixels.Length; i += channels, o += 4)
            {
                bgra[o] = pixels[i];
                bgra[o + 1] = channels == 1 ? pixels[i] : pixels[i + 1];
                bgra[o + 2] = channels == 1 ? pixels[i] : pixels[i + 2];
                bgra[o + 3] = 255;
            }

            SKBitmap bitmap = new SKBitmap(new SKImageInfo(area.Width, area.Height, SKColorType.Bgra8888, SKAlphaType.Opaque));
            Marshal.Copy(bgra, 0, bitmap.GetPixels(), bgra.Length);
            return bitmap;
        }
    }
}
