/*
 * Shows one picture or video from the current thumbnail set inside a swap-chain host, with zoom,
 * pan, keyboard, wheel and click navigation, face-box editing and a timed slideshow. All layout
 * state (Scale, BlockSize, NormalizedSize, CurrentImageSize, Shift) lives on the ImageViewModel.
 * Three OnSizeChanged overloads compute it for fit, actual size and stepped zoom, and
 * OnDrawContent reads it to draw tiles or a scaled thumbnail, then face boxes and a zoom label.
 * Navigation goes through OrthoMove, DisplayVoidImage and OrthoShowImage, which install a fresh
 * OrthoState and then re-layout and refresh on the UI thread. Handlers attached in OnLoad are
 * detached in NavigatingFrom, and SlideshowRun starts a one-second timer whose ticks decide on the
 * UI thread when to advance.
 */
#region

using GraphicProcessor;
using Im=Calretec.BusinessLogic;
using Microsoft.UI.Xaml.Input;
using Calretec.BusinessLogic;
using Calretec.BusinessLogic.OrthoView;
using Calretec.Models;
using Calretec.Platform.Win;
using Calretec.UI.UIBlocks;
using Calretec.ViewModels;
using Calretec.WinUI;
using Calretec.WinUI.Infrastructure;
using Calretec.WinUI.ViewModels;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using uCoreServices;
using uCoreServices.Interfaces;
using static uCoreServices.Settings;
using uPhoto;
using static uPhoto.TR;
using uStorage;
using uStorage.Data;
using static uStorage.DB;
using uStorage.ViewModel;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using System.Numerics;
using System.Timers;
using Windows.Foundation;
using Windows.System;
using MouseEventArgs=System.Windows.Forms.MouseEventArgs;
using Point=System.Drawing.Point;
using Size=System.Drawing.Size;
using Timer=System.Timers.Timer;
using ImageView=Calretec.WinUI.ImageView;
using Rect=Windows.Foundation.Rect;

#endregion

namespace uPhoto.Controls
{

  /// <summary>
  /// Holds no layout fields of its own: every method reads and writes the shared ImageViewModel, so
  /// drawing, hit testing and input handling all see the same Shift, Scale and CurrentImageSize.
  /// Key presses arrive through the IKeyEventReceiver preview methods rather than through XAML key
  /// events.
  /// </summary>
  public class OrthoViewGL:ImageView,IKeyEventReceiver,IImageView,INavigationCallbacks
  {

    #region Control/Destroy
    /// <summary>
    /// Every resize of the control goes through the fit layout with contorlDraw false. A picture
    /// smaller than the view is then shown at 1:1 and centered, not stretched.
    /// </summary>
    public OrthoViewGL(ImageViewModel m):base(m)
    {

      SizeChanged+=new SizeChangedEventHandler(OnSizeChanged);
    }

    #endregion



    #region Propertyes
    /// <summary>
    /// Physical pixel height of the host: the DIP size times RasterizationScale, for example 600
    /// DIP at scale 1.5 gives 900. Layout, centering and hit testing all work in these pixels,
    /// matching pointer positions converted by ToDrawingPoint.
    /// </summary>
    public int PixelsHeight
    {
      get { return Convert.ToInt32(XamlRoot.RasterizationScale*SwapChainHost.ActualHeight); }
    }

    /// <summary>
    /// Physical pixel width, derived the same way as PixelsHeight. For example, 1280 DIP at scale
    /// 1.25 gives 1600.
    /// </summary>
    public int PixelsWidth
    {
      get { return Convert.ToInt32(XamlRoot.RasterizationScale*SwapChainHost.ActualWidth); }
    }


    #endregion

    #region ImageView methods


    /// <summary>
    /// Fit-to-window and the zoom steps go through the same layout code as the keys. ZoomIn
    /// passes +1, which makes the image bigger.
    /// </summary>
    public void Zoom(ZoomCommand zoom)
    {
      switch (zoom)
      {

        // Actual size uses the three-argument overload: scale 1 and the frame centered, so a frame
        // larger than the view gets a negative shift and is cropped on every side.
        case ZoomCommand.ActualSize:
          OnSizeChanged(ViewModel,Convert.ToInt32(PixelsHeight),Convert.ToInt32(PixelsWidth));
          break;

        // Fit uses the four-argument overload with false. That overload itself falls back to 1:1
        // when the frame is smaller than the view in both axes.
        case ZoomCommand.FitToWindow:
          OnSizeChanged(ViewModel,Convert.ToInt32(PixelsHeight),Convert.ToInt32(PixelsWidth),false);
          break;
        case ZoomCommand.ZoomIn:
          // The zoom anchor is the middle of the view, so the image point under the view center
          // stays put while the block size changes.
          OnSizeChanged(ViewModel,new Point(Convert.ToInt32(PixelsWidth/2),Convert.ToInt32(PixelsHeight/2)),1);
          break;
        case ZoomCommand.ZoomOut:
          OnSizeChanged(ViewModel,new Point(Convert.ToInt32(PixelsWidth/2),Convert.ToInt32(PixelsHeight/2)),-1);
          break;
      }
    }


    #endregion



    #region Events




    /// <summary>
    /// Pointer handlers go on SwapChainHost, not on the control itself. Message subscriptions go
    /// into Subscriptions, which NavigatingFrom clears along with the handlers.
    /// </summary>
    public override void OnLoad(RoutedEventArgs e)
    {
  
      SwapChainHost.PointerPressed+=new PointerEventHandler(OnMouseDown);
      SwapChainHost.PointerReleased+=new PointerEventHandler(OnMouseUp);
      SwapChainHost.PointerWheelChanged+=new PointerEventHandler(OnMouseWheel);
      SwapChainHost.PointerExited+=new PointerEventHandler(OnMouseLeave);
      SwapChainHost.PointerMoved+=new PointerEventHandler(OnMouseMove);
      SwapChainHost.Tapped+=new TappedEventHandler(OnClick);

      VideoDurationTitle.Text=StringLookup.Get(1614621365);
      FileIsCorruptedPanel.Message=Thumbview.this_file_is_corrupted_and_can_not_be_read??string.Empty;
      Subscriptions.Add(Im.Messages.Instance.Observe<Im.ToolbarToggleFilmstrip>().
          Subscribe(OnToolbarToggleFilmstrip));
      // Throttle passes only the last render request of a burst once 100 ms pass with no newer
      // one. ObserveOnDispatcher then moves it to the UI thread, because OrthoShowImage replaces
      // CurrentFrame and starts a decode.
      Subscriptions.Add(Im.Messages.Instance.Observe<Im.Ortho_RenderCurrentFrame>().
          Throttle(TimeSpan.FromMilliseconds(100)).
          ObserveOnDispatcher().
          Subscribe(OnOrtho_RenderCurrentFrame));
      Subscriptions.Add(Im.Messages.Instance.Observe<Im.ThumbnailsViewOptionsRefresh>().
          ObserveOnDispatcher().
          Subscribe(OnThumbnailsViewOptionsRefresh));
      Subscriptions.Add(Im.Messages.Instance.Observe<Im.Zoom>().
          ObserveOnDispatcher().
          Subscribe(message => Zoom(message.zoom)));

      // Slideshow commands raised on the view model are routed to this control's slideshow
      // methods, which share the timer and countdown fields below.
      ViewModel.OnSlideshowBackward=SlideshowBackward;
      ViewModel.OnSlideshowBegin=SlideshowBegin;
      ViewModel.OnSlideshowExit=SlideshowExit;
      ViewModel.OnSlideshowForward=SlideshowForward;
      ViewModel.OnSlideshowInterval=SlideshowInterval;
      ViewModel.OnSlideshowStartPause=SlideshowStartPause;
      SlideshowPanel.PointerExited+=new PointerEventHandler(OnSlideshowPanelMouseLeave);
      SlideshowPanel.PointerEntered+=new PointerEventHandler(SlideshowPanelMouseEnter);
      // When a video ends, MediaEnded may advance the slideshow. _slideshowTimer_TimerReset never
      // advances while a video is the current frame, so this event is what moves a slideshow past
      // a video.
      MediaPlayer.MediaPlayer.MediaEnded+=new TypedEventHandler<Windows.Media.Playback.MediaPlayer,object>(OnMediaPlayer_MediaEnded);
      (MediaPlayer.TransportControls as MyTransportControls).ControlClicked+=new EventHandler<string>(OnTransportControlsClickedEvent);

    }

    /// <summary>
    /// Matches the exact strings exit, next and prev with case-sensitive string.Equals. Any other
    /// value from the transport controls is ignored.
    /// </summary>
    void OnTransportControlsClickedEvent(object sender,string e)
    {
      if (e.Equals("exit"))
      {
        SlideshowExit();
        return;
      }

      if (e.Equals("next"))
      {
        SlideshowForward();
        return;
      }

      if (e.Equals("prev"))
      {
        SlideshowBackward();
      }
    }




    /// <summary>
    /// The end of a video moves to the next item only in slideshow mode. In other modes the event
    /// has no effect here.
    /// </summary>
    void OnMediaPlayer_MediaEnded(Windows.Media.Playback.MediaPlayer sender,object args)
    {
      if (ViewModel.OrthoMainMode == ImageViewMode.Slideshow)
      {
        SlideshowForward();
      }
    }

    /// <summary>
    /// A filmstrip toggle changes the height left for the picture, so it goes through the
    /// parameterless OnSizeChanged, which resizes the film row and then re-lays out.
    /// </summary>
    private void OnToolbarToggleFilmstrip(Im.ToolbarToggleFilmstrip e) => OnSizeChanged();

    /// <summary>
    /// Redisplays the shared DataContext's current frame with noDecode false, so the picture is
    /// decoded again rather than shown as a scaled thumbnail.
    /// </summary>
    private void OnOrtho_RenderCurrentFrame(Im.Ortho_RenderCurrentFrame e)
    {
      OrthoShowImage(uCoreServices.DataContext.Instance.CurrentFrame,false,false);
    }

    /// <summary>
    /// Re-reads the face-box setting and repaints. Unlike OrthoShowImage, this does not limit
    /// ShowFaces to single-image mode.
    /// </summary>
    private void OnThumbnailsViewOptionsRefresh(Im.ThumbnailsViewOptionsRefresh e)
    {
      ViewModel.DrawFlags.ShowFaces=uCoreServices.Settings.ProjectSettings.ViewAndSorting.FaceBoxes;
      Refresh();
    }


    /// <summary>
    /// The XAML SizeChanged handler. It ignores the event data and re-fits using the host's current
    /// physical size.
    /// </summary>
    private void OnSizeChanged(object s,Microsoft.UI.Xaml.SizeChangedEventArgs e)
    {
      OnSizeChanged(ViewModel,Convert.ToInt32(PixelsHeight),Convert.ToInt32(PixelsWidth),false);
    }


