/*
 * Sets up a WPF map page that shows photo clusters. The constructor binds the page to its view
 * model and gives the view model a back-reference to the page. It then installs a tile layer built
 * from MapTiles.GetUrl, with a source name chosen by the dark theme, sets a file cache for tile
 * images and asks the view model to query. On load the map gets a fixed zoom and centre. A press
 * and release at the same spot on a cluster image publishes that cluster's pictures on the message
 * bus.
 */
using MapControl;
using Microsoft.Extensions.Caching.Distributed;
using Calretec.ViewModel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Calretec.UI.GeoMap;
using Calretec.BusinessLogic;
using Calretec.UI;

namespace Calretec.UI.GeoMap
{
    /// <summary>
    /// Interaction logic for MapControlWpf.xaml
    /// </summary>
    public partial class MapControlWpf : Page
    {
        /// <summary>
        /// Press position relative to the page, stored so the release handler can tell a click from
        /// a drag.
        /// </summary>
        private Point mouseLeftDown;

        internal MapControlWpfViewModel ViewModel { get; } = new MapControlWpfViewModel();

        public MapControlWpf()
        {
            InitializeComponent();
            DataContext = ViewModel;
            (DataContext as MapControlWpfViewModel).Owner = this;
            Loaded += MapControlWpf_Loaded;

            var url = MapTiles.GetUrl();
            Map.MapLayer = new MapTileLayer
            {
                TileSource = TileSource.Parse(url),
                SourceName = Calretec.WinUI.Theme.IsDark ? "NullMemory" : "Microsoft",
            };

            // Tile images are cached as files in the library's default cache folder.
            TileImageLoader.Cache = new MapControl.Caching.ImageFileCache(new MapControl.Caching.ImageFileCacheOptions() { ExpirationScanFrequency = TimeSpan.Zero, Path = MapControl.TileImageLoader.DefaultCacheFolder }, null);

            // Called last, after Owner and the tile layer have been set.
            ViewModel.Query();
        }

        private void MapControlWpf_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on every Loaded event, so the page resets to zoom 3 and this centre each time
            // it is loaded.
            Map.ZoomLevel = 3;

            Map.Center = new MapControl.Location(29.784548925794873, -3.723712120538159);
        }

        private void Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var position = e.GetPosition(this);
            // Exact point equality: a release even a fraction of a pixel away from the press
            // publishes nothing.
            if (position == mouseLeftDown)
            {
                // The image's DataContext must be a ClusterInfo. Its pictures are published so
                // the photos can be opened as a list.
                Messages.Instance.Publish(new MapWpfShowPhotosCluster(((sender as FrameworkElement).DataContext as ClusterInfo).Pictures));
            }
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            mouseLeftDown = e.GetPosition(this);
        }

    }
}
