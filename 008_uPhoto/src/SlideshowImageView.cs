/*
 * Slideshow view on ImageView that draws through a swap-chain host. OnLoad hooks pointer and tap
 * handlers, three message streams, slideshow callbacks on the view model, and the panel and
 * transport-control events. NavigatingFrom stops playback and removes those handlers and
 * subscriptions, and NavigatedFrom repeats it before the base call. NavigatingTo resets the view,
 * scrolls the filmstrip to the first selected item and starts a background load; NavigatedTo lays
 * out content at the current size. Colour-managed rendering uses grids of effect chains cached per
 * OrthoState.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Graphics.Canvas;
using Microsoft.Graphics.Canvas.Effects;
using Microsoft.UI;
using Microsoft.UI.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Calretec.BusinessLogic;
using Calretec.BusinessLogic.Import;
using Calretec.BusinessLogic.OrthoView;
using Calretec.Models;
using Calretec.UI;
using Calretec.WinUI;
using Calretec.WinUI.ViewModels;
using System;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using System.Timers;
using uPhoto.Controls;
using Windows.Foundation;
using Windows.Media.Playback;
using Windows.ApplicationModel;
using Microsoft.UI.Xaml.Documents;
using Windows.Storage.Streams;
using BorderEffect = Microsoft.Graphics.Canvas.Effects.BorderEffect;

#nullable enable

internal sealed partial class SlideshowImageView : ImageView
{
    private Windows.Media.Playback.MediaPlayer? mediaPlayer;
    /// <summary>
    /// Cleared in NavigatingTo and set in NavigatingFrom. It is volatile so code on other threads,
    /// such as the Task.Run load, sees the latest value.
    /// </summary>
    private volatile bool isLeaving;
    private DateTime lastPointerMoveTime = DateTime.MaxValue;
    private DateTime lastPanelLeaveTime = DateTime.MaxValue;
    private int slideshowInterval;
    private System.Timers.Timer? slideshowTimer;
    private SlideshowState slideshowState;
    private bool isPanelHovered;
    /// <summary>
    /// Keyed weakly on each OrthoState, so a ProfileState lives only as long as its OrthoState and
    /// the static table keeps neither alive.
    /// </summary>
    private static readonly ConditionalWeakTable<OrthoState, ProfileState> profileStates = new ConditionalWeakTable<OrthoState, ProfileState>();

    /// <summary>
    /// SizeChanged is hooked once here. Unlike the handlers added in OnLoad, the navigation
    /// teardown never removes it.
    /// </summary>
    public SlideshowImageView(ImageViewModel viewModel)
        : base(viewModel) => base.SizeChanged += OnSizeChanged;

    public override void OnLoad(RoutedEventArgs args)
    {
        ((UIElement)base.SwapChainHost).PointerPressed += OnSwapChainPointerPressed;
        ((UIElement)base.SwapChainHost).PointerReleased += OnSwapChainPointerReleased;
        ((UIElement)base.SwapChainHost).PointerWheelChanged += OnSwapChainPointerWheelChanged;
        ((UIElement)base.SwapChainHost).PointerExited += OnSwapChainPointerExited;
        ((UIElement)base.SwapChainHost).PointerMoved += OnSwapChainPointerMoved;
        ((UIElement)base.SwapChainHost).Tapped += OnSwapChainTapped;
        VideoDurationTitle.Text = StringLookup.Get(1614621365);
        FileIsCorruptedPanel.Message = uPhoto.TR.Thumbview.this_file_is_corrupted_and_can_not_be_read ?? string.Empty;
        // Without ObserveOnUI, this handler runs on whichever thread publishes the toggle.
        Subscriptions.Add(Messages.Instance.Observe<ToolbarToggleFilmstrip>().Subscribe(OnToolbarToggleFilmstrip));
        
        // Throttle waits for 100 ms with no new request and then passes only the last one, so a
        // burst of render messages leads to one render on the UI thread.
        Subscriptions.Add(Messages.Instance.Observe<Ortho_RenderCurrentFrame>().Throttle(TimeSpan.FromMilliseconds(100)).ObserveOnUI().Subscribe(OnRenderCurrentFrame));
        Subscriptions.Add(Messages.Instance.Observe<ThumbnailsViewOptionsRefresh>().ObserveOnUI().Subscribe(OnThumbnailsViewOptionsRefresh));
        base.ViewModel.OnSlideshowBackward = SlideshowBackward;
        base.ViewModel.OnSlideshowBegin = SlideshowBegin;
        base.ViewModel.OnSlideshowExit = SlideshowExit;
        base.ViewModel.OnSlideshowForward = SlideshowForward;
        base.ViewModel.OnSlideshowInterval = SetSlideshowInterval;
        base.ViewModel.OnSlideshowStartPause = SlideshowStartPause;
        ((UIElement)SlideshowPanel).PointerExited += OnSlideshowPanelPointerExited;
        ((UIElement)SlideshowPanel).PointerEntered += OnSlideshowPanelPointerEntered;
        (MediaPlayer.TransportControls as MyTransportControls)!.ControlClicked += OnTransportControlClicked;
    }

    public override void NavigatingTo()
    {
        isLeaving = false;
        ApplicationModel.CurrentModel.RunOnUiThread(ResetView);
        Messages.Instance.Publish(new FilmstripScrollTo(ViewModel.State.Selection.FirstOrDefault(), animate: false));
        // Started with Task.Run and not awaited, so NavigatingTo returns while loading is still
        // under way.
        Task.Run(LoadInBackground);
    }

    public override void NavigatedTo()
    {
        // Convert.ToInt32 rounds a fractional size to the nearest integer, with halves going to
        // even: 800.5 gives 800 and 801.5 gives 802.
        ArrangeContent(ViewModel, Convert.ToInt32(GetViewWidth()), Convert.ToInt32(GetViewHeight()), false);
        base.Refresh();
    }

    public override void NavigatingFrom()
    {
        this.isLeaving = true;
        StopPlayback();
        Subscriptions.Clear();
        (MediaPlayer.TransportControls as MyTransportControls)!.ControlClicked -= OnTransportControlClicked;
        ((UIElement)base.SwapChainHost).PointerPressed -= OnSwapChainPointerPressed;
        ((UIElement)base.SwapChainHost).PointerReleased -= OnSwapChainPointerReleased;
        ((UIElement)base.SwapChainHost).PointerWheelChanged -= OnSwapChainPointerWheelChanged;
        ((UIElement)base.SwapChainHost).PointerExited -= OnSwapChainPointerExited;
        ((UIElement)base.SwapChainHost).PointerMoved -= OnSwapChainPointerMoved;
        ((UIElement)base.SwapChainHost).Tapped -= OnSwapChainTapped;
        ((UIElement)SlideshowPanel).PointerExited -= OnSlideshowPanelPointerExited;
        ((UIElement)SlideshowPanel).PointerEntered -= OnSlideshowPanelPointerEntered;
    }

    public override void NavigatedFrom()
    {
        // Runs the whole NavigatingFrom teardown again, so the teardown also happens if
        // NavigatingFrom was not called first.
        NavigatingFrom();
        base.NavigatedFrom();
    }

    public override void OnDrawContent(CanvasDrawingSession uCanvasDrawingSession)
    {
        CanvasTextRenderer renderer = new CanvasTextRenderer();
        renderer.drawingSession = uCanvasDrawingSession;
        // On every call, DrawContent receives the session wrapped in a fresh CanvasTextRenderer.
        DrawContent(renderer, ViewModel);
    }

    /// <summary>
    /// Effect chain of border, colour management, 2D transform and crop. Clamp extends edge pixels
    /// outward, so sampling past the edge does not pull in transparency. Both rendering intents are
    /// relative colorimetric, with best quality and 16-bit float buffers.
    /// </summary>
    private sealed class ColorPipeline
    {
        private readonly BorderEffect borderEffect;
        private readonly Transform2DEffect transformEffect;
        private readonly CropEffect cropEffect;

        public ColorPipeline(ColorManagementProfile sourceProfile, ColorManagementProfile outputProfile)
        {
            borderEffect = new BorderEffect
            {
                ExtendX = CanvasEdgeBehavior.Clamp,
                ExtendY = CanvasEdgeBehavior.Clamp
            };
            ColorManagementEffect colorEffect = new ColorManagementEffect
            {
                Source = borderEffect,
                SourceColorProfile = sourceProfile,
                OutputColorProfile = outputProfile,
                SourceRenderingIntent = ColorManagementRenderingIntent.RelativeColorimetric,
                OutputRenderingIntent = ColorManagementRenderingIntent.RelativeColorimetric,
                Quality = ColorManagementEffectQuality.Best,
                BufferPrecision = CanvasBufferPrecision.Precision16Float
            };
            // The colour effect is kept only as this transform's source. The hard border mode
            // keeps edge pixels from blending with transparent black.
            transformEffect = new Transform2DEffect
            {
                Source = colorEffect,
                InterpolationMode = CanvasImageInterpolation.Linear,
                BorderMode = EffectBorderMode.Hard
            };
            cropEffect = new CropEffect { Source = transformEffect };
        }
    }

    /// <summary>
    /// All three fields start null; effectGrid holds one pipeline per cell of a two-dimensional
    /// grid.
    /// </summary>
    private sealed class ProfileState
    {
        public ColorManagementProfile? sourceProfile;
        public ColorManagementProfile? outputProfile;
        public ColorPipeline[,]? effectGrid;
    }
}