    /// <summary>
    /// Stores filmstrip visibility in project settings and sets the film row to Auto or 0 px. The
    /// re-layout is not done in this call: a background task waits 50 ms and then runs it on the UI
    /// thread, so PixelsHeight is read after the row change.
    /// </summary>
    private void OnSizeChanged()
    {
      uCoreServices.Settings.ProjectSettings.ThumbViewer.Stripe_Visibility=Calretec.Models.ApplicationModel.CurrentModel.Toolbar.ViewModel.Filmstrip;
      ViewModel.View.FilmRow.Height=Calretec.Models.ApplicationModel.CurrentModel.Toolbar.ViewModel.Filmstrip? GridLength.Auto:new GridLength(0,GridUnitType.Pixel);
      Task.Run(OnNavigatingTo_AfterNavigatingToTask);
    }

    #endregion

    #region Public methodes

    /// <summary>
    /// Leaves face renaming and viewing. Clearing Overlay1 removes any person dropdown, the
    /// sub-mode returns to Viewport, and VideoEndEvent is raised only in single-image mode.
    /// </summary>
    public void ExitImageViewing()
    {
      Overlay1.Children.Clear();
      ViewModel.OrthoSubMode=OrthoViewMode.Viewport;
      if (ViewModel.OrthoMainMode==ImageViewMode.SingleImage)
      {
        Immation.VideoEndEvent.Invoke();
      }


    }



    #endregion


    /// <summary>
    /// Fills the filmstrip on the UI thread and scrolls it to the first selected thumb. The
    /// selected picture is then decoded on a background task through DisplaySelectedImage, so
    /// decoding does not hold up the UI thread.
    /// </summary>
    public override void NavigatingTo()
    {
      ApplicationModel.CurrentModel.RunOnUiThread(InitializeFilmstrip);
      Im.Messages.Instance.Publish<Im.FilmstripScrollTo>(new Im.FilmstripScrollTo(ViewModel.State.Selection.FirstOrDefault(),false));
      Task.Run(DisplaySelectedImage);

    }
    
    /// <summary>
    /// Runs after navigation completes, when the host has a size, so the fit layout and repaint use
    /// real pixel dimensions.
    /// </summary>
    public override void NavigatedTo()
    {
      OnSizeChanged(ViewModel,Convert.ToInt32(PixelsHeight),Convert.ToInt32(PixelsWidth),false);
      Refresh();
    }

    /// <summary>
    /// Undoes OnLoad. Removing with new delegate instances works because delegate equality compares
    /// the target object and the method, not the instance.
    /// </summary>
    public override void NavigatingFrom()
    {
      Subscriptions.Clear();
      MediaPlayer.MediaPlayer.MediaEnded-=new TypedEventHandler<Windows.Media.Playback.MediaPlayer,object>(OnMediaPlayer_MediaEnded);
      (MediaPlayer.TransportControls as MyTransportControls).ControlClicked-=new EventHandler<string>(OnTransportControlsClickedEvent);
      SwapChainHost.PointerPressed-=new PointerEventHandler(OnMouseDown);
      SwapChainHost.PointerReleased-=new PointerEventHandler(OnMouseUp);
      SwapChainHost.PointerWheelChanged-=new PointerEventHandler(OnMouseWheel);
      SwapChainHost.PointerExited-=new PointerEventHandler(OnMouseLeave);
      SwapChainHost.PointerMoved-=new PointerEventHandler(OnMouseMove);
      SwapChainHost.Tapped-=new TappedEventHandler(OnClick);

      SlideshowPanel.PointerExited-=new PointerEventHandler(OnSlideshowPanelMouseLeave);
      SlideshowPanel.PointerEntered-=new PointerEventHandler(SlideshowPanelMouseEnter);
    }

    #region Public methodes


    /// <summary>
    /// Finds the thumb whose DBObject is the same object reference as image. If none is in the
    /// current thumb set, nothing happens. The selection is not changed.
    /// </summary>
    public void DisplayExistingImage(IThumbObject image)
    {
      var oldThumb=uCoreServices.DataContext.Instance.CurrentState.Thumbs.
          Where(c => c.DBObject==image).
          FirstOrDefault();
      if (oldThumb!=null)
      {
        Ortho_DisplayNewImage(oldThumb,false);
      }
    }

    /// <summary>
    /// Releases device-bound resources through _device_DeviceLost, disposes the current frame, then
    /// shows and decodes the current frame again so its textures are rebuilt on the new device.
    /// </summary>
    public void DeviceLost()
    {
      _device_DeviceLost();
      DisplayVoidImage();
      OrthoShowImage(uCoreServices.DataContext.Instance.CurrentFrame,false,false);
    }


    #endregion

    #region Platform methodes

    /// <summary>
    /// Fit layout. Example: a 1920x1080 view and a 4000x3000 frame give scaleHeight 0.36 and
    /// scaleWidth 0.48, so scale 0.36, image 1440x1080, shift (240, 0).
    /// </summary>
    private void OnSizeChanged(ImageViewModel m,int height,int width,bool contorlDraw)
    {
      var bounds=new Size(width,height);
      var frameHeight=m.CurrentFrame.BitmapSize.Height;
      var frameWidth=m.CurrentFrame.BitmapSize.Width;
      // A frame with no bitmap size yet (still decoding or empty) leaves the layout unchanged
      // rather than dividing by zero.
      if (frameHeight==0||frameWidth==0)
      {
        return;
      }
      // A frame smaller than the view in both axes is not enlarged. It goes to the 1:1 overload
      // and is centered.
      if (frameHeight<height&&frameWidth<width&&!contorlDraw)
      {
        OnSizeChanged(m,bounds.Height,bounds.Width);
        return;
      }
      var scaleHeight=((double)height)/((double)frameHeight);
      var scaleWidth=((double)width)/((double)frameWidth);
      var scale=Math.Min(scaleHeight,scaleWidth);
      m.Scale=scale;
      m.NormalizedSize=new Size(frameWidth,frameHeight);
      // BlockSize is a tile's on-screen edge in pixels. DrawImage_LowMedia places tile (col,row)
      // at col*BlockSize, so BlockSize divided by OrthoQuadSize must equal Scale. The stepped zoom
      // relies on this when it derives newScale from blockNew.
      m.BlockSize=Convert.ToInt32(BasicConstant.OrthoQuadSize*scale);
      m.CurrentImageSize=new Size(Convert.ToInt32(m.NormalizedSize.Width*scale),Convert.ToInt32(m.NormalizedSize.Height*scale));

      // Centers the scaled image. X uses integer division of the rounded width, and Y divides the
      // unrounded height by 2.0, so each axis can differ by a pixel of rounding.
      var t=new Point(Convert.ToInt32((width-m.CurrentImageSize.Width)/2),Convert.ToInt32((height-scale*frameHeight)/2.0));
      m.SetShift(t.X,t.Y);
    }

    /// <summary>
    /// Actual-size layout: scale 1 and tiles at their native OrthoQuadSize. Example: an 800x600
    /// frame in a 1920x1080 view gets shift (560, 240), and a 4000x3000 frame gets (-1040, -960),
    /// cropping evenly on each side. There is no zero-size check here.
    /// </summary>
    private void OnSizeChanged(ImageViewModel m,int height,int width)
    {
      var frameHeight=m.CurrentFrame.BitmapSize.Height;
      var frameWidth=m.CurrentFrame.BitmapSize.Width;

      m.Scale=1;
      m.NormalizedSize=new Size(frameWidth,frameHeight);
      m.CurrentImageSize=new Size(frameWidth,frameHeight);
      m.BlockSize=BasicConstant.OrthoQuadSize;
      var t=new Point(Convert.ToInt32((width-frameWidth)/2),Convert.ToInt32((height-frameHeight)/2));
      m.SetShift(t.X,t.Y);

    }

    #endregion

    #region Renderer

    /// <summary>
    /// Does nothing when no frame is current. Otherwise it passes the one-item list together with
    /// the modifier keys held at this moment to FileOperations.DeleteFiles.
    /// </summary>
    private void DeleteCurrentFile()
    {
      if (uCoreServices.DataContext.Instance.CurrentFrame!=null)
      {
        FileOperations.DeleteFiles(new List<IThumbObject>(){uCoreServices.DataContext.Instance.CurrentFrame.DBObject},GetModifierKeys());
      }
    }

    /// <summary>
    /// The media-player reset is posted to the UI thread. Pending face edits are saved against the
    /// current frame's DBObject before the frame is disposed, because the face list belongs to that
    /// file.
    /// </summary>
    internal void DisplayVoidImage()
    {
      ApplicationModel.CurrentModel.RunOnUiThread(() => 
        {
          MediaPlayer.Source=null;
          MediaPlayer.Visibility=Visibility.Collapsed;
          ViewModel.MediaPlayerGridVisibility=Visibility.Collapsed;
        });
      if (ViewModel.Faces!=null&&ViewModel.Faces.Any())
      {
        ViewModel.Faces.SaveChanges(uCoreServices.DataContext.Instance.CurrentFrame.DBObject);
      }
      ViewModel.CurrentFrame.Dispose();
    }

    /// <summary>
    /// Clears overlays and hides the absent-file, corrupted-file and video-duration panels, all on
    /// the UI thread.
    /// </summary>
    public void Ortho_DisplayVoid()
    {
      ApplicationModel.CurrentModel.RunOnUiThread( ()=>
        {
          Overlay1.Children.Clear();
          FileIsAbsentPanel.Visibility=Visibility.Collapsed;
          FileIsCorruptedPanel.Visibility=Visibility.Collapsed;
          VideoDurationCard.Visibility=Visibility.Collapsed;
        });
    }

    /// <summary>
    /// The thumbnail worker is paused by resetting PauseEvent for the whole switch, so thumbnail
    /// loading does not compete with the full decode. It resumes with Set once OrthoShowImage
    /// returns.
    /// </summary>
    public void Ortho_DisplayNewImage(ThumbInfo obj,bool updateSelection=false)
    {
      ApplicationModel.CurrentModel.ThumbnailWorker.PauseEvent.Reset();
      DisplayVoidImage();

      if (updateSelection)
      {
        // With updateSelection true, the selection becomes exactly this thumb, and the filmstrip
        // and other views follow the displayed picture.
        uCoreServices.DataContext.Instance.CurrentState.Selection.SetContent(new[] {obj});
      }

      OrthoShowImage(obj,true,false);
      ApplicationModel.CurrentModel.ThumbnailWorker.PauseEvent.Set();

    }

