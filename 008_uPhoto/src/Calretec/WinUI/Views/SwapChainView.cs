using System;
using System.Reactive.Disposables;
using Microsoft.Graphics.Canvas;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;

namespace Calretec.WinUI
{
    /// <summary>
    /// Base of the views that draw themselves with Win2D into a swap chain (the thumbnail grid and
    /// the photo viewer). Built in code (the WinUI XAML compiler does not run here): MasterGrid
    /// holds the swap chain host with its panel, the overlay canvas for text boxes and drop-downs
    /// placed over the drawing, and the vertical scroll bar on the right.
    /// </summary>
    public abstract class SwapChainView : UserControl, Infrastructure.INavigationCallbacks
    {
        private CanvasSwapChain swapChain;

        private int worldHeight;

        protected SwapChainView()
        {
            Loaded += (sender, e) => OnLoad(e);
            OnConstructed();
        }

        public Grid MasterGrid { get; set; }

        /// <summary>The element that takes pointer, drag and size events of the drawing.</summary>
        public Grid SwapChainHost { get; private set; }

        public SwapChainPanel SwapChainPanel { get; private set; }

        /// <summary>Elements shown over the drawing (rename box, people drop-down).</summary>
        public Canvas Overlay1 { get; private set; }

        public ScrollBar VerticalScrollBar { get; private set; }

        /// <summary>Message subscriptions held while the view is shown.</summary>
        public CompositeDisposable Subscriptions { get; } = new CompositeDisposable();

        /// <summary>The context menu the view's right click opens (ThumbnailsShowContextMenu).</summary>
        public Calretec.BusinessLogic.IContextMenu SharedMenu { get; set; } = TemplateContextMenu.Shared;

        /// <summary>Height of the whole drawn content in physical pixels.</summary>
        public int WorldHeight
        {
            get => worldHeight;
            set
            {
                worldHeight = value;
                UpdateScrollBar();
            }
        }

        /// <summary>Physical pixels per logical pixel.</summary>
        public double WorldCoefficient => XamlRoot?.RasterizationScale ?? 1.0;

        public int PixelsWidth => Convert.ToInt32(WorldCoefficient * (SwapChainHost?.ActualWidth ?? 0));

        public int PixelsHeight => Convert.ToInt32(WorldCoefficient * (SwapChainHost?.ActualHeight ?? 0));

        /// <summary>Builds the view's element tree; derived views call it first in their constructor.</summary>
        protected void InitializeComponent()
        {
            MasterGrid = new Grid();
            MasterGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            MasterGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            SwapChainPanel = new SwapChainPanel();
            SwapChainHost = new Grid { AllowDrop = true, CanDrag = true, IsTabStop = true };
            SwapChainHost.Children.Add(SwapChainPanel);
            MasterGrid.Children.Add(SwapChainHost);

            Overlay1 = new Canvas();
            MasterGrid.Children.Add(Overlay1);

            VerticalScrollBar = new ScrollBar { Orientation = Orientation.Vertical, IndicatorMode = ScrollingIndicatorMode.MouseIndicator, Minimum = 0 };
            VerticalScrollBar.ValueChanged += (sender, e) => OnScrollViewChanged(Convert.ToInt32(e.NewValue));
            Grid.SetColumn(VerticalScrollBar, 1);
            MasterGrid.Children.Add(VerticalScrollBar);

            SwapChainHost.SizeChanged += (sender, e) => ResizeSwapChain();

            Content = MasterGrid;
        }

        /// <summary>Called at the end of construction.</summary>
        public virtual void OnConstructed()
        {
        }

        /// <summary>Called when the view has been loaded into the window.</summary>
        public virtual void OnLoad(RoutedEventArgs e)
        {
        }

        /// <summary>Called when the view is about to become the current screen.</summary>
        public virtual void NavigatingTo()
        {
        }

        /// <summary>Called when the view is about to be replaced by another screen.</summary>
        public virtual void NavigatingFrom()
        {
        }

        /// <summary>Called when the view becomes the current screen.</summary>
        public virtual void NavigatedTo()
        {
            EnsureSwapChain();
        }

        /// <summary>Called when another screen replaces the view.</summary>
        public virtual void NavigatedFrom()
        {
        }

        /// <summary>Called when the scroll bar moves, with its value in physical pixels.</summary>
        public virtual void OnScrollViewChanged(int value)
        {
        }

        /// <summary>Draws the view's content into the session.</summary>
        public abstract void OnDrawContent(CanvasDrawingSession ds);

        /// <summary>The graphics device was lost: drawing resources must be made again.</summary>
        public virtual void HandleDeviceLost()
        {
            _device_DeviceLost();
        }

        /// <summary>Drops the swap chain of the lost device and makes a new one.</summary>
        protected void _device_DeviceLost()
        {
            ReleaseSwapChain();
            EnsureSwapChain();
            Refresh();
        }

        protected void EnsureSwapChain()
        {
            if (swapChain != null || SwapChainHost == null)
            {
                return;
            }

            swapChain = new CanvasSwapChain(CanvasDevice.GetSharedDevice(), (float)Math.Max(1.0, SwapChainHost.ActualWidth), (float)Math.Max(1.0, SwapChainHost.ActualHeight), (float)(96.0 * WorldCoefficient));
        }

        protected void ReleaseSwapChain()
        {
            swapChain?.Dispose();
            swapChain = null;
        }

        private void ResizeSwapChain()
        {
            swapChain?.ResizeBuffers((float)Math.Max(1.0, SwapChainHost.ActualWidth), (float)Math.Max(1.0, SwapChainHost.ActualHeight), (float)(96.0 * WorldCoefficient));
            UpdateScrollBar();
            Refresh();
        }

        /// <summary>Draws the view again and presents it.</summary>
        public void Refresh()
        {
            if (swapChain == null)
            {
                return;
            }

            using (CanvasDrawingSession ds = swapChain.CreateDrawingSession(Microsoft.UI.Colors.Transparent))
            {
                OnDrawContent(ds);
            }

            swapChain.Present();
        }

        /// <summary>Moves the scroll bar (and so the view) to the value, in physical pixels.</summary>
        public void ScrollToValue(int value)
        {
            if (VerticalScrollBar == null)
            {
                OnScrollViewChanged(value);
                return;
            }

            VerticalScrollBar.Value = Math.Max(VerticalScrollBar.Minimum, Math.Min(value, VerticalScrollBar.Maximum));
        }

        private void UpdateScrollBar()
        {
            if (VerticalScrollBar == null)
            {
                return;
            }

            int viewport = PixelsHeight;
            VerticalScrollBar.ViewportSize = viewport;
            VerticalScrollBar.Maximum = Math.Max(0, worldHeight - viewport);
            VerticalScrollBar.LargeChange = Math.Max(1, viewport);
            VerticalScrollBar.SmallChange = Math.Max(1, viewport / 10);
            VerticalScrollBar.Visibility = worldHeight > viewport ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
