// Stand-in for XAML Map Control for WPF (namespace MapControl, assembly MapControl.WPF): a map
// renderer is not rebuilt. The map keeps its viewport (center, zoom level, heading), raises
// ViewportChanged when it changes and converts between view points and locations with the Web
// Mercator projection; it loads and draws no tiles.
using System;
using System.Windows;
using System.Windows.Controls;

namespace MapControl
{
    /// <summary>A geographic location in degrees.</summary>
    public class Location
    {
        public Location()
        {
        }

        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }

    /// <summary>A latitude/longitude box; the constructor takes two corners in any order.</summary>
    public class BoundingBox
    {
        public BoundingBox(double latitude1, double longitude1, double latitude2, double longitude2)
        {
            South = Math.Min(latitude1, latitude2);
            North = Math.Max(latitude1, latitude2);
            West = Math.Min(longitude1, longitude2);
            East = Math.Max(longitude1, longitude2);
        }

        public double South { get; }

        public double North { get; }

        public double West { get; }

        public double East { get; }
    }

    public class ViewportChangedEventArgs : EventArgs
    {
        public ViewportChangedEventArgs(bool projectionChanged = false)
        {
            ProjectionChanged = projectionChanged;
        }

        public bool ProjectionChanged { get; }
    }

    /// <summary>Map projection: location to projected map coordinates in metres.</summary>
    public abstract class MapProjection
    {
        public const double Wgs84EquatorialRadius = 6378137.0;

        public abstract Point LocationToMap(Location location);

        public abstract Location MapToLocation(Point point);
    }

    public class WebMercatorProjection : MapProjection
    {
        public override Point LocationToMap(Location location)
        {
            double x = Wgs84EquatorialRadius * location.Longitude * Math.PI / 180.0;
            double y = Wgs84EquatorialRadius * Math.Log(Math.Tan((90.0 + location.Latitude) * Math.PI / 360.0));
            return new Point(x, y);
        }

        public override Location MapToLocation(Point point)
        {
            double longitude = point.X / Wgs84EquatorialRadius * 180.0 / Math.PI;
            double latitude = 90.0 - 360.0 * Math.Atan(Math.Exp(-point.Y / Wgs84EquatorialRadius)) / Math.PI;
            return new Location(latitude, longitude);
        }
    }

    /// <summary>Panel whose children are map layers and items.</summary>
    public class MapPanel : Panel
    {
    }

    /// <summary>The map: viewport state and coordinate conversion.</summary>
    public class MapBase : MapPanel
    {
        private const double TileSize = 256.0;

        private Location center = new Location();
        private double zoomLevel = 1.0;
        private double heading;
        private UIElement mapLayer;

        public event EventHandler<ViewportChangedEventArgs> ViewportChanged;

        public MapProjection MapProjection { get; set; } = new WebMercatorProjection();

        public UIElement MapLayer
        {
            get => mapLayer;
            set
            {
                if (mapLayer != null)
                {
                    Children.Remove(mapLayer);
                }

                mapLayer = value;

                if (mapLayer != null)
                {
                    Children.Insert(0, mapLayer);
                }
            }
        }

        public Location Center
        {
            get => center;
            set
            {
                center = value ?? new Location();
                OnViewportChanged();
            }
        }

        public double ZoomLevel
        {
            get => zoomLevel;
            set
            {
                zoomLevel = Math.Min(Math.Max(value, 1.0), 21.0);
                OnViewportChanged();
            }
        }

        public double Heading
        {
            get => heading;
            set
            {
                heading = value;
                OnViewportChanged();
            }
        }

        /// <summary>Projected metres per view unit at the current zoom level.</summary>
        private double ViewScale => 2.0 * Math.PI * MapProjection.Wgs84EquatorialRadius / (TileSize * Math.Pow(2.0, zoomLevel));

        /// <summary>Converts a point in view coordinates to a location.</summary>
        public Location ViewToLocation(Point point)
        {
            Point centerMap = MapProjection.LocationToMap(center);
            double dx = point.X - ActualWidth / 2.0;
            double dy = point.Y - ActualHeight / 2.0;
            double rad = heading * Math.PI / 180.0;
            double rx = dx * Math.Cos(rad) - dy * Math.Sin(rad);
            double ry = dx * Math.Sin(rad) + dy * Math.Cos(rad);
            return MapProjection.MapToLocation(new Point(centerMap.X + rx * ViewScale, centerMap.Y - ry * ViewScale));
        }

        /// <summary>Converts a location to a point in view coordinates.</summary>
        public Point LocationToView(Location location)
        {
            Point centerMap = MapProjection.LocationToMap(center);
            Point map = MapProjection.LocationToMap(location);
            double rx = (map.X - centerMap.X) / ViewScale;
            double ry = -(map.Y - centerMap.Y) / ViewScale;
            double rad = -heading * Math.PI / 180.0;
            double dx = rx * Math.Cos(rad) - ry * Math.Sin(rad);
            double dy = rx * Math.Sin(rad) + ry * Math.Cos(rad);
            return new Point(ActualWidth / 2.0 + dx, ActualHeight / 2.0 + dy);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            foreach (UIElement child in Children)
            {
                child.Measure(availableSize);
            }

            return new Size(double.IsInfinity(availableSize.Width) ? 0.0 : availableSize.Width, double.IsInfinity(availableSize.Height) ? 0.0 : availableSize.Height);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            foreach (UIElement child in Children)
            {
                child.Arrange(new Rect(finalSize));
            }

            return finalSize;
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            OnViewportChanged();
        }

        protected virtual void OnViewportChanged()
        {
            ViewportChanged?.Invoke(this, new ViewportChangedEventArgs());
        }
    }

    public class Map : MapBase
    {
    }

    /// <summary>An item placed on the map at a location.</summary>
    public class MapItem : ListBoxItem
    {
        public Location Location { get; set; }
    }

    /// <summary>An items control whose items are placed on the map.</summary>
    public class MapItemsControl : ListBox
    {
        protected override DependencyObject GetContainerForItemOverride() => new MapItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is MapItem;
    }
}