    private void OrthoShowImage(ThumbInfo thumb,bool contorlDraw,bool noDecode)
    {
      // The new empty OrthoState is installed before the old one is disposed, so CurrentFrame
      // never refers to a disposed frame during the swap.
      var oldFrame=ViewModel.CurrentFrame;
      ViewModel.CurrentFrame=new OrthoState();
      oldFrame.Dispose();
      // Face boxes are drawn only in single-image mode, even when the face-box setting is on.
      ViewModel.DrawFlags.ShowFaces=uCoreServices.Settings.ProjectSettings.ViewAndSorting.FaceBoxes&&ViewModel.OrthoMainMode==ImageViewMode.SingleImage;
      ViewModel.OrthoSubMode=OrthoViewMode.Viewport;

      ApplicationModel.CurrentModel.RunOnUiThread( ()=>
        {
          Immation.VideoEndEvent.Invoke();
        });
      // A face entry stands for its picture, so the face's File is what gets displayed and
      // decoded.
      var thumbObject=thumb.DBObject;
      if (thumbObject is FaceViewModel)
      {
        thumbObject=(thumbObject as FaceViewModel).File;
      }
      var pictureFile=thumbObject as IPictureFile;
      // A missing file or a non-picture object skips decoding. The frame then holds only the
      // thumbnail, and FileError.FileIsAbsent is set when the stream is absent.
      if (pictureFile!=null&&pictureFile.TestPictureStreamExists(false))
      {
        // For a video, with noDecode, only the thumbnail is scaled up. Otherwise only PictureFile
        // is set, and nothing here decodes it.
        if (thumbObject is IVideoFile)
        {
          if (noDecode)
          {
            ViewModel.CurrentFrame.OrthoScaleMode=OrthoScaleMode.ScaleUpThumbnail;
            ViewModel.CurrentFrame.PictureFile=thumbObject as IPictureFile;
            ViewModel.CurrentFrame.Thumbnail=thumb;
          }
          else
          {
            ViewModel.CurrentFrame.PictureFile=thumbObject as IPictureFile;
            ApplicationModel.CurrentModel.RunOnUiThread(()=>
            {
            });
          }
        }
        else
        {
          // Pictures are decoded and turned into textures only when noDecode is false. The faces
          // stored for a concrete PictureFile are then loaded inside a read session.
          if (!noDecode)
          {
            ViewModel.CurrentFrame.PictureFile=thumbObject as IPictureFile;
            ViewModel.CurrentFrame.Thumbnail=thumb;
            ViewModel.CurrentFrame.Ortho_DecodeAndTexture(ViewModel.CurrentFrame,this,false);
            if (thumbObject is PictureFile)
            {
              using (DBSessionRead t=new DBSessionRead())
              {
                ViewModel.FillFaces(DBInstance.Executor.Faces_Get(thumbObject as PictureFile));
              }

            }
          }
          else
          {
            // With noDecode, which is Move's default during held-key navigation, only the
            // thumbnail is shown scaled up. The full decode comes later from Ortho_DisplayNewImage
            // on key release.
            ViewModel.CurrentFrame.OrthoScaleMode=OrthoScaleMode.ScaleUpThumbnail;
            ViewModel.CurrentFrame.PictureFile=thumbObject as IPictureFile;
            ViewModel.CurrentFrame.Thumbnail=thumb;
          }
        }

      }
      else
      {
        // Non-picture objects and pictures whose stream is missing show only the thumbnail.
        ViewModel.CurrentFrame.OrthoScaleMode=OrthoScaleMode.ScaleUpThumbnail;
        ViewModel.CurrentFrame.PictureFile=thumbObject as IPictureFile;
        ViewModel.CurrentFrame.Thumbnail=thumb;

        if (thumbObject is IPictureFile&&!(thumbObject as IPictureFile).TestPictureStreamExists(false))
        {
          ViewModel.CurrentFrame.FileErrorKind=FileError.FileIsAbsent;
        }

      }

      // In slideshow mode the layout is not redone here, and the layout is left to DrawImage when
      // decoded textures are made.
      ApplicationModel.CurrentModel.RunOnUiThread(() => 
        {
          if (ViewModel.OrthoMainMode==ImageViewMode.Slideshow)
          {
            return;
          }

          OnSizeChanged(ViewModel,Convert.ToInt32(PixelsHeight),Convert.ToInt32(PixelsWidth),false);
        });
      // The repaint is queued as a separate UI call after the layout call above.
      ApplicationModel.CurrentModel.RunOnUiThread(Refresh);
    }



    /// <summary>
    /// Draws the zoom percentage, inset 8 px from the top-left, only in single-image mode. Scale is
    /// printed unrounded, so 0.36 shows as 36% and a scale of 1/3 shows many decimals.
    /// </summary>
    private void Render_Exif(CanvasTextRenderer ds)
    {
      const float tx=8f;
      if (ViewModel.OrthoMainMode==ImageViewMode.SingleImage)
      {
        ds.DrawStringOuterGlow($"{ViewModel.Scale*100}%",Typography.BodyLarge,new RectangleF(tx,tx,1000,100),CanvasHorizontalAlignment.Left,Theme.Current.TextFillColorPrimaryBrush,CanvasVerticalAlignment.Top);
      }
    }




    #region Image

    #region DrawImage


    /// <summary>
    /// Wraps the Win2D session in a CanvasTextRenderer because the drawing helpers take that
    /// wrapper.
    /// </summary>
    public override void OnDrawContent(CanvasDrawingSession ds)
    {
      var dsOff=new CanvasTextRenderer();
      dsOff.drawingSession=ds;

      DrawImage(dsOff,ViewModel);

    }

    #endregion

    #endregion

    /// <summary>
    /// Stepped zoom around center, with step +1 to enlarge or -1 to shrink. Nothing happens until a
    /// fit or actual-size layout has set NormalizedSize.
    /// </summary>
    private void OnSizeChanged(ImageViewModel m,Point center,int step)
    {
      if (m.NormalizedSize.Width==0||m.NormalizedSize.Height==0)
      {
        return;
      }
      // The block grows or shrinks by a third of itself, never below 64 or above 16536. Example:
      // BlockSize 300 with step +1 gives 300 + 99 = 399, and with step -1 gives 201.
      int blockNew=Math.Max(64,m.BlockSize+step*Convert.ToInt32(m.BlockSize*0.33));
      blockNew=Math.Min(blockNew,16536);
      // If the step would jump across OrthoQuadSize in either direction, it stops exactly there,
      // so zooming always passes through scale 1.0.
      if ((m.BlockSize<BasicConstant.OrthoQuadSize&&blockNew>BasicConstant.OrthoQuadSize)||
          (m.BlockSize>BasicConstant.OrthoQuadSize&&blockNew<BasicConstant.OrthoQuadSize))
      {
        blockNew=BasicConstant.OrthoQuadSize;
      }

      // The image's current on-screen rectangle, used to keep the zoom anchor on the picture.
      var imageRect=new Rectangle(m.Shift,new Size(Convert.ToInt32(m.Scale*m.NormalizedSize.Width),Convert.ToInt32(m.Scale*m.NormalizedSize.Height)));

      var cursor=center;

      // The anchor is clamped into the image rectangle, so zooming with the cursor outside the
      // picture anchors on the nearest edge.
      if (cursor.X<imageRect.Left)
      {
        cursor.X=imageRect.Left;
      }
      if (cursor.X>imageRect.Right)
      {
        cursor.X=imageRect.Right;
      }

      if (cursor.Y<imageRect.Top)
      {
        cursor.Y=imageRect.Top;
      }
      if (cursor.Y>imageRect.Bottom)
      {
        cursor.Y=imageRect.Bottom;
      }

      int imageCursorY=cursor.Y-m.Shift.Y;
      int imageCursorX=cursor.X-m.Shift.X;

      // The anchor's position as a fraction of the image width and height. For example, a cursor
      // 500 px into a 1000 px wide image gives 0.5.
      double scale_Old=Convert.ToDouble(imageCursorX)/(m.Scale*m.NormalizedSize.Width);
      double scale_Old_v=Convert.ToDouble(imageCursorY)/(m.Scale*m.NormalizedSize.Height);

      double newScale=Convert.ToDouble(blockNew)/BasicConstant.OrthoQuadSize;

      int newImageWidth=Convert.ToInt32(m.NormalizedSize.Width*newScale);
      int newImageHeight=Convert.ToInt32(m.NormalizedSize.Height*newScale);
      int newImageCursorX=Convert.ToInt32(scale_Old*newImageWidth);
      int newImageCursorY=Convert.ToInt32(scale_Old_v*newImageHeight);
      // The new shift puts the same fraction under the anchor. Example: shift 100, cursor 600,
      // width 1000 becomes width 1330, so newImageCursorX is 665 and the new shift X is 600 - 665
      // = -65.
      m.SetShift(cursor.X-newImageCursorX,cursor.Y-newImageCursorY);

      m.BlockSize=blockNew;
      m.CurrentImageSize=new Size(newImageWidth,newImageHeight);
      m.Scale=newScale;
      // When zooming out leaves the whole image inside the view, the image is recentered instead
      // of staying pinned to the anchor.
      if (m.CurrentImageSize.Width<=PixelsWidth&&m.CurrentImageSize.Height<=PixelsHeight)
      {
        if (step<0)
        {
          m.SetShift((Convert.ToInt32(PixelsWidth)-m.CurrentImageSize.Width)/2,(Convert.ToInt32(PixelsHeight)-m.CurrentImageSize.Height)/2);
        }
      }

      Refresh();
    }





    /// <summary>
    /// Draws the decoded tiles. Each tile texture is scaled into a BlockSize square at its column
    /// and row, offset by the shift. Faces are painted on top only in Normal scale mode.
    /// </summary>
    private void DrawImage_LowMedia(CanvasTextRenderer ds,ImageViewModel m)
    {
      // Tiles exist only once the frame reaches Ready. Before that, nothing is drawn here.
      if (m.CurrentFrame.OrthoPhase!=OrthoPhase.Ready)
      {
        return;
      }
      // The session transform is saved and restored around the sprite batch, so later face and
      // label drawing uses untouched coordinates.
      var t=ds.drawingSession.Transform;
      using (var s=ds.drawingSession.CreateSpriteBatch())
      {
        for (int col=0;col<m.CurrentFrame.ColumnCount;col++)
        {
          for (int row=0;row<m.CurrentFrame.RowCount;row++)
          {
            var destRect=new Rectangle(col*m.BlockSize,row*m.BlockSize,m.BlockSize,m.BlockSize);

            destRect.Offset(m.Shift.X,m.Shift.Y);
            float imgWidth=m.CurrentFrame.moImageArray[col,row].Image.Bitmap.SizeInPixels.Width;
            float imgHeight=m.CurrentFrame.moImageArray[col,row].Image.Bitmap.SizeInPixels.Height;
            var pCentr=new Vector2(imgWidth/2.0f,imgHeight/2.0f);
            // Moves the tile bitmap's center to the origin, scales each axis independently to fill
            // the BlockSize square, then moves it to the center of its destination square.
            Matrix3x2 matr=Matrix3x2.CreateTranslation(-pCentr.X,-pCentr.Y)*
                Matrix3x2.CreateScale(destRect.Width/imgWidth,destRect.Height/imgHeight)*
                Matrix3x2.CreateTranslation(destRect.X+destRect.Width/2,destRect.Y+destRect.Height/2);
            s.Draw(m.CurrentFrame.moImageArray[col,row].Image.Bitmap,matr);
          }
        }
      }
      ds.drawingSession.Transform=t;
      if (m.CurrentFrame.OrthoScaleMode==OrthoScaleMode.Normal)
      {
        PaintFaces(ds,m);
      }

    }

