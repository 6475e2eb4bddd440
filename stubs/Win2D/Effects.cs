// Stand-in for Win2D (Microsoft.Graphics.Canvas.Effects): effect graphs keep their properties and
// sources; nothing is rendered.
using System;
using System.Collections.Generic;
using System.Numerics;
using Windows.Foundation;

namespace Microsoft.Graphics.Canvas.Effects
{
    public enum EffectBorderMode
    {
        Soft = 0,
        Hard = 1,
    }

    public enum ColorManagementRenderingIntent
    {
        Perceptual = 0,
        RelativeColorimetric = 1,
        Saturation = 2,
        AbsoluteColorimetric = 3,
    }

    public enum ColorManagementEffectQuality
    {
        Proof = 0,
        Normal = 1,
        Best = 2,
    }

    public abstract class EffectBase : ICanvasImage
    {
        public bool CacheOutput { get; set; }

        public CanvasBufferPrecision? BufferPrecision { get; set; }

        public void Dispose()
        {
        }
    }

    public sealed class BorderEffect : EffectBase
    {
        public ICanvasImage Source { get; set; }

        public CanvasEdgeBehavior ExtendX { get; set; }

        public CanvasEdgeBehavior ExtendY { get; set; }
    }

    public sealed class Transform2DEffect : EffectBase
    {
        public ICanvasImage Source { get; set; }

        public Matrix3x2 TransformMatrix { get; set; } = Matrix3x2.Identity;

        public CanvasImageInterpolation InterpolationMode { get; set; }

        public EffectBorderMode BorderMode { get; set; }

        public float Sharpness { get; set; }
    }

    public sealed class CropEffect : EffectBase
    {
        public ICanvasImage Source { get; set; }

        public Rect SourceRectangle { get; set; }

        public EffectBorderMode BorderMode { get; set; }
    }

    public sealed class ColorManagementProfile : IDisposable
    {
        public ColorManagementProfile(CanvasColorSpace colorSpace)
        {
            ColorSpace = colorSpace;
        }

        public static ColorManagementProfile CreateCustom(byte[] iccProfile)
        {
            return new ColorManagementProfile(CanvasColorSpace.Custom) { IccProfile = iccProfile };
        }

        public CanvasColorSpace ColorSpace { get; }

        public byte[] IccProfile { get; private set; }

        public void Dispose()
        {
        }
    }

    public enum CanvasColorSpace
    {
        Custom = 0,
        Srgb = 1,
        ScRgb = 2,
    }

    public sealed class ColorManagementEffect : EffectBase
    {
        public ICanvasImage Source { get; set; }

        public ColorManagementProfile SourceColorProfile { get; set; }

        public ColorManagementProfile OutputColorProfile { get; set; }

        public ColorManagementRenderingIntent SourceRenderingIntent { get; set; }

        public ColorManagementRenderingIntent OutputRenderingIntent { get; set; }

        public ColorManagementEffectQuality Quality { get; set; }
    }

    /// <summary>A custom pixel shader effect built from compiled shader bytes.</summary>
    public sealed class PixelShaderEffect : EffectBase
    {
        public PixelShaderEffect(byte[] shaderCode)
        {
            ShaderCode = shaderCode;
        }

        public byte[] ShaderCode { get; }

        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();

        public ICanvasImage Source1 { get; set; }

        public ICanvasImage Source2 { get; set; }

        public EffectBorderMode Source1BorderMode { get; set; }

        public EffectBorderMode Source2BorderMode { get; set; }

        public CanvasImageInterpolation Source1Interpolation { get; set; }
    }
}
