using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using Calretec.Platform.Memory;
using uCoreServices;
using uCoreServices.MemoryManager;

namespace GraphicProcessor
{
    /// <summary>
    /// Owns unmanaged pixel memory from MManager. Pointer must be freed with the same Stride*Height
    /// size and Tag used when it was allocated.
    /// </summary>
    public class Raster : IDisposable
    {
        public nint		    Pointer;
        public int          Width;  // width in pixels
        public int          Height; // height in pixels
        public int          Stride; // number of bytes per row
        
        public bool         RGB;
        public string       Tag;

        public int          TextureSize;
        public PixelFormat  PixelFormat = PixelFormats.Default;

        private bool        _disposed;

        // ---------------------
        public Raster(string tag)
        {
            Tag = tag;
        }

        public bool Disposed
        {
            get { return _disposed; }
        }

        // ----------
        public static void Release(Raster raster)
        {
            raster.Dispose();
        }

        /// <summary>
        /// Wraps the pointer without copying, so the result must not outlive the raster.
        /// </summary>
        public static BitmapSource ToBitmapSource(Raster raster)
        {
            BitmapSource bmp = BitmapSource.Create(raster.Width, raster.Height,
                                                    96, 96, raster.PixelFormat,
                                                    null, raster.Pointer, raster.Height * raster.Stride, raster.Stride);


            return bmp;
        }

        /// <summary>
        /// Copies the pixels into the bitmap's own buffer so the result stays valid after the
        /// raster is disposed.
        /// </summary>
        public unsafe static BitmapSource ToBitmapSourceCopy(Raster raster)
        {
            // this is the only way to expect BitmapSource to treat
            // the pointed bitmap data is complately safe when the raster objects is released.
            var wbmp = new WriteableBitmap (raster.Width, raster.Height, 
                                            96, 96, raster.PixelFormat, null);
            wbmp.Lock();

            // Rows are copied one at a time, because the bitmap's stride and the raster's may differ.
            byte* srcRow = (byte*)raster.Pointer.ToPointer();
            byte* dstRow = (byte*)wbmp.BackBuffer.ToPointer();
            int rowBytes = Math.Min(raster.Stride, wbmp.BackBufferStride);
            for (int y = 0; y < raster.Height; y++)
            {
                Buffer.MemoryCopy (srcRow + (long)y * raster.Stride, 
                                    dstRow + (long)y * wbmp.BackBufferStride, 
                                    wbmp.BackBufferStride, 
                                    rowBytes);
            }

            wbmp.AddDirtyRect (new Int32Rect(0, 0, raster.Width, raster.Height));

            wbmp.Unlock();
            wbmp.Freeze();

            return wbmp;
        }

        public static Raster FromBitmapSource(BitmapSource bmp, string tag = null)
        {
            try
            {
                // The tag argument is ignored, so the raster always carries an empty tag and is
                // freed with it. Any failure returns null.
                var rast  = new Raster(string.Empty);
                (rast.Pointer, rast.Stride) = GetPtrFromBitmapSource(bmp);
                rast.Height = bmp.PixelHeight;
                rast.Width  = bmp.PixelWidth;
                rast.PixelFormat = bmp.Format;

                return rast;
            }
            catch {}

            return null;
        }

        private static (IntPtr ptr, int stride) GetPtrFromBitmapSource(BitmapSource src)
        {
            // Bytes per pixel is rounded down to at least 1, so sub-byte formats get a stride of
            // at least one byte per pixel. Rows are padded to 4 bytes; for example, width 3 in
            // Bgr24 gives 9, padded to 12.
            int bytesPerPixel = Math.Max(1, src.Format.BitsPerPixel / 8);
            int stride  = src.PixelWidth * bytesPerPixel;
            if (0 < stride % 4)
            {
                stride += 4 - (stride % 4);
            }

            // Copying in 512-row bands limits the size of each CopyPixels request on large images.
            int rowsPerCopy = 512;
            int size        = stride * src.PixelHeight;
            nint ptr        = MManager.Alloc (size, string.Empty);
                for (int y = 0; y < src.PixelHeight;)
                {
                    int rs = Math.Min (rowsPerCopy, src.PixelHeight - y);
                    int bs = stride * rs; 
                    nint bp = nint.Add (ptr, y * stride);
                    var rect = new Int32Rect (0, y, src.PixelWidth, rs);
                    src.CopyPixels (rect, bp, bs, stride);
                    // Advancing by the full band size is correct because only the last band can be
                    // short.
                    y += rowsPerCopy;
                }

             return (ptr, stride);
        }

        public int ChannelsCount()
        {
            PixelFormat pf = PixelFormat;
            if (pf == PixelFormats.Bgra32 || pf == PixelFormats.Pbgra32 ||
                pf == PixelFormats.Rgba64 || pf == PixelFormats.Rgba128Float ||
                pf == PixelFormats.Prgba64 || pf == PixelFormats.Prgba128Float)
            {
                return 4;
            }

            if (pf == PixelFormats.Bgr24 || pf == PixelFormats.Rgb24 ||
                pf == PixelFormats.Rgb48 || pf == PixelFormats.Rgb128Float ||
                pf == PixelFormats.Bgr101010)
            {
                return 3;
            }

            if (pf == PixelFormats.Gray8 || pf == PixelFormats.BlackWhite ||
                pf == PixelFormats.Gray16 || pf == PixelFormats.Gray32Float)
            {
                return 1;
            }

            // Bgr32 has an unused fourth byte, so it counts as three channels.
            if (pf == PixelFormats.Bgr32)
            {
                return 3;
            }

            // Remaining indexed and sub-byte formats count as a single channel.
            if (pf.BitsPerPixel <= 8)
            {
                return 1;
            }

            return pf.BitsPerPixel / 8;
        }

        // ----------
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                //free the unmanaged resources happens always
                if (Pointer != IntPtr.Zero)
                {
                    // Runs from the finalizer too, since the memory is unmanaged. Zeroing the
                    // pointer stops a second free.
                    MManager.Free(Pointer, Stride * Height, Tag);
                    Pointer = IntPtr.Zero;
                }
                _disposed = true;
            }
        }

        // This is never good because it means GC 
        // must walk your linked list one extra time. 
        // You can get to the point where you are 
        // keeping GC so busy just to free your unmanaged memory 
        // that you cannot keep up in real-time. 
        // Beware. Implement IDisposable and keep 
        // track of your unmanaged memory yourself 
        ~Raster()
        {
            Dispose(false);
        }

        // -------------
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            //important to disable in case some one calls this explicitly 
        }
    }
}