    /// <summary>
    /// The background is cleared first. Tiles are drawn only for a Normal-mode frame that is Ready,
    /// and every other state falls back to the thumbnail. The zoom label is drawn last, on top.
    /// </summary>
    private void DrawImage(CanvasTextRenderer ds,ImageViewModel m)
    {
      ds.drawingSession.Clear(ViewModel.BackgroundColor);
      if (m.CurrentFrame.OrthoScaleMode==OrthoScaleMode.Normal&&m.CurrentFrame.OrthoPhase==OrthoPhase.Ready)
      {
        DrawImage_LowMedia(ds,m);
      }
      else
      {
        // A frame that finished decoding gets its textures on the first draw that sees it. It is
        // then re-fitted to the view and drawn as tiles in the same pass.
        if (m.CurrentFrame.OrthoPhase==OrthoPhase.Decoded)
        {
          try
          {
            
            m.CurrentFrame.Ortho_MakeTextures(m.CurrentFrame,this);
            OnSizeChanged(m,Convert.ToInt32(PixelsHeight),Convert.ToInt32(PixelsWidth),false);
            DrawImage_LowMedia(ds,m);
          }
          catch (AccessViolationException)
          {
            CreateAndDrawThumbWhenNotReady(ds,m,m.CurrentFrame.Thumbnail);
          }
          
        }
        else {
        
          CreateAndDrawThumbWhenNotReady(ds,m,m.CurrentFrame.Thumbnail);
        }
      }
      Render_Exif(ds);
    }

    /// <summary>
    /// Draws the stored thumbnail centered in the view at a size derived from the original picture.
    /// It returns early when there is no thumbnail.
    /// </summary>
    private void CreateAndDrawThumbWhenNotReady(CanvasTextRenderer ds,ImageViewModel m,ThumbInfo thumbInfo)
    {

      if (thumbInfo==null)
      {
        return;
      }
      var thumbSource=thumbInfo.DBObject;
      if (thumbSource is FaceViewModel)
      {
        thumbSource=(thumbSource as FaceViewModel).File;
      }
      int c_Width=Convert.ToInt32(PixelsWidth);
      int c_Height=Convert.ToInt32(PixelsHeight);
      int originalWidth=BasicConstant.ThumbnailSize;
      int originalHeight=BasicConstant.ThumbnailSize;
      double originalScaleW=1;
      double originalScaleH=1;


      // For a PictureFile, EXIF orientations 6 and 8 (the 90-degree rotations) swap width and
      // height. A missing dimension counts as 256, and the scale fits the original inside the
      // view.
      if (thumbSource is PictureFile)
      {
        var t=(PictureFile)thumbSource;
        originalWidth=(t.MetaDataArray.EXIF_Orientation==6||t.MetaDataArray.EXIF_Orientation==8)?t.MetaDataArray.Height:t.MetaDataArray.Width;
        originalHeight=(t.MetaDataArray.EXIF_Orientation==6||t.MetaDataArray.EXIF_Orientation==8)?t.MetaDataArray.Width:t.MetaDataArray.Height;
        if (originalWidth==0)
        {
          originalWidth=256;
        }
        if (originalHeight==0)
        {
          originalHeight=256;
        }
        originalScaleW=(double)(c_Width)/(double)(originalWidth);
        originalScaleH=(double)(c_Height)/(double)(originalHeight);
      }



      // Objects that are not a PictureFile keep scale 1, so they are drawn at ThumbnailSize.
      double scale=Math.Min(originalScaleH,originalScaleW);
      int pictW=Convert.ToInt32(originalWidth*scale);
      int pictH=Convert.ToInt32(originalHeight*scale);

      // Originals no larger than VisibleThumbSize are drawn at the texture's own bounds. Originals
      // that fit inside the view are drawn at native size rather than scaled up, and videos count
      // as a ThumbnailSize square.
      if (thumbSource is IPictureFile)
      {
        var originalSize=thumbSource is IVideoFile? new Size(BasicConstant.ThumbnailSize,BasicConstant.ThumbnailSize):new Size(originalWidth,originalHeight);
        if (originalSize.Width<=BasicConstant.VisibleThumbSize&&originalSize.Height<=BasicConstant.VisibleThumbSize)
        {
          pictW=thumbInfo.TextureBoundRectangle.Width;
          pictH=thumbInfo.TextureBoundRectangle.Height;
        }else {
          if (originalSize.Width<=c_Width&&originalSize.Height<=c_Height)
          {
            pictW=originalSize.Width;
            pictH=originalSize.Height;
          }
        }
      }
      int leftPos=(c_Width-pictW)/2;
      int topPos=(c_Height-pictH)/2;
      // Makes sure the thumb's glImage is loaded before it is drawn.
      ImageViewUtils.LoadThumbImageItem(ViewModel.DrawFlags,BasicConstant.ThumbnailSize,thumbInfo,true);

      GLGDIPlus.GLImage img=thumbInfo.glImage;
      // For a face entry, a separate thumb is built and loaded for the underlying file, so the
      // whole picture is drawn rather than the face thumbnail.
      if (thumbInfo.DBObject is FaceViewModel) {
        var t=ThumbInfo.CreateThumbInfoEmpty(thumbSource,true);
        ImageViewUtils.LoadThumbImageItem(ViewModel.DrawFlags,BasicConstant.ThumbnailSize,t,false,false);
        ImageViewUtils.LoadThumbImageItem(ViewModel.DrawFlags,BasicConstant.ThumbnailSize,t,false);
        img=t.glImage;
      }
      // The source rectangle is the thumbnail's TextureBoundRectangle, and the destination is the
      // centered rectangle computed above.
      ds.drawingSession.DrawImage(img.Bitmap,new Rectangle(leftPos,topPos,pictW,pictH).Rect(),thumbInfo.TextureBoundRectangle.Rect());

    }


    /// <summary>
    /// Key previews forwarded by the host go straight to the control's key-down logic.
    /// </summary>
    void IKeyEventReceiver.PreviewKeyDown(object o,VirtualKey key)
    {
      OrthoViewGL_KeyDown(o,key);
    }

    void IKeyEventReceiver.PreviewKeyUp(object o,VirtualKey key)
    {
      OrthoViewGL_KeyUp(o,key);
    }


    /// <summary>
    /// Converts the single face to a GLRect with the current layout. The flags make PaintFaces draw
    /// it highlighted with close and resize grips, and mark it new and unsaved. ShowFaces is forced
    /// on so it is visible at once.
    /// </summary>
    public void AddNewFace(FaceViewModel model)
    {
      List<FaceViewModel> static_face=new List<FaceViewModel>(1){model};
      var newFace=ImageViewModel.FacesToRectangles(static_face,ViewModel).First();
      newFace.Dirty=true;
      newFace.New=true;
      newFace.Accent=true;
      newFace.Visible=true;
      newFace.Editable=true;
      ViewModel.Faces.Add(newFace);
      ViewModel.DrawFlags.ShowFaces=true;
      Refresh();
    }

    /// <summary>
    /// The face is marked Deleted and saved while it is still in the collection, then the info
    /// panel is told and the face is removed from the list.
    /// </summary>
    private void RemoveFace(GLRect face)
    {
      face.Deleted=true;
      face.Dirty=true;
      face.Visible=false;
      ViewModel.Faces.SaveChanges(uCoreServices.DataContext.Instance.CurrentFrame.DBObject);
      ApplicationModel.CurrentModel.InfoPanelViewModel.FaceRemove(face.ViewModel);
      ViewModel.Faces.Remove(face);
    }

    /// <summary>
    /// Matches by the underlying Face object. It does nothing if there are no faces or no match.
    /// </summary>
    public void RemoveFace(FaceViewModel face)
    {
      GLRect t=ViewModel?.Faces?.FirstOrDefault(facev => facev.ViewModel.Face==face.Face);
      if (t!=null)
      {
        RemoveFace(t);
      }
    }

    /// <summary>
    /// The name comes from the selected person, or from the typed text when no person is selected.
    /// </summary>
    void OnFaceEditConfirm()
    {
      Overlay1.Children.Clear();
      var t=ViewModel._personsDropdown.SelectedPerson;
      ViewModel.RenamingFace.Text=t!=null? (t.Person as uStorage.Data.Person).Name:ViewModel._personsDropdown.SelectedText;
      ViewModel.RenamingFace.IsRenaming=false;
      ViewModel.RenamingFace.Dirty=true;
      // For a newly added face, the matching metadata entry, found by ObjID, is updated from the
      // edited rectangle. First throws InvalidOperationException if the metadata has no entry with
      // that id.
      if (ViewModel.RenamingFace.New)
      {
        Bitmap selectImage=ViewModel.RenamingFace.SelectImage(uCoreServices.DataContext.Instance.CurrentFrame.DBObject) as Bitmap;
        if (selectImage!=null)
        {
          selectImage.Dispose();
        }
        ViewModel.RenamingFace.ViewModel.Face.ManuallyAdded=true;

        var f=ViewModel.RenamingFace.ViewModel.MetaDataArray.Faces.First(FindFacesByFaceIdInNewData);
        var normalizer=ViewModel.RenamingFace.ViewModel.Face.Origin==FaceOrigin.Manual;
        var r=ViewModel.RenamingFace.Rectangle;
        // For Manual-origin faces, the rectangle is normalized to the unit square for the file's
        // EXIF orientation. X and Y then become the center: X 0.2 and W 0.1 store X 0.25.
        if (normalizer)
        {
          r=ViewModel.RenamingFace.Rectangle.Normalize(new RectangleF(0,0,1,1),ViewModel.RenamingFace.ViewModel.File.MetaDataArray.EXIF_Orientation);

        }
        f.H=r.Height;
        f.W=r.Width;
        f.X=r.X+(normalizer? f.W/2:0);
        f.Y=r.Y+(normalizer? f.H/2:0);
      }

      // The renamed face is saved first, then the whole face list for the current file. After that
      // the view returns to Viewport and keyboard focus comes back to this control.
      ViewModel.RenamingFace.SaveChanges(ViewModel.RenamingFace.ViewModel);
      ViewModel.Faces.SaveChanges(uCoreServices.DataContext.Instance.CurrentFrame.DBObject);
      ViewModel.OrthoSubMode=OrthoViewMode.Viewport;
      Im.Messages.Instance.Publish<Im.FilmstripScrollTo>(new Im.FilmstripScrollTo(uCoreServices.DataContext.Instance.CurrentFrame,false));
      Focus(FocusState.Programmatic);
    }

