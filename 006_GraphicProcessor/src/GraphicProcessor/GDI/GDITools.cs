using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Windows.Graphics.Imaging;

namespace GraphicProcessor.GDI
{
	/// <summary>
	/// Conversions between GDI+ bitmaps, WPF bitmap sources and WinRT software bitmaps.
	/// </summary>
	public static partial class GDITools
	{
		/// <summary>
		/// A frozen WPF copy of a GDI+ bitmap, decoded from a PNG copy so the alpha channel is
		/// kept.
		/// </summary>
		public static BitmapSource WPFFromBitmap( Bitmap bitmap )
		{
			using( var stream = new MemoryStream() )
			{
				bitmap.Save( stream, ImageFormat.Png );
				stream.Position = 0;
				var frame = System.Windows.Media.Imaging.BitmapFrame.Create( stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad );
				frame.Freeze();
				return frame;
			}
		}

		/// <summary>
		/// A premultiplied BGRA8 software bitmap with the pixels of a WPF bitmap source.
		/// </summary>
		public static SoftwareBitmap ConvertBitmapSourceToSoftwareBitmap( BitmapSource source )
		{
			BitmapSource bgra = source.Format == PixelFormats.Pbgra32
				? source
				: new FormatConvertedBitmap( source, PixelFormats.Pbgra32, null, 0 );
			int stride = bgra.PixelWidth * 4;
			var pixels = new byte[stride * bgra.PixelHeight];
			bgra.CopyPixels( pixels, stride, 0 );
			return SoftwareBitmap.CreateCopyFromBuffer( pixels.AsBuffer(), BitmapPixelFormat.Bgra8,
				bgra.PixelWidth, bgra.PixelHeight, BitmapAlphaMode.Premultiplied );
		}
	}
}
