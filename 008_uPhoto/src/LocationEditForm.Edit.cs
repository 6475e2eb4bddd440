using System;
using System.Linq;
using System.Windows.Forms;
using GraphicProcessor;

// The editing half of LocationEditForm, the newer twin of frmIPTCLocation (whose designer names the
// same controls in the same order: textBox1 sub-location, textBox2 country, textBox3 province or
// state, textBox4 city). LocationCommands sets Location, shows the dialog and on OK reads Location
// back: its IPTC block from the four boxes, its GPS from the last click on the map.
partial class LocationEditForm
{
	/// <summary>
	/// The location being edited. Setting it fills the boxes and the map; it must not be null.
	/// </summary>
	internal new uStorage.Data.Location Location
	{
		get
		{
			return location;
		}
		set
		{
			location = value;
			InitFields();
			ShowMarker();
			ApplyCoordinates();
			SetSuggestions();
		}
	}

	/// <summary>A location with no IPTC block blanks all four boxes.</summary>
	private void InitFields()
	{
		textBox1.Text = location.IPTC?.SubLocation ?? string.Empty;
		textBox4.Text = location.IPTC?.City ?? string.Empty;
		textBox3.Text = location.IPTC?.ProvinceState ?? string.Empty;
		textBox2.Text = location.IPTC?.Country ?? string.Empty;
	}

	/// <summary>
	/// With no stored GPS a placeholder marker at 30, -47 and zoom 1 show the world, as in
	/// frmIPTCLocation; the map is centred on the marker.
	/// </summary>
	private void ShowMarker()
	{
		bool hasGps = !location.GPS.Empty();
		double latitude = hasGps ? Convert.ToDouble(location.GPS.Latitude) : 30;
		double longitude = hasGps ? Convert.ToDouble(location.GPS.Longitude) : -47;
		marker = MakeMarker(new MapControl.Location(latitude, longitude));
		map.ZoomLevel = hasGps ? 15 : 1;
		mapItems.Items.Clear();
		mapItems.Items.Add(marker);
		map.Center = new MapControl.Location(marker.Location.Latitude, marker.Location.Longitude);
	}

	private static MapControl.MapItem MakeMarker(MapControl.Location location)
	{
		var path = new System.Windows.Shapes.Path
		{
			Fill = System.Windows.Media.Brushes.Green,
			Stroke = System.Windows.Media.Brushes.White,
			StrokeThickness = 1.0,
			Data = System.Windows.Media.Geometry.Parse("M 49.5,0 C 76.8,0 99,22.2 99,49.5 99,55 97.9,60.3 96.3,65.1 87.2,89 49.5,124 49.5,124 49.5,124 11.3,89 2.9,66.6 0.6,60.2 -0.5,55 -0.5,49.5 -0.5,22.2 21.7,0 49.5,0"),
		};
		return new MapControl.MapItem { Location = location, Content = path };
	}

	/// <summary>With no marker the label shows only its caption (the state after Clear).</summary>
	private void ApplyCoordinates()
	{
		if (marker == null)
		{
			coordinatesLabel.Text = uPhoto.TR.Places.Coordinates;
			return;
		}
		GPSDecimal gps = new GPSDecimal()
		{
			Latitude = Convert.ToDecimal(marker.Location.Latitude),
			Longitude = Convert.ToDecimal(marker.Location.Longitude),
		};
		coordinatesLabel.Text = $"{uPhoto.TR.Places.Coordinates}: {gps}";
	}

	/// <summary>The library's stored locations suggest the values of the four boxes.</summary>
	private void SetSuggestions()
	{
		uStorage.Data.Location[] stored;
		using (new uStorage.DBSessionRead())
		{
			stored = uStorage.DB.DBInstance.Executor.Geo_GetLocations().ToArray();
		}
		Suggest(textBox1, stored.Select(l => l.IPTC?.SubLocation));
		Suggest(textBox4, stored.Select(l => l.IPTC?.City));
		Suggest(textBox3, stored.Select(l => l.IPTC?.ProvinceState));
		Suggest(textBox2, stored.Select(l => l.IPTC?.Country));
	}

	private static void Suggest(TextBox box, System.Collections.Generic.IEnumerable<string> values)
	{
		var suggestions = new AutoCompleteStringCollection();
		suggestions.AddRange(values.Where(v => !string.IsNullOrEmpty(v)).ToArray());
		box.AutoCompleteCustomSource = suggestions;
		box.AutoCompleteSource = AutoCompleteSource.CustomSource;
		box.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
	}

	private void Map_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
	{
		mouseDownPoint = e.GetPosition(map);
	}

	/// <summary>
	/// A release within 2 pixels of the press is a click and moves the marker there; a larger
	/// movement panned the map. The GPS is read back from the marker, so it matches what is drawn.
	/// </summary>
	private void Map_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
	{
		System.Windows.Point p = e.GetPosition(map);
		if (Math.Abs(mouseDownPoint.X - p.X) < 2 && Math.Abs(mouseDownPoint.Y - p.Y) < 2)
		{
			MapControl.Location mapPos = map.ViewToLocation(p);
			if (marker == null)
			{
				marker = MakeMarker(mapPos);
				mapItems.Items.Add(marker);
			}
			else
			{
				marker.Location = mapPos;
			}
			ApplyCoordinates();
			location.GPS = new GPSDecimal()
			{
				Latitude = Convert.ToDecimal(marker.Location.Latitude),
				Longitude = Convert.ToDecimal(marker.Location.Longitude),
			};
		}
	}

	/// <summary>Replaces the whole IPTC block with the trimmed texts; GPS was set by the map.</summary>
	private void okButton_Click(object sender, EventArgs e)
	{
		location.IPTC = new MetaData_IPTC();
		location.IPTC.SubLocation = textBox1.Text.Trim();
		location.IPTC.City = textBox4.Text.Trim();
		location.IPTC.ProvinceState = textBox3.Text.Trim();
		location.IPTC.Country = textBox2.Text.Trim();
	}

	/// <summary>Clearing stores 0,0 as "no coordinates" and drops the marker.</summary>
	private void clearButton_Click(object sender, EventArgs e)
	{
		marker = null;
		location.GPS = new GPSDecimal()
		{
			Latitude = 0,
			Longitude = 0,
		};
		mapItems.Items.Clear();
		ApplyCoordinates();
	}
}
