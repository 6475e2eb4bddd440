using System;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace Calretec.WinUI
{
    /// <summary>
    /// Layout values of the content frame that the settings restore (the info panel's width).
    /// </summary>
    public partial class AnimatedHostModel : ObservableObject
    {
        [ObservableProperty]
        private GridLength _rightPanelWidth = new GridLength(200);
    }

    /// <summary>
    /// The right-hand info panel beside the content.
    /// </summary>
    public sealed class InfoPanel : UserControl
    {
        private readonly Grid root = new Grid();

        public InfoPanel()
        {
            Content = root;
        }

        public ViewModels.InfoPanelViewModel ViewModel { get; } = new ViewModels.InfoPanelViewModel();

        /// <summary>Null leaves the panel transparent (the window's backdrop shows through).</summary>
        public void SetPanelBackground(Brush brush) => root.Background = brush;
    }

    /// <summary>
    /// The centre of the main window: the current screen (a uState's view) with the info panel on
    /// its right, and the library status shown over it (loading, load failed with a retry button,
    /// database unavailable).
    /// </summary>
    public sealed class AnimatedHost : UserControl
    {
        private readonly Grid root = new Grid();
        private readonly ContentPresenter presenter = new ContentPresenter();
        private readonly StackPanel statusPanel = new StackPanel { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center, Spacing = 12 };
        private readonly TextBlock statusText = new TextBlock { TextWrapping = TextWrapping.Wrap };
        private readonly Button retryButton = new Button { Content = uPhoto.TR.Library.Retry, Visibility = Visibility.Collapsed };
        private readonly ColumnDefinition rightColumn = new ColumnDefinition();
        private bool libraryLoaded;
        private bool databaseUnavailable;

        public AnimatedHost()
        {
            root.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            rightColumn.Width = Model.RightPanelWidth;
            root.ColumnDefinitions.Add(rightColumn);
            Model.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(AnimatedHostModel.RightPanelWidth))
                    rightColumn.Width = Model.RightPanelWidth;
            };

            root.Children.Add(presenter);
            Grid.SetColumn(InfoPanel, 1);
            root.Children.Add(InfoPanel);

            statusPanel.Children.Add(statusText);
            statusPanel.Children.Add(retryButton);
            root.Children.Add(statusPanel);
            retryButton.Click += (_, _) =>
            {
                retryButton.Visibility = Visibility.Collapsed;
                statusText.Text = string.Empty;
                RetryLoadRequested?.Invoke();
            };

            Content = root;
        }

        public AnimatedHostModel Model { get; } = new AnimatedHostModel();

        public InfoPanel InfoPanel { get; } = new InfoPanel();

        /// <summary>Raised by the retry button after the library failed to load.</summary>
        public event Action RetryLoadRequested;

        /// <summary>Width of the content area in physical pixels.</summary>
        public double PixelsWidth => ActualWidth * (XamlRoot?.RasterizationScale ?? 1.0);

        /// <summary>
        /// Shows a screen (the view of the current state); the screen left and the screen shown
        /// are told (INavigationCallbacks), so the shown one subscribes to its messages and draws.
        /// </summary>
        public void Navigate(object view)
        {
            if (presenter.Content == view)
                return;
            var from = presenter.Content as Infrastructure.INavigationCallbacks;
            var to = view as Infrastructure.INavigationCallbacks;
            from?.NavigatingFrom();
            to?.NavigatingTo();
            presenter.Content = view;
            from?.NavigatedFrom();
            to?.NavigatedTo();
        }

        public void SetLibraryLoaded()
        {
            libraryLoaded = true;
            UpdateStatus(null);
        }

        public void SetLibraryLoadFailed(string error)
        {
            libraryLoaded = false;
            UpdateStatus(error);
            retryButton.Visibility = Visibility.Visible;
        }

        public void SetDatabaseUnavailable(bool unavailable)
        {
            databaseUnavailable = unavailable;
            UpdateStatus(null);
        }

        private void UpdateStatus(string error)
        {
            if (error != null)
                statusText.Text = uPhoto.TR.Library.LoadFailedMessage + " " + error;
            else if (databaseUnavailable)
                statusText.Text = uPhoto.TR.Library.DatabaseUnavailableMessage;
            else
                statusText.Text = string.Empty;
            statusPanel.Visibility = statusText.Text.Length > 0 ? Visibility.Visible : Visibility.Collapsed;
            presenter.IsHitTestVisible = libraryLoaded && !databaseUnavailable;
        }
    }
}
