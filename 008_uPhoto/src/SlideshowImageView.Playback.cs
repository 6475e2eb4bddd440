using System;
using System.Drawing;
using System.Linq;
using System.Numerics;
using System.Threading.Tasks;
using System.Timers;
using Calretec.BusinessLogic;
using Calretec.BusinessLogic.OrthoView;
using Calretec.Models;
using Calretec.WinUI;
using Calretec.WinUI.Infrastructure;
using Calretec.WinUI.ViewModels;
using Microsoft.Graphics.Canvas;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Input;
using uCoreServices;
using uCoreServices.Interfaces;
using uPhoto;
using uPhoto.Controls;
using Windows.Media.Core;
using Windows.System;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

#nullable enable

/// <summary>
/// The slideshow's other half: the photos of the current screen shown one by one, fitted to the
/// view, the next one after the interval (5 seconds unless the user set another), a video only
/// when it has played to its end. The control panel shows when the pointer moves and hides 2
/// seconds after it stopped, never while the pointer is over it. Escape ends the slideshow,
/// Space pauses and resumes it, the arrow keys step by hand.
/// </summary>
internal sealed partial class SlideshowImageView : IKeyEventReceiver
{
    /// <summary>Seconds the pointer must rest before the control panel hides.</summary>
    private const int PanelHideSeconds = 2;

    /// <summary>When the next photo is due; moved on by every step, paused or not.</summary>
    private DateTime nextSlideTime = DateTime.MaxValue;

    private double GetViewWidth() => (XamlRoot?.RasterizationScale ?? 1.0) * SwapChainHost.ActualWidth;

    private double GetViewHeight() => (XamlRoot?.RasterizationScale ?? 1.0) * SwapChainHost.ActualHeight;

