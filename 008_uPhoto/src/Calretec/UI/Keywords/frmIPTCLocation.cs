/*
 * Lets the user edit a location's address and pick its coordinates by clicking a tile map hosted
 * inside a WinForms dialog. The constructor builds a WPF map with one items layer, and _Edit binds
 * a location, fills the text boxes, draws a marker and loads autocomplete suggestions from stored
 * locations. A short click creates or moves the single marker and writes its coordinates into the
 * location's GPS, while Clear removes the marker and zeroes the GPS. OK writes the trimmed address
 * text into a fresh IPTC record on the same location object that Model returns.
 */
using GraphicProcessor;
using MapControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Shapes;
using uPhoto;
using uStorage.Data;
using Places = uPhoto.TR.Places;

namespace Calretec.UI.Keywords
{
    public partial class frmIPTCLocation : FormTR
    {
        /// <summary>
        /// Builds the map once; _Edit has to run before any map click or button, because those
        /// handlers dereference _location.
        /// </summary>
        internal frmIPTCLocation()
        {
            InitializeComponent();
            _map = new MapControl.Map();
            // Tiles come from the URL template in Link.OpenStreetMapBase, parsed by
            // TileSource.Parse.
            _map.MapLayer = new MapTileLayer()
            {
                TileSource = TileSource.Parse(Link.OpenStreetMapBase),
            };
            // ElementHost bridges the WPF map into the WinForms group box, which docks it to fill.
            elementHost.Child = _map;
            _mapItemsControl = new MapControl.MapItemsControl();
            _map.Children.Add(_mapItemsControl);
            // Press and release are paired so that a click can be told apart from a drag that pans
            // the map.
            _map.MouseLeftButtonDown += _mapMouseLeftButtonDown;
            _map.MouseLeftButtonUp += _mapMouseLeftButtonUp;
        }

        MapControl.MapItemsControl _mapItemsControl;

        /// <summary>
        /// Same object the caller passed to _Edit, so GPS and IPTC changes land directly on the
        /// caller's instance.
        /// </summary>
        uStorage.Data.Location _location;
        /// <summary>
        /// Pointer position at the last left-button press, in map view coordinates.
        /// </summary>
        Point _mouseDown;
        Map _map;
        /// <summary>
        /// The one marker on the map; null after Clear until the next click creates a new one.
        /// </summary>
        private MapControl.MapItem _mapItem;
        public uStorage.Data.Location Model
        {
            get
            {
                return _location;
            }
        }
        /// <summary>
        /// Replaces the designer's texts with localized strings from the Places and Buttons
        /// resources.
        /// </summary>
        public override void Translate()
        {
            base.Translate();
            this.Text = Places.Edit_location;
            gbJournal.Text = Places.Location_address;
            lbSubLocation.Text = Places.Sublocation;
            lbCity.Text = Places.City;
            lbProvince.Text = Places.Province;
            lbCountry.Text = Places.Country;

            gbMap.Text = Places.Click_on_the_map;
            lbGeoPosition.Text = Places.Coordinates;
            btCancel.Text = uPhoto.TR.Buttons.Cancel;
            btOk.Text = uPhoto.TR.Buttons.Ok;
            btClear.Text = Places.Clear;
        }
        /// <summary>
        /// Counts as a click only if the pointer moved less than 2 units on both axes: down at
        /// (100,100) and up at (101,100.5) places the marker, while up at (110,100) is treated as a
        /// pan and changes nothing.
        /// </summary>
        private void _mapMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

