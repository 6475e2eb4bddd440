/*
 * Keeps a shared static pool of tiles, each pairing a GLImage with a native buffer of
 * OrthoQuadSize squared pixels at four bytes each. The static constructor renders one transparent
 * square bitmap and then fills the pool to fifty tiles, each built from that bitmap.
 * PrepareTextures only grows the pool and never shrinks it. HandleDeviceLost forwards device loss
 * to every tile's image and then sets each image to null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Graphics.Imaging;
using Microsoft.Graphics.Canvas;
using GLGDIPlus;
using uCoreServices.MemoryManager;
using uPhoto;
using uCoreServices;

namespace Calretec.BusinessLogic.OrthoView
{
    public class OrthoTile
    {
        public GLImage Image;

        public nint  Pointer;

        public int      Length;

        public static List<OrthoTile>   Tiles = [];

        private static SoftwareBitmap   SoftwareImage;

        static OrthoTile()
        {
            init_Image();
        }

        public OrthoTile(GLImage image)
        {
            Image = image;
            Length = BasicConstant.OrthoQuadSize * BasicConstant.OrthoQuadSize * 4;
            // Four bytes per pixel, which matches the Bgra8 format of the shared bitmap.
            Pointer = MManager.Alloc(Length, string.Empty);
        }

        public void Clear()
        {
            Platform.Win.PlatformInvoke.RtlZeroMemory(Pointer, Length);
        }

        public static void PrepareTextures(int count)
        {
            if (Tiles.Count >= count)
                return;

            // The pre-decrement runs the body exactly count minus Tiles.Count times; for count 50
            // and an empty pool, index goes 49 down to 0, adding 50 tiles.
            for (int index =  count - Tiles.Count;  --index >= 0;)
            {
                Tiles.Add(new OrthoTile(new GLImage(SoftwareImage)));
                continue;
            }

            return;
        }

        public static void Init()
        {
            // Do nothing!

            return;
        }

        public static void  HandleDeviceLost()
        {
            Tiles.ForEach(tile => tile.Image!.HandleDeviceLost());
            // This runs only after every image has handled the loss, so no tile is left holding
            // its old image.
            Tiles.ForEach(tile => tile.Image  =  null);
        }

        private static void init_Image()
        {
            using (var target = new CanvasRenderTarget(CanvasDevice.GetSharedDevice(), BasicConstant.OrthoQuadSize, BasicConstant.OrthoQuadSize, 96f))
            {
                using (var session = target.CreateDrawingSession())
                {
                    session.Clear(Microsoft.UI.Colors.Transparent);
                }

                SoftwareImage = SoftwareBitmap.CreateCopyFromBuffer(
                    target.GetPixelBytes().AsBuffer(),
                    BitmapPixelFormat.Bgra8,
                    (int)target.SizeInPixels.Width,
                    (int)target.SizeInPixels.Height,
                    BitmapAlphaMode.Premultiplied);

                // This must follow the assignment above, because each new tile's GLImage is built
                // from SoftwareImage.
                PrepareTextures(50);
            }
        }
    }
}