    /// <summary>
    /// Discards the rename. Focus goes to the filmstrip, and the view repaints without the
    /// dropdown.
    /// </summary>
    void OnFaceEditCancel()
    {
      Overlay1.Children.Clear();
      ViewModel.OrthoSubMode=OrthoViewMode.Viewport;
      ViewModel.RenamingFace.IsRenaming=false;
      FilmStripGL.Focus(FocusState.Programmatic);
      Im.Messages.Instance.Publish<Im.FilmstripScrollTo>(new Im.FilmstripScrollTo(uCoreServices.DataContext.Instance.CurrentFrame,false));
      Refresh();
    }
    /// <summary>
    /// Clearing mbMouseDown stops the press that opened the rename from turning into a pan or face
    /// drag.
    /// </summary>
    void RenameFace(GLRect face)
    {
      ViewModel.mbMouseDown=false;
      if (ViewModel.Persons!=null)
      {
        foreach (var item in ViewModel.Persons)
        {
          if (item.Image!=null)
          {
            item.Image = null;
          }
        }
      }
      // The person list and the dropdown are rebuilt on every rename. The dropdown lives in
      // Overlay1, which confirm, cancel and ExitImageViewing clear.
      List<PersonItem> personItems=FaceExtensions.PersonsAll(string.Empty,false).Select(x => new PersonItem{Name = x.Person.Name, Person = x.Person}).ToList();
      
      ViewModel.Persons=personItems;
      ViewModel._personsDropdown=new PersonsDropdown
      {
          Width=FontManager.ScaleInteger(240),
          IsTabStop=true,
      };
      ViewModel._personsDropdown.Init(ViewModel.Persons);
      
      ViewModel._personsDropdown.Loaded+=(s,e) =>
        {
          
        };

      Overlay1.Children.Add(ViewModel._personsDropdown);
      // The face rectangle is projected to image pixels, shifted into view coordinates, then
      // converted to DIPs. This places the dropdown at the face center, at the same r.Bottom +
      // Height/8 height where PaintFaces draws the tag.
      var r=face.Project(ViewModel.CurrentImageSize);
      r.Offset(ViewModel.Shift.X,ViewModel.Shift.Y);
      Canvas.SetLeft(ViewModel._personsDropdown,ScaleForWinUIScaling((r.Left+r.Right)/2 - 97));
      Canvas.SetTop(ViewModel._personsDropdown, ScaleForWinUIScaling(r.Bottom + r.Height / 8 - 16));
      ViewModel._personsDropdown.Focus(FocusState.Pointer);
      ViewModel._personsDropdown.Text=face.Text==string.Empty? string.Empty:face.Text;
      ViewModel._personsDropdown.SelectAll();
      ViewModel._personsDropdown.OnCancelled+=new EventHandler(OnFaceEditCancelled);
      ViewModel._personsDropdown.OnConfirmed+=new EventHandler(OnFaceEditConfirmed);
      ViewModel.RenamingFace=face;
      // In FaceRenaming mode, key handlers return early, so typing reaches the dropdown instead of
      // navigating.
      ViewModel.OrthoSubMode=OrthoViewMode.FaceRenaming;

      Refresh();
    }

    /// <summary>
    /// Draws each face as a circle of radius half its larger side. A close button sits at the left
    /// midpoint and a resize grip at the right midpoint, which are the same points Ortho_HitTest
    /// checks.
    /// </summary>
    void PaintFaces(CanvasTextRenderer ds,ImageViewModel m)
    {
      if (m.Faces==null||m.Faces.Count==0)
      {
        return;
      }

      foreach (var face in m.Faces)
      {
        // With face boxes off, only accented faces and the highlighted face are still drawn.
        if (!ViewModel.DrawFlags.ShowFaces&&!(face.Accent||(face.ViewModel.Face==ViewModel.HighlightFace?.Face)))
        {
          continue;
        }


        var focus=ViewModel._ortoHitTest!=null&&(ViewModel._ortoHitTest.Face==face||ViewModel._ortoHitTest.HoveredFaceTag==face);
        var rect=face.Project(m.CurrentImageSize);
        rect.Offset(m.Shift.X,m.Shift.Y);
        if (!face.Visible)
        {
          continue;
        }
        var rectC=new Point(rect.Left+rect.Width/2,rect.Top+rect.Height/2);
        int r=Math.Max(rect.Width,rect.Height)/2;


        // Focused, editable or renaming faces get three concentric circles at r-1, r and r+1.
        // Editable and renaming faces use FaceCircle_1 for the inner two.
        if (focus||face.Editable||face.IsRenaming)
        {
          ds.drawingSession.DrawCircle(new System.Numerics.Vector2(rectC.X,rectC.Y),r,(face.Editable||face.IsRenaming? global::Skin.ctx.FaceCircle_1:global::Skin.ctx.FaceCircle_2).Color());
          ds.drawingSession.DrawCircle(new System.Numerics.Vector2(rectC.X,rectC.Y),r-1,(face.Editable||face.IsRenaming? global::Skin.ctx.FaceCircle_1:global::Skin.ctx.FaceCircle_3).Color());
          ds.drawingSession.DrawCircle(new System.Numerics.Vector2(rectC.X,rectC.Y),r+1,global::Skin.ctx.FaceCircle_3.Color());
        }
        if (face.Editable||ViewModel.HitTest.Face==face)
        {
          ds.drawingSession.DrawImage(FaceImages.CloseFaceBlur.Bitmap,rectC.X-r-FaceImages.CloseFaceBlur.Width/2,rectC.Y-FaceImages.CloseFaceBlur.Height/2);
          ds.drawingSession.DrawImage(FaceImages.CloseFaceImage.Bitmap,rectC.X-r-FaceImages.CloseFaceBlur.Width/2,rectC.Y-FaceImages.CloseFaceBlur.Height/2);
        }

        if (face.Editable)
        {
          ds.drawingSession.DrawImage(FaceImages.FaceAreaGripActive.Bitmap,rectC.X+r-FaceImages.FaceAreaGrip.Width/2,rectC.Y-FaceImages.FaceAreaGrip.Height/2);
          ds.drawingSession.DrawImage(FaceImages.FaceAreaGrip.Bitmap,rectC.X+r-FaceImages.FaceAreaGrip.Width/2,rectC.Y-FaceImages.FaceAreaGrip.Height/2);
        }
        // The name tag is drawn below the face. For a hypothesis face, Yes and No icons sit 46 and
        // 23 px from the tag's right end, matching the hover ranges in Ortho_HitTest.
        if (!face.IsRenaming)
        {
          var f=(ViewModel.HighlightFace!=null&&ViewModel.HighlightFace.Face==face.ViewModel.Face);
          var bottom=new System.Numerics.Vector2((rect.Left+rect.Right)/2,rect.Bottom+rect.Height/8);
          DrawFaceButton(ds.drawingSession,face,bottom,f);
          if (face.ViewModel.Hypothesis)
          {
            ds.drawingSession.DrawImage(ViewModel.HitTest.HoveredFaceYes&&ViewModel.HitTest.HoveredFaceTag==face? FaceImages.Fr_IsThisCorrect_Yes_S.Bitmap:FaceImages.Fr_IsThisCorrect_Yes.Bitmap,((rect.Left+rect.Right)/2-(face.TagSize.Width/2))+face.TagSize.Width-46,rect.Bottom+8+14f);
            ds.drawingSession.DrawImage(ViewModel.HitTest.HoveredFaceNo&&ViewModel.HitTest.HoveredFaceTag==face? FaceImages.Fr_IsThisCorrect_No_S.Bitmap:FaceImages.Fr_IsThisCorrect_No.Bitmap,((rect.Left+rect.Right)/2-(face.TagSize.Width/2))+face.TagSize.Width-23,rect.Bottom+8+14f);
          }
        }
      }



    }

    /// <summary>
    /// Picks one of three labels: a click-to-name prompt, the name, or an Is this question. The
    /// drawn size is stored in TagSize, and Ortho_HitTest uses it, so a tag responds to the pointer
    /// only after it has been painted once.
    /// </summary>
    private static void DrawFaceButton(CanvasDrawingSession ds,GLRect face,System.Numerics.Vector2 bottom,bool f)
    {
      Rect bounds;
      if (!face.ViewModel.Hypothesis)
      {
        if (string.IsNullOrEmpty(face.Text))
        {
          DrawButtonControl(ds,bottom,global::Skin.ctx.FaceTag_1,Faces.Click_to_name,out bounds,f,face.ViewModel.Hypothesis);
        }
        else
        {
          DrawButtonControl(ds,bottom,global::Skin.ctx.FaceTag_2,face.Text,out bounds,f,face.ViewModel.Hypothesis);
        }

      }
      else
      {
        DrawButtonControl(ds,bottom,global::Skin.ctx.FaceTag_3,string.Format(Faces.Is_this_0,face.Text),out bounds,true,face.ViewModel.Hypothesis);

      }
      face.TagSize=new Size(Convert.ToInt32(bounds.Width),Convert.ToInt32(bounds.Height));
    }

    /// <summary>
    /// Text is measured with a 1000 px layout width. A hypothesis tag adds 48 px for the Yes and No
    /// icons. The box is padded 16 px to the left, 8 px above, 32 px wider and 24 px taller: text
    /// 100 px wide on a hypothesis becomes 148, giving a 180 px box.
    /// </summary>
    private static void DrawButtonControl(CanvasDrawingSession ds,System.Numerics.Vector2 pos, System.Drawing.Color frameColor,string Text,out Rect bounds,bool focused,bool isHypothesis)
    {
      var format = new CanvasTextFormat()
                    {
                      FontSize = Typography.BodyLarge.Size,
                      FontFamily = Typography.BodyLarge.Family.Source,
                    };
      using var textLayout = new CanvasTextLayout(ds, Text, format, 1000, 0);
      bounds=textLayout.DrawBounds;
      double widhExt = bounds.Width + (isHypothesis? 38+10:0);
      bounds.Width = widhExt;

      pos.X = System.Convert.ToInt32(pos.X-(bounds.Width/2));
      float ofx = 8;
      bounds = new Rect(pos.X-ofx*2, pos.Y-ofx, bounds.Width+ofx*4, bounds.Height+ofx*3);

      var c=focused? global::Skin.ctx.FaceTag_Gold:global::Skin.ctx.FaceTag_Blue;
      ds.TextAntialiasing = CanvasTextAntialiasing.ClearType;
      ds.FillRoundedRectangle(bounds, 6, 6, focused? global::Skin.ctx.FaceTag_Gold.Color():System.Drawing.Color.LightGray.Color());
      ds.DrawRoundedRectangle(bounds,6,6,c.Color(),1);
      ds.DrawTextLayout(textLayout, pos, frameColor.Color());
    }

    #endregion

    #region Key&Mouse methodes




    /// <summary>
    /// noDecode defaults to true, so keyboard and wheel moves show the thumbnail scaled up, and the
    /// full decode is left to a later call.
    /// </summary>
    public bool Move(MoveToPosition direction,bool noDecode=true)
    {
      return OrthoMove(direction,noDecode);
    }

