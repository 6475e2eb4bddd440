using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Calretec.WinUI
{
    /// <summary>
    /// The main window's four-panel layout, built in code (the WinUI XAML compiler does not run
    /// here): a title bar area with the navigation bar (menu and search), the toolbar below it, the
    /// library navigation tree on the left and the content frame in the centre.
    /// </summary>
    public sealed class MainShell : UserControl
    {
        private readonly Grid root = new Grid();
        private readonly Border topbarHost = new Border();
        private readonly Border toolbarHost = new Border();
        private readonly Border leftHost = new Border();
        private readonly Border centerHost = new Border();
        private readonly Border keywordsHost = new Border();

        public MainShell()
        {
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            root.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            root.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(260) });
            root.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            root.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            TitleBarArea = new Grid { MinHeight = 32 };
            TitleBarArea.Children.Add(topbarHost);
            Grid.SetColumnSpan(TitleBarArea, 3);
            root.Children.Add(TitleBarArea);

            Grid.SetRow(toolbarHost, 1);
            Grid.SetColumnSpan(toolbarHost, 3);
            root.Children.Add(toolbarHost);

            Grid.SetRow(leftHost, 2);
            root.Children.Add(leftHost);

            Grid.SetRow(centerHost, 2);
            Grid.SetColumn(centerHost, 1);
            root.Children.Add(centerHost);

            Grid.SetRow(keywordsHost, 2);
            Grid.SetColumn(keywordsHost, 2);
            root.Children.Add(keywordsHost);

            Content = root;
        }

        /// <summary>The strip the window uses as its title bar (MainWindow.SetTitleBar).</summary>
        public Grid TitleBarArea { get; }

        public void SetTopbar(UIElement topbar) => topbarHost.Child = topbar;

        public void SetToolbar(UIElement toolbar) => toolbarHost.Child = toolbar;

        public void SetCenterContent(UIElement content) => centerHost.Child = content;

        public void SetLeftPanel(UIElement panel) => leftHost.Child = panel;

        /// <summary>The keywords panel, right of the content (shown or hidden by the toolbar's switch).</summary>
        public void SetKeywordsPanel(FrameworkElement panel)
        {
            // Its width is the panel's own, so a hidden panel takes no room.
            panel.Width = 220;
            keywordsHost.Child = panel;
        }

        /// <summary>Shows or hides the left navigation panel (the toolbar's tree view switch).</summary>
        public void ShowLeftPanel(bool visible)
        {
            leftHost.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            root.ColumnDefinitions[0].Width = visible ? new GridLength(260) : new GridLength(0);
        }
    }
}
