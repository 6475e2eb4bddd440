using System;
using Calretec.WinUI.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Media;

namespace Calretec.WinUI
{
    /// <summary>
    /// Base of the photo views (viewer, slideshow): a swap chain view over an ImageViewModel. Over
    /// the drawing it holds the video player (shown for videos), the video duration title, the
    /// notice shown for a file that can't be read, and the slideshow control panel.
    /// </summary>
    public abstract class ImageView : SwapChainView
    {
        protected ImageView(ImageViewModel viewModel)
        {
            ViewModel = viewModel;
            InitializeComponent();

            MediaPlayer = new MediaPlayerElement
            {
                AreTransportControlsEnabled = true,
                TransportControls = new MyTransportControls(),
                Visibility = Visibility.Collapsed,
            };
            MasterGrid.Children.Add(MediaPlayer);

            VideoDurationTitle = new TextBlock { Margin = new Thickness(8) };
            VideoDurationCard = new Border { Child = VideoDurationTitle, HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top, Visibility = Visibility.Collapsed };
            MasterGrid.Children.Add(VideoDurationCard);

            FileIsCorruptedPanel = new InfoBar { Severity = InfoBarSeverity.Warning, IsOpen = true, IsClosable = false, Visibility = Visibility.Collapsed, VerticalAlignment = VerticalAlignment.Top };
            MasterGrid.Children.Add(FileIsCorruptedPanel);

            FileIsAbsentPanel = new InfoBar { Severity = InfoBarSeverity.Warning, IsOpen = true, IsClosable = false, Visibility = Visibility.Collapsed, VerticalAlignment = VerticalAlignment.Top };
            MasterGrid.Children.Add(FileIsAbsentPanel);

            // The picture takes the first row; the second, FilmRow, is the filmstrip's (height 0
            // while the filmstrip is off).
            MasterGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            FilmRow = new RowDefinition { Height = GridLength.Auto };
            MasterGrid.RowDefinitions.Add(FilmRow);
            FilmStripGL = new FilmStrip();
            Grid.SetRow(FilmStripGL, 1);
            Grid.SetColumnSpan(FilmStripGL, 2);
            MasterGrid.Children.Add(FilmStripGL);
            viewModel.View = this;

            SlideshowPanel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Bottom, Visibility = Visibility.Collapsed };
            MasterGrid.Children.Add(SlideshowPanel);
        }

        public ImageViewModel ViewModel { get; }

        public MediaPlayerElement MediaPlayer { get; }

        public TextBlock VideoDurationTitle { get; }

        public InfoBar FileIsCorruptedPanel { get; }

        public InfoBar FileIsAbsentPanel { get; }

        /// <summary>The card that holds the video duration title.</summary>
        public Border VideoDurationCard { get; }

        public RowDefinition FilmRow { get; }

        /// <summary>The strip of thumbnails in FilmRow.</summary>
        public FilmStrip FilmStripGL { get; }

        public StackPanel SlideshowPanel { get; }
    }

    /// <summary>
    /// Video transport controls that report which of their buttons was clicked, by the button's
    /// template name.
    /// </summary>
    public sealed class MyTransportControls : MediaTransportControls
    {
        public event EventHandler<string> ControlClicked;

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            HookButtons(this);
        }

        private void HookButtons(DependencyObject parent)
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is ButtonBase button)
                {
                    button.Click -= OnButtonClick;
                    button.Click += OnButtonClick;
                }

                HookButtons(child);
            }
        }

        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            ControlClicked?.Invoke(this, (sender as FrameworkElement)?.Name);
        }
    }
}
