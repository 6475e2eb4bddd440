using Calretec.View;
using uStorage;

namespace Calretec.ViewModel
{
    /// <summary>
    /// View model of the WPF places summary: how many library photos carry GPS and IPTC data.
    /// </summary>
    internal sealed class PlacesInfoWpfViewModel
    {
        public GeoTagStatisticsViewModel Statistics { get; } = new GeoTagStatisticsViewModel();

        public PlacesInfoWpfViewModel()
        {
            DB.DBInstance.Executor.Geo_CountFiles(out int gpsYes, out int gpsNo, out int iptcYes, out int iptcNo, out int total);
            Statistics.SetCounts(gpsYes, gpsNo, iptcYes, iptcNo, total);
        }
    }
}
