/*
 * Holds one image as a Win2D CanvasBitmap together with the ID2D1Bitmap1 that Direct2DInterop gets
 * from it. Images come from a GDI Bitmap, a SoftwareBitmap, an existing CanvasBitmap, or a blank
 * size filled from a shared transparent buffer. Width and Height follow each bitmap that is set
 * through SetBrush1. Free and HandleDeviceLost let go of both objects, and Free refuses while the
 * image is locked.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using BlueFire.Toolkit.WinUI3.Graphics;
using GraphicProcessor.GDI;
using Microsoft.Graphics.Canvas;
using Windows.Graphics.Imaging;
namespace GLGDIPlus;

public class GLImage
{
    public int Width;
    public int Height;
    public int OriginX;
    public int OriginY;
    /// <summary>
    /// Pixel bytes of a transparent render target with sides of OrthoQuadSize, made once by the
    /// static constructor and reused by every blank GLImage.
    /// </summary>
    private static readonly byte[] buffer;
    public enum CombineEffect
    {
        NoCombine,
        ReplaceAlpha,
        UsePrevious,
        CombineAlpha,
        CombineRGBSigned
    }
    private CanvasBitmap? Brush_1_CanvasBitmap;
    private unsafe DirectN.ID2D1Bitmap1? Brush_1__X = null;
    public CanvasImageInterpolation Interpolation = CanvasImageInterpolation.Linear;
    private bool Locked;
    static GLImage()
    {
        using CanvasRenderTarget b = new(CanvasDevice.GetSharedDevice(), uPhoto.BasicConstant.OrthoQuadSize, uPhoto.BasicConstant.OrthoQuadSize, 96);
        using (CanvasDrawingSession ds = b.CreateDrawingSession())
        {
            ds.Clear(Microsoft.UI.Colors.Transparent);
        }
        byte[] bt = b.GetPixelBytes();
        buffer = bt;
    }
    private GLImage() { }
    public GLImage(Bitmap src,
        bool mipmaping = false, bool locked = false)
    {
        // With mipmaping set, the image loads the same way but draws with nearest-neighbour
        // interpolation instead of linear.
        if (mipmaping)
        {
            FromBitmap(src);
        }
        else
        {
            FromBitmapLinear(src);
        }
        // Set only after loading, so a locked image can still be built; after that, Free throws on
        // it.
        Locked = locked;
    }
    public GLImage(int width, int height,
        CanvasDevice? device = null)
    {
        Width = width;
        Height = height;

        // The blank image is filled from the shared buffer in B8G8R8A8 format, on the given device
        // or the shared one.
        SetBrush1(CanvasBitmap.CreateFromBytes(
            device ?? CanvasDevice.GetSharedDevice(),
            buffer, width, height,
            Windows.Graphics.DirectX.DirectXPixelFormat.B8G8R8A8UIntNormalized
        ));
    }
    public GLImage(SoftwareBitmap bmp)
    {
        SetBrush1(CanvasBitmap.CreateFromSoftwareBitmap(
            CanvasDevice.GetSharedDevice(), bmp));
    }
    public GLImage(CanvasBitmap bmp)
    {
        SetBrush1(bmp);
    }
    public CanvasBitmap? Bitmap { get { return Brush_1_CanvasBitmap; } }
    public DirectN.ID2D1Bitmap1? Brush_1_X { get { return Brush_1__X; } }
    public Rectangle Rect { get { return new(0, 0, Width, Height); } }
    public unsafe void SetBrush1(CanvasBitmap? bmp)
    {
        // The old Direct2D bitmap is released first; the old CanvasBitmap is only dropped here,
        // not disposed.
        if (Brush_1__X != null)
        {
            Marshal.ReleaseComObject(Brush_1__X);
            Brush_1__X = null;
        }
        Brush_1_CanvasBitmap = bmp;
        if (bmp != null)
        {
            Width = (int)bmp.SizeInPixels.Width;
            Height = (int)bmp.SizeInPixels.Height;
            Brush_1__X = Direct2DInterop.GetWrappedResource<DirectN.ID2D1Bitmap1>(Brush_1_CanvasBitmap!);
        }
    }
    public void FromBitmap(Bitmap src)
    {
        FromBitmapLinear(src);
        this.Interpolation = CanvasImageInterpolation.NearestNeighbor;
    }
    public void FromBitmapLinear(Bitmap src)
    {
        Width = src.Width;
        Height = src.Height;
        // The GDI Bitmap goes through a WPF image to a SoftwareBitmap, which is disposed once the
        // CanvasBitmap has been made from it.
        using (SoftwareBitmap sb = GDITools.ConvertBitmapSourceToSoftwareBitmap(
            GDITools.WPFFromBitmap(src)
        ))
        {
            Brush_1_CanvasBitmap = CanvasBitmap.CreateFromSoftwareBitmap(
                CanvasDevice.GetSharedDevice(), sb);
        }
        Brush_1__X = Direct2DInterop.GetWrappedResource<DirectN.ID2D1Bitmap1>(Brush_1_CanvasBitmap!);
    }
    /// <summary>
    /// The graphics device was lost: the Direct2D bitmap and the Win2D bitmap made on it are no
    /// longer valid, so both are let go; the image is blank until it is loaded again.
    /// </summary>
    public void HandleDeviceLost()
    {
        if (Brush_1__X != null)
        {
            Marshal.ReleaseComObject(Brush_1__X);
            Brush_1__X = null;
        }
        Brush_1_CanvasBitmap = null;
    }
    public void Free()
    {
        if (Locked)
        {
            throw new InvalidOperationException("GLImage is locked");
        }

        // Both fields are set to null, so a second Free on an unlocked image does nothing.
        if (Brush_1__X != null)
        {
            Marshal.ReleaseComObject(Brush_1__X);
            Brush_1__X = null;
        }

        if (Brush_1_CanvasBitmap != null)
        {
            this.Brush_1_CanvasBitmap.Dispose();
            Brush_1_CanvasBitmap = null;
        }
    }
}