    /// <summary>
    /// Returns false when no frame is current or when stepping past either end. With 10 thumbs,
    /// Forward from index 9 returns false.
    /// </summary>
    bool OrthoMove(MoveToPosition eMode,bool noDecode)
    {
      if (uCoreServices.DataContext.Instance.CurrentFrame==null)
      {
        return false;
      }

      int thumbIndex=0;
      int Selected=uCoreServices.DataContext.Instance.CurrentFrame.Index;
      switch (eMode)
      {
        case MoveToPosition.Forward:
          thumbIndex=Selected+1;
          break;
        case MoveToPosition.Backward:
          thumbIndex=Selected-1;
          break;
        // Home and End always return true. An out-of-range target, such as End on an empty set
        // (index -1), displays nothing.
        case MoveToPosition.Home:
          thumbIndex=0;
          break;
        case MoveToPosition.End:
          thumbIndex=uCoreServices.DataContext.Instance.CurrentState.Thumbs.Count-1;
          break;
      }
      if ((eMode==MoveToPosition.Forward&&uCoreServices.DataContext.Instance.CurrentFrame.Index==uCoreServices.DataContext.Instance.CurrentState.Thumbs.Count-1)||
           (eMode==MoveToPosition.Backward&&uCoreServices.DataContext.Instance.CurrentFrame.Index==0))
      {
        return false;
      }

      if (thumbIndex>=0&&thumbIndex<=uCoreServices.DataContext.Instance.CurrentState.Thumbs.Count-1)
      {
        // The target is found by its Index property, not by list position. Ortho_Scroll then makes
        // it the selection.
        ThumbInfo thumbinfo=uCoreServices.DataContext.Instance.CurrentState.Thumbs.FirstOrDefault(c => c.Index==thumbIndex);
        DisplayVoidImage();
        OrthoShowImage(thumbinfo,true,noDecode);
        Ortho_Scroll(true);
      }


      return true;
    }

    /// <summary>
    /// Ignored while a face is being renamed, so typing goes to the dropdown.
    /// </summary>
    public void OrthoViewGL_KeyDown(object sender,VirtualKey eKey)
    {
      if (ViewModel.OrthoSubMode==OrthoViewMode.FaceRenaming)
      {
        return;
      }
      var t=VirtualKeyConverter.Convert(eKey);
      switch (t)
      {
        // Zoom keys work even when Locked. 1, NumPad1 and Divide show actual size, Multiply fits
        // the view, and Add or Subtract zooms around the view center.
        case Keys.D1:
        case Keys.NumPad1:
        case Keys.Divide:
          OnSizeChanged(ViewModel,Convert.ToInt32(PixelsHeight),Convert.ToInt32(PixelsWidth));
          break;
        case Keys.Multiply:
          OnSizeChanged(ViewModel,Convert.ToInt32(PixelsHeight),Convert.ToInt32(PixelsWidth),false);
          break;
        case Keys.Add:
        case Keys.Subtract:
          OnSizeChanged(ViewModel,new Point(Convert.ToInt32(PixelsWidth)/2,Convert.ToInt32(PixelsHeight)/2),eKey==VirtualKey.Add? 1:-1);
          break;
      }


      if (!ViewModel.Locked)
      {
        var other=true;
        // Left, Up and PageUp go backward. Right, Down and Next go forward.
        var traverse=eKey==VirtualKey.Left|eKey==VirtualKey.Up|eKey==VirtualKey.PageUp;
        t=VirtualKeyConverter.Convert(eKey);
        switch (t)
        {
          case Keys.Home:
          case Keys.End:
            Move(eKey==VirtualKey.Home? MoveToPosition.Home:MoveToPosition.End);
            break;
          case Keys.Up:
          case Keys.PageUp:
          case Keys.Left:
          case Keys.Right:
          case Keys.Down:
          case Keys.Next:
            other=Move(traverse?MoveToPosition.Backward:MoveToPosition.Forward);

            // After a move the frame starts at ScaleUpThumbnail mode, and its file-error state is
            // checked again so a missing file shows the moved state.
            ViewModel.CurrentFrame.OrthoScaleMode=OrthoScaleMode.ScaleUpThumbnail;
            ViewModel.CurrentFrame.FileErrorKind=ThumbInfo.IsPictureFileValid(uCoreServices.DataContext.Instance.CurrentFrame.DBObject,true)? FileError.NoError:FileError.FileIsAbsent;
            break;
        }
        // Only a fresh press at an edge leaves viewing. Holding Right from the second-to-last
        // image moves to the last one, and the auto-repeat presses then find _traverseKeyPressed
        // set, so they do not exit. KeyUp clears the flag.
        if (!other&&!ViewModel._traverseKeyPressed)
        {
          ExitImageViewing();
        }
        ViewModel._traverseKeyPressed=true;
      }
      Refresh();
    }



    /// <summary>
    /// Clears the repeat flag. Back or Escape leaves single-image viewing, and in a slideshow
    /// Escape exits and Space toggles pause.
    /// </summary>
    public void OrthoViewGL_KeyUp(object sender,VirtualKey eKey)
    {
      if (ViewModel.OrthoSubMode==OrthoViewMode.FaceRenaming)
      {
        return;
      }
      ViewModel._traverseKeyPressed=false;
      Keys t;
      if (ViewModel.OrthoMainMode==ImageViewMode.SingleImage)
      {
        t=VirtualKeyConverter.Convert(eKey);
        if (t==Keys.Back||t==Keys.Escape)
        {
          ExitImageViewing();
        }
      }
      if (ViewModel.OrthoMainMode==ImageViewMode.Slideshow)
      {
        t=VirtualKeyConverter.Convert(eKey);
        switch (t)
        {
          case Keys.Escape:
            SlideshowExit();
            break;
          case Keys.Space:
            SlideshowStartPause();
            break;
        }
      }
      if (!ViewModel.Locked)
      {
        t=VirtualKeyConverter.Convert(eKey);
        switch (t)
        {
          // Releasing a navigation key shows the current frame through Ortho_DisplayNewImage,
          // which decodes it fully. Key-down only showed the thumbnail, so repeated presses stay
          // cheap and only the final picture is decoded.
          case Keys.PageUp:
          case Keys.Next:
          case Keys.End:
          case Keys.Home:
            Ortho_DisplayNewImage(uCoreServices.DataContext.Instance.CurrentFrame);
            PlatformInvoke.ClearMessagesQueue();
            Ortho_Scroll(false);
            break;
          case Keys.Left:
          case Keys.Up:
          case Keys.Right:
          case Keys.Down:
            Ortho_DisplayNewImage(uCoreServices.DataContext.Instance.CurrentFrame);
            PlatformInvoke.ClearMessagesQueue();
            Ortho_Scroll(false);
            break;
        }

        // Delete acts on release, deleting the current file unless the view is Locked.
        if (VirtualKeyConverter.Convert(eKey)==Keys.Delete)
        {
          DeleteCurrentFile();
        }
      }
      Refresh();
    }



    #endregion



    #region Slideshow

    /// <summary>
    /// Seconds between slides.
    /// </summary>
    private int _slideshowPauseTimeout;
    private Timer _slideshowTimer;
    private SlideshowState _slideshowState;
    /// <summary>
    /// Time after which the slideshow panel hides. MaxValue means never until a slideshow starts.
    /// </summary>
    private DateTime _slideshowCursorTimeout=DateTime.MaxValue;
    /// <summary>
    /// Time of the next automatic advance. Each manual step or resume resets it to now plus the
    /// interval.
    /// </summary>
    private DateTime _elapsing=DateTime.MaxValue;

    private bool _mouseOnSlideshowPanel;

    /// <summary>
    /// The new interval starts counting from now.
    /// </summary>
    public void SlideshowInterval(int seconds)
    {
      _slideshowPauseTimeout=seconds;
      _elapsing=DateTime.Now.AddSeconds((double)_slideshowPauseTimeout);
    }

    /// <summary>
    /// Moves with full decoding, then restarts the timer and countdown, so a manual step still
    /// shows the next slide for a full interval.
    /// </summary>
    public void SlideshowForward()
    {
      OrthoMove(MoveToPosition.Forward,false);
      _slideshowTimer.Stop();
      _slideshowTimer.Start();
      _elapsing=DateTime.Now.AddSeconds(_slideshowPauseTimeout);
    }

    public void SlideshowBackward()
    {
      OrthoMove(MoveToPosition.Backward,false);


      _slideshowTimer.Stop();
      _slideshowTimer.Start();
      _elapsing=DateTime.Now.AddSeconds(_slideshowPauseTimeout);
    }

    public void SlideshowBegin()
    {
      OrthoMove(MoveToPosition.Home,false);


      _slideshowTimer.Stop();
      _slideshowTimer.Start();
      _elapsing=DateTime.Now.AddSeconds(_slideshowPauseTimeout);
    }

    /// <summary>
    /// Toggles between running and paused. Resuming restarts the countdown, so the next slide waits
    /// a full interval. The glyph strings set the button icon.
    /// </summary>
    public void SlideshowStartPause()
    {
      if (_slideshowState==SlideshowState.Running)
      {
        _slideshowState=SlideshowState.Paused;
        ViewModel.SlideshowButtonGlyph="\uEDB5";
        return;
      }
      _slideshowState=SlideshowState.Running;
      _elapsing=DateTime.Now.AddSeconds(_slideshowPauseTimeout);
      ViewModel.SlideshowButtonGlyph="\uEDB4";

    }

    /// <summary>
    /// Disposes the timer and clears the field, hides the media transport's track and stop buttons,
    /// and hands control back through SlideshowHost.SlideshowEnd.
    /// </summary>
    public void SlideshowExit()
    {
      _slideshowTimer.Stop();
      _slideshowTimer.Dispose();
      _slideshowTimer=null;
      MediaPlayer.TransportControls.IsNextTrackButtonVisible=false;
      MediaPlayer.TransportControls.IsPreviousTrackButtonVisible=false;
      MediaPlayer.TransportControls.IsStopButtonVisible=false;
      SlideshowHost.SlideshowEnd();
    }

    /// <summary>
    /// Replaces any existing timer with one that ticks every second. The interval starts at 5
    /// seconds, and the panel starts visible and hides 2 seconds after the last mouse move.
    /// </summary>
    public void SlideshowRun()
    {
      if (_slideshowTimer!=null)
      {
        _slideshowTimer.Stop();
        _slideshowTimer.Dispose();

      }

      _slideshowTimer=new System.Timers.Timer()
      {
          AutoReset=true,
          Interval=1000
      };
      _slideshowTimer.Elapsed+=new ElapsedEventHandler(_slideshowTimer_Elapsed);
      _slideshowTimer.Start();
      ViewModel.SlideshowPanelVisibility=Visibility.Visible;
      _slideshowPauseTimeout=5;
      _elapsing=DateTime.Now.AddSeconds(_slideshowPauseTimeout);
      _slideshowCursorTimeout=DateTime.Now.AddSeconds(2);
      _slideshowState=SlideshowState.Running;

      MediaPlayer.TransportControls.IsNextTrackButtonVisible=true;
      MediaPlayer.TransportControls.IsPreviousTrackButtonVisible=true;
      MediaPlayer.TransportControls.IsStopButtonVisible=true;
    }

