using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Shapes;
using GraphicProcessor;
using MapControl;
using Places = uPhoto.TR.Places;

namespace Calretec.UI
{
    /// <summary>
    /// Picks one point on a map: the centre of a smart album's "is in radius" condition
    /// (ucSmartAlbum_ConditionGPS). Init shows the current point, a click on the map moves it, and
    /// OK leaves the chosen point in Model.
    /// </summary>
    internal sealed class frmMapPoint : FormTR, uPhoto.Controls.ITranslate
    {
        private readonly System.Windows.Forms.Integration.ElementHost elementHost;
        private readonly System.Windows.Forms.Label lbGeoPosition;
        private readonly System.Windows.Forms.Button btOk;
        private readonly System.Windows.Forms.Button btCancel;
        private readonly MapControl.Map _map;
        private readonly MapItemsControl _mapItemsControl;
        private MapItem _mapItem;
        private System.Windows.Point _mouseDown;

        /// <summary>The chosen point; after OK it is the last point clicked on the map.</summary>
        internal GPSDecimal Model { get; private set; }

        internal frmMapPoint()
        {
            elementHost = new System.Windows.Forms.Integration.ElementHost { Dock = DockStyle.Fill };
            lbGeoPosition = new System.Windows.Forms.Label { Dock = DockStyle.Bottom, Height = 24 };
            btOk = new System.Windows.Forms.Button { DialogResult = DialogResult.OK, Width = 90 };
            btCancel = new System.Windows.Forms.Button { DialogResult = DialogResult.Cancel, Width = 90 };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft };
            buttons.Controls.Add(btCancel);
            buttons.Controls.Add(btOk);
            Controls.Add(elementHost);
            Controls.Add(lbGeoPosition);
            Controls.Add(buttons);
            AcceptButton = btOk;
            CancelButton = btCancel;
            ClientSize = new System.Drawing.Size(640, 480);
            StartPosition = FormStartPosition.CenterParent;

            _map = new MapControl.Map();
            _map.MapLayer = new MapTileLayer()
            {
                TileSource = TileSource.Parse(Calretec.UI.Keywords.Link.OpenStreetMapBase),
            };
            elementHost.Child = _map;
            _mapItemsControl = new MapItemsControl();
            _map.Children.Add(_mapItemsControl);
            _map.MouseLeftButtonDown += _mapMouseLeftButtonDown;
            _map.MouseLeftButtonUp += _mapMouseLeftButtonUp;
        }

        public override void Translate()
        {
            Text = Places.Click_on_the_map;
            btOk.Text = uPhoto.TR.Buttons.Ok;
            btCancel.Text = uPhoto.TR.Buttons.Cancel;
        }

        /// <summary>Shows the point and centres the map on it.</summary>
        internal void Init(GPSDecimal point)
        {
            Model = point;
            SetMarker(new Location(Convert.ToDouble(point.Latitude), Convert.ToDouble(point.Longitude)));
            _map.Center = _mapItem.Location;
            _map.ZoomLevel = 10;
        }

        private void _mapMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            _mouseDown = e.GetPosition(_map);
        }

        /// <summary>
        /// A release within 2 pixels of the press is a click and moves the point; a larger movement
        /// panned the map and leaves the point where it is (as in frmIPTCLocation).
        /// </summary>
        private void _mapMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.Windows.Point p = e.GetPosition(_map);
            if (Math.Abs(_mouseDown.X - p.X) < 2 && Math.Abs(_mouseDown.Y - p.Y) < 2)
            {
                SetMarker(_map.ViewToLocation(p));
                Model = new GPSDecimal()
                {
                    Latitude = Convert.ToDecimal(_mapItem.Location.Latitude),
                    Longitude = Convert.ToDecimal(_mapItem.Location.Longitude),
                };
            }
        }

        /// <summary>Places the one marker (created on first use) and shows its coordinates.</summary>
        private void SetMarker(Location location)
        {
            if (_mapItem == null)
            {
                Path path = new Path
                {
                    Fill = Brushes.Green,
                    Stroke = Brushes.White,
                    StrokeThickness = 1.0,
                    Data = System.Windows.Media.Geometry.Parse("M 49.5,0 C 76.8,0 99,22.2 99,49.5 99,55 97.9,60.3 96.3,65.1 87.2,89 49.5,124 49.5,124 49.5,124 11.3,89 2.9,66.6 0.6,60.2 -0.5,55 -0.5,49.5 -0.5,22.2 21.7,0 49.5,0"),
                };
                _mapItem = new MapItem { Location = location, Content = path };
                _mapItemsControl.Items.Add(_mapItem);
            }
            else
            {
                _mapItem.Location = location;
            }
            lbGeoPosition.Text = $"{Places.Coordinates}: {GPSDecimal.ToStringDegree(new GPSDecimal { Latitude = Convert.ToDecimal(location.Latitude), Longitude = Convert.ToDecimal(location.Longitude) })}";
        }
    }
}
