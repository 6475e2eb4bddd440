// Stand-in for Win2D (Microsoft.Graphics.Canvas.Effects): effect graphs keep their properties and
// sources; nothing is rendered.
using System;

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

        public CanvasImageInterpolation InterpolationMode { get; set; }

        public EffectBorderMode BorderMode { get; set; }

        public float Sharpness { get; set; }
    }

    public sealed class CropEffect : EffectBase
    {
        public ICanvasImage Source { get; set; }

        public EffectBorderMode BorderMode { get; set; }
    }

    public sealed class ColorManagementProfile
    {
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
        /// <summary>
        /// shaderCode is ignored, so any bytes, even invalid ones, give an effect; Win2D loads the
        /// compiled shader when the effect is constructed and rejects bytes it cannot use.
        /// </summary>
        public PixelShaderEffect(byte[] shaderCode)
        {
        }

        public ICanvasImage Source1 { get; set; }

        public EffectBorderMode Source1BorderMode { get; set; }
    }
}