    private void OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        ArrangeContent(ViewModel, Convert.ToInt32(GetViewWidth()), Convert.ToInt32(GetViewHeight()), false);
    }

    /// <summary>
    /// Fits the photo into the view, centred. A photo smaller than the view on both axes is shown
    /// at its own size unless enlarge is set.
    /// </summary>
    private static void ArrangeContent(ImageViewModel m, int width, int height, bool enlarge)
    {
        Size frame = m.CurrentFrame.BitmapSize;
        if (frame.Width == 0 || frame.Height == 0)
        {
            return;
        }
        double scale = Math.Min((double)height / frame.Height, (double)width / frame.Width);
        if (frame.Height < height && frame.Width < width && !enlarge)
        {
            scale = 1;
        }
        m.Scale = scale;
        m.NormalizedSize = frame;
        m.BlockSize = Convert.ToInt32(BasicConstant.OrthoQuadSize * scale);
        m.CurrentImageSize = new Size(Convert.ToInt32(frame.Width * scale), Convert.ToInt32(frame.Height * scale));
        m.SetShift((width - m.CurrentImageSize.Width) / 2, (height - m.CurrentImageSize.Height) / 2);
    }

    /// <summary>Clears what the last visit left on the view; the slideshow starts from the first photo shown.</summary>
    private void ResetView()
    {
        Overlay1.Children.Clear();
        FileIsCorruptedPanel.Visibility = Visibility.Collapsed;
        ViewModel.OrthoMainMode = ImageViewMode.Slideshow;
        ViewModel.OrthoSubMode = OrthoViewMode.Viewport;
        ViewModel.DrawFlags.ShowFaces = false;
        slideshowInterval = uCoreServices.DataContext.Instance.Slideshow_Delay;
    }

    /// <summary>Shows the first selected photo and starts the slideshow (off the UI thread).</summary>
    private void LoadInBackground()
    {
        ShowFrame(ViewModel.State.Selection.FirstOrDefault() ?? uCoreServices.DataContext.Instance.CurrentFrame, false);
        if (isLeaving)
        {
            return;
        }
        ApplicationModel.CurrentModel.RunOnUiThread(StartSlideshow);
    }

    private void StartSlideshow()
    {
        slideshowTimer?.Stop();
        slideshowTimer?.Dispose();
        // The timer only polls once a second; whether to move on is decided against nextSlideTime,
        // so a new interval needs no new timer.
        slideshowTimer = new System.Timers.Timer { AutoReset = true, Interval = 1000 };
        slideshowTimer.Elapsed += OnSlideshowTimerElapsed;
        slideshowTimer.Start();
        slideshowState = SlideshowState.Running;
        nextSlideTime = DateTime.Now.AddSeconds(slideshowInterval);
        lastPointerMoveTime = DateTime.Now;
        ViewModel.SlideshowPanelVisibility = Visibility.Visible;
        ViewModel.SlideshowButtonGlyph = "\uEDB4";
    }

    private void OnSlideshowTimerElapsed(object? sender, ElapsedEventArgs e)
    {
        if (isLeaving)
        {
            return;
        }
        ApplicationModel.CurrentModel.RunOnUiThread(OnSlideshowTick);
    }

    /// <summary>
    /// Once a second on the UI thread: hides the panel when the pointer has rested, and moves on
    /// when the photo's time is up. A video never moves on by time.
    /// </summary>
    private void OnSlideshowTick()
    {
        if (ViewModel.CurrentFrame.PictureFile is IVideoFile)
        {
            ViewModel.SlideshowPanelVisibility = Visibility.Collapsed;
            return;
        }
        DateTime now = DateTime.Now;
        if (ViewModel.SlideshowPanelVisibility == Visibility.Visible && !isPanelHovered
            && (now - lastPointerMoveTime).TotalSeconds >= PanelHideSeconds
            && (now - lastPanelLeaveTime).TotalSeconds >= PanelHideSeconds)
        {
            ViewModel.SlideshowPanelVisibility = Visibility.Collapsed;
        }
        if (now > nextSlideTime)
        {
            nextSlideTime = now.AddSeconds(slideshowInterval);
            if (slideshowState == SlideshowState.Running)
            {
                SlideshowForward();
            }
        }
    }

    private void SetSlideshowInterval(int seconds)
    {
        slideshowInterval = seconds;
        uCoreServices.DataContext.Instance.Slideshow_Delay = seconds;
        nextSlideTime = DateTime.Now.AddSeconds(seconds);
    }

    /// <summary>A step by hand gives the new photo the whole interval.</summary>
    private void Step(MoveToPosition direction)
    {
        MoveToPosition(direction, false);
        nextSlideTime = DateTime.Now.AddSeconds(slideshowInterval);
    }

    // The steps decode the next photo, so they run off the UI thread.
    private void SlideshowForward() => Task.Run(() => Step(uPhoto.Controls.MoveToPosition.Forward));

    private void SlideshowBackward() => Task.Run(() => Step(uPhoto.Controls.MoveToPosition.Backward));

    private void SlideshowBegin() => Task.Run(() => Step(uPhoto.Controls.MoveToPosition.Home));

    /// <summary>Pausing only stops the moving on; the panel still shows and hides.</summary>
    private void SlideshowStartPause()
    {
        if (slideshowState == SlideshowState.Running)
        {
            slideshowState = SlideshowState.Paused;
            ViewModel.SlideshowButtonGlyph = "\uEDB5";
            return;
        }
        slideshowState = SlideshowState.Running;
        nextSlideTime = DateTime.Now.AddSeconds(slideshowInterval);
        ViewModel.SlideshowButtonGlyph = "\uEDB4";
    }

    /// <summary>Stops the slideshow and goes back to the screen it was started from.</summary>
    private void SlideshowExit()
    {
        slideshowTimer?.Stop();
        slideshowTimer?.Dispose();
        slideshowTimer = null;
        slideshowState = SlideshowState.None;
        StopPlayback();
        Messages.Instance.Publish(new NavigationGoBack());
    }

    /// <summary>
    /// Moves to the next or previous photo of the screen, or to its first or last. False when
    /// there is no photo shown or a step would go past either end.
    /// </summary>
    internal bool MoveToPosition(MoveToPosition direction, bool noDecode)
    {
        ThumbInfo? current = uCoreServices.DataContext.Instance.CurrentFrame;
        var thumbs = uCoreServices.DataContext.Instance.CurrentState.Thumbs;
        if (current == null)
        {
            return false;
        }
        if ((direction == uPhoto.Controls.MoveToPosition.Forward && current.Index == thumbs.Count - 1)
            || (direction == uPhoto.Controls.MoveToPosition.Backward && current.Index == 0))
        {
            return false;
        }
        int index = direction switch
        {
            uPhoto.Controls.MoveToPosition.Forward => current.Index + 1,
            uPhoto.Controls.MoveToPosition.Backward => current.Index - 1,
            uPhoto.Controls.MoveToPosition.Home => 0,
            _ => thumbs.Count - 1,
        };
        ThumbInfo? next = thumbs.FirstOrDefault(t => t.Index == index);
        if (next == null)
        {
            return true;
        }
        ShowFrame(next, noDecode);
        uCoreServices.DataContext.Instance.CurrentState.Selection.SetContent(new[] { next });
        return true;
    }

    /// <summary>
    /// Makes thumb the photo shown: the old frame is let go, a picture is decoded (unless noDecode,
    /// which leaves its thumbnail), a video is played.
    /// </summary>
    private void ShowFrame(ThumbInfo? thumb, bool noDecode)
    {
        if (thumb == null)
        {
            return;
        }
        uCoreServices.DataContext.Instance.CurrentFrame = thumb;
        OrthoState oldFrame = ViewModel.CurrentFrame;
        var frame = new OrthoState { Thumbnail = thumb, OrthoScaleMode = OrthoScaleMode.ScaleUpThumbnail };
        ViewModel.CurrentFrame = frame;
        oldFrame.Dispose();
        ApplicationModel.CurrentModel.RunOnUiThread(StopPlayback);

        IThumbObject item = thumb.DBObject is uStorage.ViewModel.FaceViewModel face ? face.File : thumb.DBObject;
        frame.PictureFile = item as IPictureFile;
        if (frame.PictureFile == null || !frame.PictureFile.TestPictureStreamExists(false))
        {
            frame.FileErrorKind = FileError.FileIsAbsent;
        }
        else if (item is IVideoFile)
        {
            ApplicationModel.CurrentModel.RunOnUiThread(() => StartPlayback(frame.PictureFile));
        }
        else if (!noDecode)
        {
            frame.Ortho_DecodeAndTexture(frame, this, false);
        }
        ApplicationModel.CurrentModel.RunOnUiThread(() =>
        {
            FileIsCorruptedPanel.Visibility = frame.FileErrorKind == FileError.FileIsCorrupted ? Visibility.Visible : Visibility.Collapsed;
            Refresh();
        });
    }

    private void StartPlayback(IPictureFile video)
    {
        mediaPlayer = new Windows.Media.Playback.MediaPlayer { Source = MediaSource.CreateFromUri(new Uri(video.GetFullFileName())), AutoPlay = true };
        mediaPlayer.MediaEnded += (sender, args) => ApplicationModel.CurrentModel.RunOnUiThread(SlideshowForward);
        MediaPlayer.SetMediaPlayer(mediaPlayer);
        MediaPlayer.Visibility = Visibility.Visible;
        ViewModel.MediaPlayerGridVisibility = Visibility.Visible;
    }

    private void StopPlayback()
    {
        if (mediaPlayer != null)
        {
            mediaPlayer.Pause();
            mediaPlayer.Dispose();
            mediaPlayer = null;
        }
        MediaPlayer.Source = null;
        MediaPlayer.Visibility = Visibility.Collapsed;
        ViewModel.MediaPlayerGridVisibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Draws the photo: its tiles once decoded (the textures are made here, on the drawing
    /// thread, and the photo fitted again now that its size is known), its thumbnail until then.
    /// </summary>
    private void DrawContent(CanvasTextRenderer renderer, ImageViewModel m)
    {
        CanvasDrawingSession ds = renderer.drawingSession;
        ds.Clear(m.BackgroundColor);
        OrthoState frame = m.CurrentFrame;
        if (frame.OrthoPhase == OrthoPhase.Decoded)
        {
            frame.Ortho_MakeTextures(frame, this);
            ArrangeContent(m, Convert.ToInt32(GetViewWidth()), Convert.ToInt32(GetViewHeight()), false);
        }
        if (frame.OrthoPhase == OrthoPhase.Ready && frame.moImageArray != null)
        {
            for (int col = 0; col < frame.ColumnCount; col++)
            {
                for (int row = 0; row < frame.RowCount; row++)
                {
                    CanvasBitmap? tile = frame.moImageArray[col, row].Image?.Bitmap;
                    if (tile == null)
                    {
                        continue;
                    }
                    var dest = new Windows.Foundation.Rect(m.Shift.X + col * m.BlockSize, m.Shift.Y + row * m.BlockSize, m.BlockSize, m.BlockSize);
                    ds.DrawImage(tile, dest, tile.Bounds);
                }
            }
            return;
        }
        CanvasBitmap? thumbnail = frame.Thumbnail?.glImage?.Bitmap;
        if (thumbnail != null)
        {
            Rectangle source = frame.Thumbnail!.TextureBoundRectangle;
            int width = Convert.ToInt32(GetViewWidth());
            int height = Convert.ToInt32(GetViewHeight());
            double scale = Math.Min((double)width / Math.Max(1, source.Width), (double)height / Math.Max(1, source.Height));
            var dest = new Windows.Foundation.Rect((width - source.Width * scale) / 2, (height - source.Height * scale) / 2, source.Width * scale, source.Height * scale);
            ds.DrawImage(thumbnail, dest, new Windows.Foundation.Rect(source.X, source.Y, source.Width, source.Height));
        }
    }

    private void OnToolbarToggleFilmstrip(ToolbarToggleFilmstrip e)
    {
        ApplicationModel.CurrentModel.RunOnUiThread(() => ArrangeContent(ViewModel, Convert.ToInt32(GetViewWidth()), Convert.ToInt32(GetViewHeight()), false));
    }

    private void OnRenderCurrentFrame(Ortho_RenderCurrentFrame e) => Refresh();

    private void OnThumbnailsViewOptionsRefresh(ThumbnailsViewOptionsRefresh e) => Refresh();

    private void OnTransportControlClicked(object? sender, string e)
    {
        switch (e)
        {
            case "exit":
                SlideshowExit();
                break;
            case "next":
                SlideshowForward();
                break;
            case "prev":
                SlideshowBackward();
                break;
        }
    }

    private void OnSlideshowPanelPointerEntered(object sender, PointerRoutedEventArgs e)
    {
        isPanelHovered = true;
    }

    private void OnSlideshowPanelPointerExited(object sender, PointerRoutedEventArgs e)
    {
        isPanelHovered = false;
        lastPanelLeaveTime = DateTime.Now;
    }

    /// <summary>Any pointer move brings the control panel back.</summary>
    private void OnSwapChainPointerMoved(object sender, PointerRoutedEventArgs e)
    {
        lastPointerMoveTime = DateTime.Now;
        ViewModel.SlideshowPanelVisibility = Visibility.Visible;
    }

    private void OnSwapChainPointerExited(object sender, PointerRoutedEventArgs e)
    {
        ViewModel.moMouseCurrentPoint = new Point(-1, -1);
    }

    private void OnSwapChainPointerPressed(object sender, PointerRoutedEventArgs e)
    {
        lastPointerMoveTime = DateTime.Now;
    }

    private void OnSwapChainPointerReleased(object sender, PointerRoutedEventArgs e)
    {
    }

    /// <summary>The wheel steps back (turned away) or on (turned toward the user).</summary>
    private void OnSwapChainPointerWheelChanged(object sender, PointerRoutedEventArgs e)
    {
        int delta = e.GetCurrentPoint(null).Properties.MouseWheelDelta;
        if (delta > 0)
        {
            SlideshowBackward();
        }
        else
        {
            SlideshowForward();
        }
    }

    /// <summary>A tap on the left half of the view steps back, on the right half on.</summary>
    private void OnSwapChainTapped(object sender, TappedRoutedEventArgs e)
    {
        double x = e.GetPosition(this).X;
        if (x < ActualWidth / 2)
        {
            SlideshowBackward();
        }
        else
        {
            SlideshowForward();
        }
    }

    void IKeyEventReceiver.PreviewKeyDown(object sender, VirtualKey key)
    {
    }

    void IKeyEventReceiver.PreviewKeyUp(object sender, VirtualKey key)
    {
        switch (key)
        {
            case VirtualKey.Escape:
                SlideshowExit();
                break;
            case VirtualKey.Space:
                SlideshowStartPause();
                break;
            case VirtualKey.Left:
            case VirtualKey.Up:
            case VirtualKey.PageUp:
                SlideshowBackward();
                break;
            case VirtualKey.Right:
            case VirtualKey.Down:
            case VirtualKey.PageDown:
                SlideshowForward();
                break;
            case VirtualKey.Home:
                SlideshowBegin();
                break;
        }
    }
}
