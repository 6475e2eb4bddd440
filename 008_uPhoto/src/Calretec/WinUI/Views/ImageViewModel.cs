using System;
using System.Drawing;
using Calretec.ViewModels;
using Microsoft.UI.Xaml;
using uCoreServices;
using uPhoto.Controls;

namespace Calretec.WinUI.ViewModels
{
    /// <summary>
    /// State of a photo view (viewer or slideshow): the browsing state it shows, the zoom and the
    /// position of the image in the view, the pointer state of the face editing, and the slideshow
    /// commands the view binds its panel to.
    /// </summary>
    public sealed class ImageViewModel
    {
        public ImageViewModel(uState state)
        {
            State = state;
        }

        /// <summary>The browsing state whose selection the view shows.</summary>
        public uState State { get; set; }

        public ImageViewMode OrthoMainMode { get; set; }

        public DrawFlags DrawFlags { get; } = new DrawFlags();

        /// <summary>The view refuses zoom and panning while locked.</summary>
        public bool Locked { get; set; }

        public Windows.UI.Color BackgroundColor { get; set; } = Microsoft.UI.Colors.Black;

        /// <summary>Zoom factor; 1 shows the image at its pixel size.</summary>
        public double Scale { get; set; } = 1.0;

        /// <summary>Size of the image at scale 1, in pixels.</summary>
        public Size NormalizedSize { get; set; }

        /// <summary>Size of the image at the current scale, in view pixels.</summary>
        public Size CurrentImageSize { get; set; }

        /// <summary>Side of one texture tile at the current scale, in view pixels.</summary>
        public int BlockSize { get; set; }

        /// <summary>Top-left corner of the image in the view, in view pixels.</summary>
        public Point Shift { get; private set; }

        public void SetShift(int x, int y)
        {
            Shift = new Point(x, y);
        }

        public Point moMouseDown;

        public Point moMouseDownPoint;

        public Point moMouseCurrentPoint = new Point(-1, -1);

        public bool mbMouseDown;

        public bool _traverseKeyPressed;

        public bool MovingFace;

        public Point MovingFacePoint;

        public bool ResizingFace;

        public Visibility SlideshowPanelVisibility { get; set; } = Visibility.Collapsed;

        public Visibility MediaPlayerGridVisibility { get; set; } = Visibility.Collapsed;

        /// <summary>Glyph of the slideshow start/pause button.</summary>
        public string SlideshowButtonGlyph { get; set; }

        public Action OnSlideshowBegin { get; set; }

        public Action OnSlideshowExit { get; set; }

        public Action OnSlideshowForward { get; set; }

        public Action OnSlideshowBackward { get; set; }

        public Action OnSlideshowStartPause { get; set; }

        /// <summary>Sets the slideshow interval, in seconds.</summary>
        public Action<int> OnSlideshowInterval { get; set; }
    }
}