    /// <summary>
    /// System.Timers.Timer raises Elapsed on a thread-pool thread, so the check is marshalled to
    /// the UI thread. Ticks outside slideshow mode do nothing.
    /// </summary>
    private void _slideshowTimer_Elapsed(object sender,ElapsedEventArgs e)
    {
      if (ViewModel.OrthoMainMode!=ImageViewMode.Slideshow)
      {
        return;
      }
      ApplicationModel.CurrentModel.RunOnUiThread( () =>
        {
          _slideshowTimer_TimerReset();
        });
    }

    /// <summary>
    /// While the pointer is over the slideshow panel, _slideshowTimer_TimerReset keeps the panel
    /// visible.
    /// </summary>
    private void SlideshowPanelMouseEnter(object sender,PointerRoutedEventArgs e)
    {
      _mouseOnSlideshowPanel=true;
    }

    private void OnSlideshowPanelMouseLeave(object sender,PointerRoutedEventArgs e)
    {
      _mouseOnSlideshowPanel=false;

    }


    #endregion





    #region Face

    /// <summary>
    /// Predicate for First in OnFaceEditConfirm: finds the metadata entry belonging to the face
    /// being renamed.
    /// </summary>
    private bool FindFacesByFaceIdInNewData(MetaData_Face m)
    {
      return m.FaceObjectId==ViewModel.RenamingFace.ViewModel.Face.ObjID;

    }

    /// <summary>
    /// Converts physical pixels back to DIPs for XAML positioning, the inverse of ToDrawingPoint.
    /// For example, 900 at scale 1.5 gives 600.
    /// </summary>
    private int ScaleForWinUIScaling(int v)
    {
      return Convert.ToInt32(v/XamlRoot.RasterizationScale);
    }

    #endregion

    #region Private methodes

    private void OnFaceEditCancelled(object sender,EventArgs e)
    {
      OnFaceEditCancel();
    }

    private void OnFaceEditConfirmed(object sender,EventArgs e)
    {
      OnFaceEditConfirm();

    }





    /// <summary>
    /// While a video is current, the panel is hidden and there is no timed advance. The MediaEnded
    /// handler advances instead.
    /// </summary>
    void _slideshowTimer_TimerReset()
    {
      if (ViewModel.CurrentFrame.PictureFile is IVideoFile)
      {
        ViewModel.SlideshowPanelVisibility=Visibility.Collapsed;
        return;
      }
      // The panel hides once the 2-second mouse idle time passes, unless the pointer is on it.
      if (DateTime.Now>_slideshowCursorTimeout&&ViewModel.SlideshowPanelVisibility==Visibility.Visible&&!_mouseOnSlideshowPanel)
      {
        ViewModel.SlideshowPanelVisibility=Visibility.Collapsed;
      }

      // The deadline is pushed forward even when paused, so resuming does not jump at once.
      // SlideshowForward then sets it again after the move.
      if (DateTime.Now>_elapsing)
      {
        _elapsing=DateTime.Now.AddSeconds(_slideshowPauseTimeout);
        if (_slideshowState==SlideshowState.Running)
        {
          SlideshowForward();
        }
      }
    }

    /// <summary>
    /// Reads the live keyboard modifier state through WinForms rather than from the pointer event.
    /// </summary>
    private System.Windows.Forms.Keys GetModifierKeys()
    {
      return System.Windows.Forms.Control.ModifierKeys;
    }

    /// <summary>
    /// Converts DIPs to physical pixels, the space used for layout and hit testing.
    /// </summary>
    private Point ToDrawingPoint(Point p)
    {
      return new Point(Convert.ToInt32(p.X*XamlRoot.RasterizationScale),Convert.ToInt32(p.Y*XamlRoot.RasterizationScale));
    }

    private Windows.Foundation.Point ToWinDrawingPoint(Windows.Foundation.Point p)
    {
      return new Windows.Foundation.Point(Convert.ToInt32(p.X*XamlRoot.RasterizationScale),Convert.ToInt32(p.Y*XamlRoot.RasterizationScale));
    }

    private Point ToDrawingPoint(Microsoft.UI.Input.PointerPoint p)
    {
      return new Point(Convert.ToInt32(p.Position.X*XamlRoot.RasterizationScale),Convert.ToInt32(p.Position.Y*XamlRoot.RasterizationScale));
    }

    /// <summary>
    /// A tap is turned into a one-click left-button event at physical coordinates, so taps and
    /// mouse clicks share OnMouseClick.
    /// </summary>
    private void OnClick(object sender,TappedRoutedEventArgs e)
    {
      if (ViewModel.Locked)
      {
        return;
      }
      var p=ToWinDrawingPoint(e.GetPosition(this));

      OnMouseClick(new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left,1,Convert.ToInt32(p.X),Convert.ToInt32(p.Y),0));
    }

    private void OnMouseMove(object sender,PointerRoutedEventArgs e)
    {
      // Any pointer movement, even while Locked, pushes the panel's hide time 2 seconds ahead and
      // shows the panel again in a slideshow.
      _slideshowCursorTimeout=DateTime.Now.AddSeconds(2);
      if (ViewModel.OrthoMainMode==ImageViewMode.Slideshow)
      {
        if (ViewModel.SlideshowPanelVisibility==Visibility.Collapsed)
        {
          ViewModel.SlideshowPanelVisibility=Visibility.Visible;
        }
      }
      if (ViewModel.Locked)
      {
        return;
      }

      // Only mouse movement updates hit testing, panning and face dragging. Pen and touch movement
      // only triggers the repaint.
      if (e.Pointer.PointerDeviceType==Microsoft.UI.Input.PointerDeviceType.Mouse)
      {
        var p=ToDrawingPoint(e.GetCurrentPoint(null));
        OnMouseMove(ThumbViewGL.ToMouseEventArgs(e.GetCurrentPoint(null),p.X,p.Y),e);
      }
      Refresh();
    }

    private void OnMouseLeave(object sender,PointerRoutedEventArgs e)
    {
      // (-1,-1) marks the pointer as outside. A later Shift-wheel zoom clamps this point to the
      // image's top-left corner.
      ViewModel.moMouseCurrentPoint=new Point(-1,-1);
    }

    #region Keyboard methodes

    /// <summary>
    /// Makes the current frame's thumbnail the selection.
    /// </summary>
    private void Ortho_Scroll(bool forImage)
    {
      uCoreServices.DataContext.Instance.CurrentState.Selection.SetContent(new[] {ViewModel.CurrentFrame.Thumbnail});
    }

    /// <summary>
    /// With Shift held, the wheel zooms around the cursor. Without it, the wheel moves to another
    /// picture on the UI thread, and the picture is decoded only if the selection changed.
    /// </summary>
    private void OnMouseWheel(object sender,PointerRoutedEventArgs e)
    {
      if (ViewModel.Locked)
      {
        return;
      }
      var point=e.GetCurrentPoint(null);
      // Negative delta gives -1 (zoom out) and positive gives +1. Navigation uses the opposite
      // sense: wheel up goes backward.
      int step = point.Properties.MouseWheelDelta< 0? -1:1;

      var modifier = GetModifierKeys();
      Keys modKeys = modifier;
      // Zooms only when Shift alone is held, since the modifier state must equal Shift exactly.
      if (modKeys==Keys.ShiftKey||modKeys==Keys.Shift)
      {
        OnSizeChanged(ViewModel,ViewModel.moMouseCurrentPoint,step);
        return;
      }
      var eMode = (point.Properties.MouseWheelDelta>0? MoveToPosition.Backward:MoveToPosition.Forward);
      ApplicationModel.CurrentModel.RunOnUiThread(() =>
      {
        // Move calls Ortho_Scroll, which replaces the selection, so comparing the last selected
        // item before and after tells whether a move happened.
        var c=uCoreServices.DataContext.Instance.CurrentState.Selection.Last();
        Move(eMode);
        var b=uCoreServices.DataContext.Instance.CurrentState.Selection.Last();
        if (!Equals(c, b))
        {
          Ortho_DisplayNewImage(uCoreServices.DataContext.Instance.CurrentFrame);
        }
        Refresh();
      });
    }

    /// <summary>
    /// Releasing the button ends any face resize or move started in OnMouseDown.
    /// </summary>
    private void OnMouseUp(object sender,PointerRoutedEventArgs e)
    {
      if (ViewModel.ResizingFaceObj!=null)
      {
        ViewModel.ResizingFace=false;
        ViewModel.MovingFace=false;
        ViewModel.ResizingFaceObj=null;
      }
    }

    private void OnMouseDown(object sender,PointerRoutedEventArgs e)
    {
      if (ViewModel.Locked)
      {
        return;
      }
      // The press point is stored for two uses: OnMouseClick's 3 px click test, and as the pan
      // anchor in moMouseDown.
      var p=ToDrawingPoint(e.GetCurrentPoint(null));
      var eve=ThumbViewGL.ToMouseEventArgs(e.GetCurrentPoint(null),p.X,p.Y);
      ViewModel.moMouseDownPoint=eve.Location;
      ViewModel.mbMouseDown=true;
      e.Handled=false;
      if (eve.Button==System.Windows.Forms.MouseButtons.Left)
      {
        ViewModel.moMouseDown=eve.Location;
        // On an editable face, a press on the resize grip starts a resize, and a press anywhere
        // else on the face starts a move from the press point.
        if (ViewModel.DrawFlags.ShowFaces&&ViewModel.HitTest.Face!=null&&ViewModel.HitTest.Face.Editable)
        {
          if (ViewModel.HitTest.FaceAnchor==AnchorPoint.RightBottom)
          {
            ViewModel.ResizingFace=true;
            ViewModel.ResizingFaceObj=ViewModel.HitTest.Face;
          }
          else
          {
            ViewModel.MovingFace=true;
            ViewModel.ResizingFaceObj=ViewModel.HitTest.Face;
            ViewModel.MovingFacePoint=eve.Location;
          }

        }
      }

      // A right press publishes a context-menu request with the current selection and frame.
      if (eve.Button==System.Windows.Forms.MouseButtons.Right)
      {
        Im.Messages.Instance.Publish<Im.ThumbnailsShowContextMenu>(new Im.ThumbnailsShowContextMenu(this,ViewModel.State.Selection.ToList(),uCoreServices.DataContext.Instance.CurrentFrame,e,SharedMenu));
      }
    }
    #endregion
    private void OnMouseClick(MouseEventArgs e)
    {
      if (e.Button==System.Windows.Forms.MouseButtons.Left)
      {
        // A click while renaming confirms the typed name.
        if (ViewModel.OrthoSubMode==OrthoViewMode.FaceRenaming)
        {
          ViewModel.OrthoSubMode=OrthoViewMode.Viewport;
          OnFaceEditConfirm();
          return;
        }


        // A click counts only if the pointer moved less than 3 px on both axes since the press, so
        // a drag to pan does not also navigate.
        if (Math.Abs(e.Location.X-ViewModel.moMouseDownPoint.X)<3)
        {
          if (Math.Abs(e.Location.Y-ViewModel.moMouseDownPoint.Y)<3)
          {
            var hittest=Ortho_HitTest(ViewModel,e.Location);
            if (hittest.OnViewport&&uCoreServices.DataContext.Instance.CurrentState.Selection.Count>0)
            {
              // A click on the viewport with a non-empty selection navigates: left half backward,
              // right half forward. In a 1920 px view, x = 500 goes backward. At an end, Move
              // returns false and viewing exits unless Locked.
              if (Move(e.Location.X<(PixelsWidth/2)? MoveToPosition.Backward:MoveToPosition.Forward))
              {
                if (uCoreServices.DataContext.Instance.CurrentState.Selection.Count>0)
                {
                  Ortho_DisplayNewImage(uCoreServices.DataContext.Instance.CurrentFrame);
                }
                Ortho_Scroll(false);
                return;
              }
              if (!ViewModel.Locked)
              {
                ExitImageViewing();
              }

              return;
            }
            // Clicks on faces: the close zone removes the face. A plain tag opens renaming, and a
            // hypothesis tag saves a Yes or No answer.
            if (!hittest.OnExitFullscreenButton&&ViewModel.DrawFlags.ShowFaces)
            {
              if (hittest.FaceAnchor==AnchorPoint.LeftMiddle)
              {
                RemoveFace(hittest.Face);
              }
              else if (hittest.HoveredFaceTag!=null)
              {
                if (!hittest.HoveredFaceTag.ViewModel.Hypothesis)
                {
                  hittest.HoveredFaceTag.IsRenaming=true;
                  RenameFace(hittest.HoveredFaceTag);
                }
                else
                {
                  if (hittest.HoveredFaceYes||hittest.HoveredFaceNo)
                  {
                    if (hittest.HoveredFaceYes)
                    {
                      hittest.HoveredFaceTag.ViewModel.SaveChanges(true);
                    }
                    else if (hittest.HoveredFaceNo)
                    {
                      hittest.HoveredFaceTag.ViewModel.SaveChanges(false);
                    }
                  }
                }
              }

            }



          }
        }
      }
    }

