using Calretec.BusinessLogic.GeoApi;

namespace Calretec.UI.GeoMap
{
    /// <summary>
    /// The map tile URL template the geo service handed out, for the current theme.
    /// </summary>
    internal static class MapTiles
    {
        /// <summary>
        /// Null until the service has answered (GeoApiClient.MapTilesProviderAvailable).
        /// </summary>
        public static string GetUrl()
        {
            var settings = GeoApiClient.MapsSettings;
            if (settings == null)
            {
                return null;
            }

            return Calretec.WinUI.Theme.IsDark ? settings.MapUrlDark : settings.MapUrlLight;
        }
    }
}
