using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GraphicProcessor.Commands;

namespace GraphicProcessor.GDI
{
	public static partial class GDITools
	{
		/// <summary>
		/// A GDI+ copy of a WPF bitmap source, decoded from a PNG copy so the alpha channel is
		/// kept (the reverse of WPFFromBitmap).
		/// </summary>
		public static Bitmap BitmapFromWPF( BitmapSource source )
		{
			var encoder = new PngBitmapEncoder();
			encoder.Frames.Add( BitmapFrame.Create( source ) );
			using( var stream = new MemoryStream() )
			{
				encoder.Save( stream );
				stream.Position = 0;
				using( var decoded = new Bitmap( stream ) )
				{
					return new Bitmap( decoded );
				}
			}
		}

		/// <summary>
		/// A new raster with the pixels of the given one scaled to size; the given raster is kept.
		/// The result code tells whether it could be made (the raster is null when not).
		/// </summary>
		public static Tuple<ResultCode, Raster> Raster_Resize( Raster source, System.Drawing.Size size )
		{
			try
			{
				BitmapSource bitmap = Raster.ToBitmapSource( source );
				var scaled = new TransformedBitmap( bitmap, new ScaleTransform( (double)size.Width / bitmap.PixelWidth, (double)size.Height / bitmap.PixelHeight ) );
				Raster resized = Raster.FromBitmapSource( scaled );
				return Tuple.Create( resized != null ? ResultCode.Succesfull : ResultCode.FailedToEncode, resized );
			}
			catch( Exception )
			{
				return Tuple.Create( ResultCode.FailedToEncode, (Raster)null );
			}
		}
	}
}