    protected void OnMouseMove(MouseEventArgs e,PointerRoutedEventArgs pointer)
    {
      ViewModel.moMouseCurrentPoint=e.Location;

      // The hit test is stored in both HitTest and _ortoHitTest, which PaintFaces reads for focus,
      // close buttons and hover icons.
      ViewModel.HitTest=ViewModel._ortoHitTest=Ortho_HitTest(ViewModel,ViewModel.moMouseCurrentPoint);



      if (ViewModel.mbMouseDown)
      {
        if (e.Button==System.Windows.Forms.MouseButtons.Left)
        {


          if (ViewModel._ortoHitTest.OnStripe||ViewModel._ortoHitTest.OnScrollBar||ViewModel.ResizingFace||ViewModel.MovingFace)
          {
          }
          else
          {
            // Panning applies only when the image is larger than the view in some axis.
            if (ViewModel.CurrentImageSize.Width>PixelsWidth||ViewModel.CurrentImageSize.Height>PixelsHeight)
            {
              int newShiftX=ViewModel.Shift.X+ViewModel.moMouseCurrentPoint.X-ViewModel.moMouseDown.X;
              int newShiftY=ViewModel.Shift.Y+ViewModel.moMouseCurrentPoint.Y-ViewModel.moMouseDown.Y;
              // At least 64 px of image must stay inside the view on every side. For a 3000 px
              // wide image in a 1920 px view, shift X must stay strictly between -2936 and 1856. A
              // drag that breaks this on either axis is dropped entirely.
              if (newShiftX<=64-ViewModel.CurrentImageSize.Width||newShiftY<=64-ViewModel.CurrentImageSize.Height)
              {
                return;
              }
              if (newShiftX>=PixelsWidth-64||newShiftY>=PixelsHeight-64)
              {
                return;
              }
              ViewModel.SetShift(newShiftX,newShiftY);

              // The anchor advances to the current point, so each move applies only the distance
              // since the last accepted move.
              ViewModel.moMouseDown=ViewModel.moMouseCurrentPoint;

            }
          }

          // Resize keeps the face centered and square in pixels. The half width is the horizontal
          // distance from center to cursor in image fractions, and h = w * width / height. In a
          // 1500x1000 image, w 0.1 gives h 0.15, 150 px both ways. Results outside the unit square
          // are ignored.
          if (ViewModel.ResizingFace)
          {
            var t=ViewModel.moMouseCurrentPoint;
            t.X-=ViewModel.Shift.X;
            t.Y-=ViewModel.Shift.Y;
            var p=new PointF(Convert.ToSingle(t.X)/ViewModel.CurrentImageSize.Width,Convert.ToSingle(t.Y)/ViewModel.CurrentImageSize.Height);
            float cW=(ViewModel.ResizingFaceObj.Rectangle.Left+ViewModel.ResizingFaceObj.Rectangle.Right)/2.0f;
            float cH=(ViewModel.ResizingFaceObj.Rectangle.Top+ViewModel.ResizingFaceObj.Rectangle.Bottom)/2.0f;
            float w=Math.Abs(cW-p.X);
            float h=w*ViewModel.CurrentImageSize.Width/ViewModel.CurrentImageSize.Height;
            var v=new RectangleF(cW-w,cH-h,w*2,h*2);
            if (v.X<0||v.Y<0||(v.X+v.Width)>1||(v.Y+v.Height)>1)
            {

            }
            else
            {
              ViewModel.ResizingFaceObj.Rectangle=v;
              ViewModel.ResizingFaceObj.Dirty=true;
            }
          }
          else if (ViewModel.MovingFace)
          {
            // The pointer delta is converted to image fractions. MovingFacePoint advances only
            // when the moved face stays inside the unit square, so a rejected step keeps adding up
            // from the old anchor.
            var pF=new PointF((ViewModel.moMouseCurrentPoint.X-ViewModel.MovingFacePoint.X)/Convert.ToSingle(ViewModel.CurrentImageSize.Width),(ViewModel.moMouseCurrentPoint.Y-ViewModel.MovingFacePoint.Y)/Convert.ToSingle(ViewModel.CurrentImageSize.Height));
            var r=ViewModel.ResizingFaceObj.Rectangle;
            r.Offset(pF);
            if (!(r.X<0)&&!(r.Y<0)&&!((r.X+r.Width)>1)&&!((r.Y+r.Height)>1))
            {
              ViewModel.ResizingFaceObj.Rectangle.Offset(pF);
              ViewModel.ResizingFaceObj.Dirty=true;

              ViewModel.MovingFacePoint=ViewModel.moMouseCurrentPoint;
            }
          }
        }
      }
    }

    /// <summary>
    /// Builds a fresh hit result in physical pixels. OnViewport is set only in Viewport mode, and
    /// the top-right 32 px square counts as the exit-fullscreen button instead.
    /// </summary>
    private OrthoHitInfo Ortho_HitTest(ImageViewModel m,Point mPos)
    {
      OrthoHitInfo res=new OrthoHitInfo();
      if (ViewModel.OrthoSubMode==OrthoViewMode.Viewport)
      {
        if (mPos.Y<=PixelsHeight)
        {
          res.OnViewport=true;
        }
      }
      if (mPos.X>PixelsWidth - 32 && mPos.Y < 32)
      {
        res.OnViewport=false;
        res.OnExitFullscreenButton=true;
      }
      var start=m.Shift;
      Rectangle imgRect=new Rectangle(start.X,start.Y,m.CurrentImageSize.Width,m.CurrentImageSize.Height);
      res.OnImage=imgRect.Contains(mPos);
      if (m.Faces!=null)
      {
        var cursor=mPos;
        // Hidden faces are skipped. Zones are built with RectangleFExtensions.Zoom at size 12
        // around the left midpoint (close) and right midpoint (resize), at the points PaintFaces
        // draws them.
        foreach (var item in m.Faces.Where(f => f.Visible))
        {

          var i=item.Project(m.CurrentImageSize);
          i.Offset(m.Shift.X,m.Shift.Y);
          Point c=new Point(i.Left+i.Width/2,i.Top+i.Height/2);
          int r=Math.Max(i.Width,i.Height)/2;

          Rectangle close=RectangleFExtensions.Zoom(new Point(c.X - r, c.Y), 12);
          if (close.Contains(cursor))
          {
            res.Face=item;
            res.FaceAnchor=AnchorPoint.LeftMiddle;
          }
          else
          {
            Rectangle resize=RectangleFExtensions.Zoom(new Point(c.X+r,c.Y), 12);
            if (resize.Contains(cursor))
            {
              res.Face=item;
              res.FaceAnchor=AnchorPoint.RightBottom;
              continue;
            }
            Rectangle hr=new Rectangle(c.X-r,c.Y-r,r*2,r*2);
            if (hr.Contains(cursor))
            {
              // When faces overlap, the smallest one under the cursor wins, measured by Square()
              // on its rectangle. A later face can still replace a face matched earlier in the
              // loop.
              if (res.Face==null||res.Face.Rectangle.Square()>item.Rectangle.Square())
              {
                res.Face=item;
              }
              continue;
            }
            // The tag rectangle uses TagSize from the last paint. Yes covers from Right-46 to
            // Right-23, and No covers the last 23 px.
            var fButtonRect=new Rectangle(new Point(((i.Left+i.Right)/2)-(item.TagSize.Width/2),i.Bottom+(i.Height/8)),item.TagSize);
            if (fButtonRect.Contains(cursor))
            {
              res.HoveredFaceTag=item;
              res.HoveredFaceYes=cursor.X>fButtonRect.Right-46&&cursor.X<fButtonRect.Right-23;
              res.HoveredFaceNo=cursor.X>fButtonRect.Right-23&&cursor.X<fButtonRect.Right;
            }
          }


        }
      }
      // A hit on a face or tag clears OnViewport, so clicking a face does not also navigate.
      if (res.Face!=null||res.HoveredFaceTag!=null)
      {
        res.OnViewport=false;
      }

      return res;
    }

    #endregion






    /// <summary>
    /// Runs on a background task. It blocks for 50 ms, then queues the fit and repaint on the UI
    /// thread.
    /// </summary>
    private void OnNavigatingTo_AfterNavigatingToTask()
    {
      var t=Task.Delay(50);
      Task.WaitAll(new[] { t });
      ApplicationModel.CurrentModel.RunOnUiThread(OnNavigatingTo_DisplayImageTask);
    }

    private void OnNavigatingTo_DisplayImageTask()
    {
      OnSizeChanged(ViewModel,Convert.ToInt32(PixelsHeight),Convert.ToInt32(PixelsWidth),false);
      Refresh();
    }

    /// <summary>
    /// The filmstrip is given only thumbs whose IsVisible is set.
    /// </summary>
    private void InitializeFilmstrip()
    {
      FilmStripGL.Initialize(uCoreServices.DataContext.Instance.CurrentState.Thumbs.Where(c => c.IsVisible));
    }

    /// <summary>
    /// Shows the first selected item without changing the selection.
    /// </summary>
    private void DisplaySelectedImage()
    {
      Ortho_DisplayNewImage(ViewModel.State.Selection.FirstOrDefault(),false);
    }
  }


}
