// Stand-in for XAML Map Control for WPF (namespace MapControl): tile sources, the tile layer and
// the tile image loader's cache settings. No tile is downloaded or drawn.
using System;
using System.Windows.Controls;

namespace MapControl
{
    /// <summary>A tile source parsed from a URI template; no tile is loaded, so the template is not kept.</summary>
    public class TileSource
    {
        public static TileSource Parse(string uriTemplate)
        {
            return new TileSource();
        }
    }

    public class MapTileLayer : Panel
    {
        public TileSource TileSource { get; set; }

        public string SourceName { get; set; }
    }

    public static class TileImageLoader
    {
        /// <summary>Tile cache shared by all tile layers.</summary>
        public static Microsoft.Extensions.Caching.Distributed.IDistributedCache Cache { get; set; }

        public static string DefaultCacheFolder =>
            System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MapControl", "TileCache");
    }
}
