using Calretec.UI.GeoMap;
using Calretec.View;
using uStorage;

namespace Calretec.ViewModel
{
    /// <summary>
    /// View model of the WPF world map page: the pins of every geotagged photo in the library.
    /// </summary>
    internal sealed class MapControlWpfViewModel
    {
        public MapControlWpf Owner { get; set; }

        public WorldMapViewModel WorldMap { get; } = new WorldMapViewModel();

        public Calretec.WinUI.ObservableCollectionEx<Pushpin> Pushpins => WorldMap.Pushpins;

        /// <summary>
        /// Binds the world map to the owner page and loads the library's geotagged photos.
        /// </summary>
        public void Query()
        {
            WorldMap.mapControl = Owner;
            Owner.MapItems1.ItemsSource = WorldMap.Pushpins;
            WorldMap.Initialize();
            WorldMap.SetPictures(DB.DBInstance.Executor.Geo_GetGPSPhotos());
        }
    }
}