            Point p = e.GetPosition(_map);
            if (Math.Abs(_mouseDown.X - p.X) < 2)
            {
                if (Math.Abs(_mouseDown.Y - p.Y) < 2)
                {
                    // ViewToLocation turns the view point into latitude and longitude for the
                    // current zoom and pan.
                    MapControl.Location mapPos = _map.ViewToLocation(p);
                    CreateMapItem(mapPos);
                    ApplyAddressInfo();
                    // Stored as decimals converted from the marker's double coordinates, so the
                    // GPS matches the label just written.
                    this._location.GPS = new GPSDecimal()
                    {
                        Latitude = Convert.ToDecimal(this._mapItem.Location.Latitude),
                        Longitude = Convert.ToDecimal(this._mapItem.Location.Longitude),
                    };
                }
            }
        }
        /// <summary>
        /// Builds a marker item at the given coordinates, drawn as a green path with a white
        /// outline from a fixed geometry.
        /// </summary>
        private  MapControl.MapItem MakePath(double latitude, double longitude)
        {
            var path = new Path();

            path.Fill = Brushes.Green;
            path.Stroke = Brushes.White;
            path.StrokeThickness = 1.0;
            path.Data = System.Windows.Media.Geometry.Parse(@"M 49.5,0 C 76.800003,0 99,22.199999 99,49.5 99,55 97.900002,60.299999 96.300003,65.099998 96.099998,65.699997 95.800003,66.199997 95.599998,66.699997 87.199997,89 49.5,124 49.5,124 49.5,124 11.3,89 2.8999999,66.599998 2.6999998,66.099998 2.3999999,65.699997 2.1999998,65.099998 0.59999996,60.2 -0.5,55 -0.5,49.5 -0.5,22.199999 21.699997,0 49.5,0");


            var item = new MapItem
            {
                Location = new MapControl.Location(latitude, longitude),
                Content = path,
            };
            return item;
        }
        /// <summary>
        /// Moves the existing marker rather than adding another, so the items control keeps a
        /// single item; only when no marker exists is one created and added.
        /// </summary>
        private void CreateMapItem(MapControl.Location mapPos)
        {
            if (this._mapItem == null)
            {
                this._mapItem = MakePath(mapPos.Latitude, mapPos.Longitude);
                this._mapItemsControl.Items.Add(this._mapItem);
            }
            else
            {
                _mapItem.Location = mapPos;
            }
        }
        /// <summary>
        /// With no marker the label shows only the caption; otherwise it shows the caption followed
        /// by the GPSDecimal's string form.
        /// </summary>
        private void ApplyAddressInfo()
        {
            if (this._mapItem == null)
            {
                lbGeoPosition.Text = Places.Coordinates;
                return;
            }
            GPSDecimal gps = new GPSDecimal()
            {
                Latitude = Convert.ToDecimal(this._mapItem.Location.Latitude),
                Longitude = Convert.ToDecimal(this._mapItem.Location.Longitude),
            };
            lbGeoPosition.Text = $"{Places.Coordinates}: {gps}";
        }
        private void _mapMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            _mouseDown = e.GetPosition(_map);
        }
        /// <summary>
        /// Order matters: _initFields sets the marker through _redraw before ApplyAddressInfo reads
        /// it for the label.
        /// </summary>
        internal void _Edit(uStorage.Data.Location model)
        {
            this._location = model;
            _initFields();
            ApplyAddressInfo();
            _map.Focus();

            uStorage.Data.Location[] results;
            // The query is materialized with ToArray inside the using block, so it runs while the
            // read session is open.
            using (uStorage.DBSessionRead session = new uStorage.DBSessionRead())
            {
                results = uStorage.DB.DBInstance.Executor.Geo_GetLocations().ToArray();
            }
            AutoCompleteStringCollection colCity = new AutoCompleteStringCollection();
            // Each box gets suggestions from its matching IPTC field across all stored locations,
            // skipping null or empty values; SuggestAppend shows a dropdown and completes the text
            // inline.
            colCity.AddRange(results.Where(f => false == string.IsNullOrEmpty(f.IPTC.City)).Select(f => f.IPTC.City).ToArray());
            tbCity.AutoCompleteCustomSource = colCity;
            tbCity.AutoCompleteSource = AutoCompleteSource.CustomSource;
            tbCity.AutoCompleteMode = AutoCompleteMode.SuggestAppend;

            AutoCompleteStringCollection colCountry = new AutoCompleteStringCollection();
            colCountry.AddRange(results.Where(f =>false== string.IsNullOrEmpty(f.IPTC.Country)).Select(f => f.IPTC.Country).ToArray());
            tbCountry.AutoCompleteCustomSource = colCountry;
            tbCountry.AutoCompleteSource = AutoCompleteSource.CustomSource;
            tbCountry.AutoCompleteMode = AutoCompleteMode.SuggestAppend;

            AutoCompleteStringCollection colProvince = new AutoCompleteStringCollection();
            colProvince.AddRange(results.Where(f =>false== string.IsNullOrEmpty(f.IPTC.ProvinceState)).Select(f => f.IPTC.ProvinceState).ToArray());
            tbProvinceState.AutoCompleteCustomSource = colProvince;
            tbProvinceState.AutoCompleteSource = AutoCompleteSource.CustomSource;
            tbProvinceState.AutoCompleteMode = AutoCompleteMode.SuggestAppend;

            AutoCompleteStringCollection colSubLocation = new AutoCompleteStringCollection();
            colSubLocation.AddRange(results.Where(f =>false == string.IsNullOrEmpty(f.IPTC.SubLocation)).Select(f => f.IPTC.SubLocation).ToArray());
            tbSubLocation.AutoCompleteCustomSource = colSubLocation;
            tbSubLocation.AutoCompleteSource = AutoCompleteSource.CustomSource;
            tbSubLocation.AutoCompleteMode = AutoCompleteMode.SuggestAppend;

        }
        /// <summary>
        /// A null location leaves the fields and map untouched; a location with no IPTC record
        /// blanks all four boxes.
        /// </summary>
        void _initFields()
        {
            if (this._location != null )
            {
                if (this._location.IPTC != null)
                {
                    this.tbSubLocation.Text = this._location.IPTC.SubLocation;
                    this.tbCity.Text = this._location.IPTC.City;
                    this.tbProvinceState.Text = this._location.IPTC.ProvinceState;
                    this.tbCountry.Text = this._location.IPTC.Country;
                }
                else
                {
                    this.tbProvinceState.Text = string.Empty;
                    this.tbCountry.Text = string.Empty;
                    this.tbCity.Text = string.Empty;
                    this.tbSubLocation.Text = string.Empty;
                }
                _redraw();
            }
        }
        /// <summary>
        /// Needs a non-null _location; with GPS set it zooms to 15 on that point, otherwise it
        /// places a marker at a fixed default point at zoom 1, then centres the map on the marker.
        /// </summary>
        internal void _redraw()
        {
            if (!_location.GPS.Empty())
            {
                this._mapItem = MakePath(Convert.ToDouble(_location.GPS.Latitude), Convert.ToDouble(_location.GPS.Longitude));
                this._mapItemsControl.Items.Add(this._mapItem);
                this._map.ZoomLevel = 15;
            }
            else
            {
                this._mapItem = MakePath(Convert.ToDouble(30), Convert.ToDouble(-47));
                this._map.ZoomLevel = 1;
            }
            // Clearing before the add leaves exactly one marker in the layer.
            this._mapItemsControl.Items.Clear();
            this._mapItemsControl.Items.Add(this._mapItem);

            this._map.Center = new MapControl.Location(_mapItem.Location.Latitude, _mapItem.Location.Longitude);
        }
        private void btButtonOk_Click(object sender, EventArgs e)
        {
            // A new MetaData_IPTC replaces the old one, so only these four trimmed fields are
            // carried forward.
            this._location.IPTC = new MetaData_IPTC();
            this._location.IPTC.City = this.tbCity.Text.Trim();
            this._location.IPTC.Country = this.tbCountry.Text.Trim();
            this._location.IPTC.ProvinceState = this.tbProvinceState.Text.Trim();
            this._location.IPTC.SubLocation = this.tbSubLocation.Text.Trim();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// GPS is reset to 0,0 and the marker is dropped, so the next click creates a new one.
        /// </summary>
        private void btButtonClear_Click(object sender, EventArgs e)
        {
            this._mapItem = null;
            this._location.GPS = new GPSDecimal()
            {
                Latitude = 0,
                Longitude = 0,
            };
            this._mapItemsControl.Items.Clear();
            ApplyAddressInfo();
        }
    }
}
