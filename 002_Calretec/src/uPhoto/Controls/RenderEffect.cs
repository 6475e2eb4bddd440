/*
 * Collects the drawing options for one thumbnail cell, such as overlays, badges, caption,
 * keywords, face frame, rating, timestamp and resize mode. ThumbInfo carries it in its Effect
 * field.
 */
namespace uPhoto.Controls
{
    using System;
    using System.Drawing;
    using uCoreServices.Enumerations;

    public class RenderEffect
    {
        private RenderResizeEffect _ResizeEffect;
        public LabelEffect Labels;
        public int FrameSize;
        public bool Movie;
        public ThumbConfirmation Confirmation;
        public bool HDR;
        public bool Portrait;
        public bool Person;
        public bool GPS;
        public Color Color_Title;
        public int Rating;
        public DateTime? Timestamp;
        public string TimestampFormat;
        public bool ShowCaption;
        public string Caption;
        public bool ShowKeywords;
        public string Keywords;
        public bool FaceFrame;
        public string FaceFrameText;
        public string FaceFrameTag;
        public DynamicEffect Dynamic;

        public RenderEffect()
        {
            // Labels is created here, so a new RenderEffect never has a null Labels. The other
            // reference fields, such as Caption, Keywords and Dynamic, start null.
            LabelEffect effect = new LabelEffect();
            this.Labels = effect;
        }

        /// <summary>
        /// When set to FillFrame, ThumbInfo.GetFrame returns the whole draw rectangle instead of
        /// the scaled texture bounds.
        /// </summary>
        public RenderResizeEffect ResizeEffect
        {
            get => 
                this._ResizeEffect;
            set => 
                this._ResizeEffect = value;
        }
    }
}
