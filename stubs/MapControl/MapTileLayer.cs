// Stand-in for XAML Map Control for WPF (namespace MapControl): tile sources, the tile layer and
// the tile image loader's cache settings. No tile is downloaded or drawn.
using System;
using System.Windows.Controls;

namespace MapControl
{
    /// <summary>A tile URI template such as "https://tile.example/{z}/{x}/{y}.png".</summary>
    public class TileSource
    {
        public string UriTemplate { get; set; }

        public static TileSource Parse(string uriTemplate)
        {
            return new TileSource { UriTemplate = uriTemplate };
        }

        /// <summary>The URI of one tile, from the template's {x}, {y} and {z} placeholders.</summary>
        public virtual Uri GetUri(int x, int y, int zoomLevel)
        {
            if (string.IsNullOrEmpty(UriTemplate))
            {
                return null;
            }

            return new Uri(UriTemplate.Replace("{x}", x.ToString()).Replace("{y}", y.ToString()).Replace("{z}", zoomLevel.ToString()));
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
