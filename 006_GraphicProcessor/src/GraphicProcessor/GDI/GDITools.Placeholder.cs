using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace GraphicProcessor.GDI
{
	public static partial class GDITools
	{
		/// <summary>
		/// A placeholder thumbnail: an image of one colour only (what stands in while no picture
		/// exists), which is not shown as a cover.
		/// </summary>
		public static bool GetIsPlaceholder( BitmapSource source )
		{
			BitmapSource bgra = source.Format == PixelFormats.Bgra32 ? source : new FormatConvertedBitmap( source, PixelFormats.Bgra32, null, 0 );
			int stride = bgra.PixelWidth * 4;
			byte[] pixels = new byte[stride * bgra.PixelHeight];
			bgra.CopyPixels( pixels, stride, 0 );
			for ( int i = 4; i < pixels.Length; i += 4 )
			{
				if ( pixels[i] != pixels[0] || pixels[i + 1] != pixels[1] || pixels[i + 2] != pixels[2] || pixels[i + 3] != pixels[3] )
					return false;
			}
			return true;
		}
	}
}
