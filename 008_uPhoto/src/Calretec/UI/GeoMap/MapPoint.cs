using System.Collections.Generic;
using System.Linq;
using uStorage.Data;

namespace Calretec.UI.GeoMap
{
    /// <summary>
    /// One geotagged picture placed on the world map.
    /// </summary>
    internal sealed class MapPoint
    {
        private int objectId;

        private PictureFile picture;

        public MapControl.Location Location { get; set; }

        public string Url { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Web Mercator X and Y of the location in metres; points are gridded into pins by it.
        /// </summary>
        public (double, double) MercatorPoint { get; set; }

        public int Count { get; set; }

        /// <summary>
        /// The object id of the picture; pins list their points in this order.
        /// </summary>
        public int Id => objectId;

        public PictureFile Picture => picture;

        public void SetObjectId(int id)
        {
            objectId = id;
        }

        public void SetPicture(PictureFile file)
        {
            picture = file;
        }
    }

    /// <summary>
    /// The pictures shown under one map marker.
    /// </summary>
    internal class ClusterInfo
    {
        public List<MapPoint> MapPoints { get; set; }

        public List<PictureFile> Pictures => MapPoints?.Select(point => point.Picture).ToList() ?? new List<PictureFile>();
    }

    /// <summary>
    /// A marker on the world map: the mean location of the points gridded together.
    /// </summary>
    internal sealed class Pushpin : ClusterInfo
    {
        public MapControl.Location Location { get; set; }
    }
}
