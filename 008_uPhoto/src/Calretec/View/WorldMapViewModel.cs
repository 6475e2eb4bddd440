using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using MapControl;
using Calretec.WinUI;

namespace Calretec.View;

/// <summary>
/// Represents the view model for the world map window.
/// </summary>
internal sealed class WorldMapViewModel
{
	/// <summary>
	/// Represents the pushpins.
	/// </summary>
	private readonly ObservableCollectionEx<Calretec.UI.GeoMap.Pushpin> _pushpins = new ObservableCollectionEx<Calretec.UI.GeoMap.Pushpin>();

	/// <summary>
	/// Represents the map control.
	/// </summary>
	internal Calretec.UI.GeoMap.MapControlWpf mapControl;

	/// <summary>
	/// Represents the map points.
	/// </summary>
	internal List<Calretec.UI.GeoMap.MapPoint> mapPoints;

	/// <summary>
	/// Represents the viewport subscription.
	/// </summary>
	private System.IDisposable viewportSubscription;

	/// <summary>
	/// Represents the thumbnail background brush.
	/// </summary>
	private System.Windows.Media.SolidColorBrush thumbnailBackground;

	/// <summary>
	/// Gets the pushpins.
	/// </summary>
	public Calretec.WinUI.ObservableCollectionEx<Calretec.UI.GeoMap.Pushpin> Pushpins => _pushpins;

	/// <summary>
	/// Gets the thumbnail background brush.
	/// </summary>
	/// <returns>Return the background brush.</returns>
	internal System.Windows.Media.SolidColorBrush GetThumbnailBackground()
	{
		return thumbnailBackground;
	}

	/// <summary>
	/// Sets the thumbnail background brush.
	/// </summary>
	/// <param name="value">The thumbnail background brush.</param>
	internal void SetThumbnailBackground(System.Windows.Media.SolidColorBrush value)
	{
		thumbnailBackground = value;
	}

	/// <summary>
	/// Initializes the view model.
	/// </summary>
	internal void Initialize()
	{
		System.Windows.Media.SolidColorBrush solidColorBrush = Calretec.WinUI.Theme.IsDark ? new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Gray) : new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Gainsboro);
		SetThumbnailBackground(solidColorBrush);
		// Viewport events come in bursts while the map is dragged or zoomed; Sample rebuilds the
		// pins at most once every 200 ms, and ObserveOnDispatcher moves the rebuild onto the UI
		// thread that owns the pushpin collection.
		viewportSubscription = System.Reactive.Linq.Observable.FromEventPattern<System.EventHandler<MapControl.ViewportChangedEventArgs>, MapControl.ViewportChangedEventArgs>(AddViewportChangedHandler, RemoveViewportChangedHandler).Select((System.Reactive.EventPattern<MapControl.ViewportChangedEventArgs> _) => System.Reactive.Unit.Default).Sample(System.TimeSpan.FromMilliseconds(200.0))
			.ObserveOnDispatcher()
			.Subscribe(OnViewportSampled);
		mapControl.NoMapTilesBorder.Visibility = (Calretec.BusinessLogic.GeoApi.GeoApiClient.MapTilesProviderAvailable ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible);
	}

	/// <summary>
	/// Called when viewport changed.
	/// </summary>
	/// <param name="sender">Event source.</param>
	/// <param name="e">Event data.</param>
	private void OnViewportChanged(object? sender, ViewportChangedEventArgs? e)
	{
		if (mapPoints != null)
		{
			BoundingBox boundingBox = GetBoundingBox(mapControl.Map);
			// Pins are placed at the mean of their points, so a pin can fall outside the view even
			// when some of its points are inside; a second filter removes such pins.
			_pushpins.SetContent(GetPushpins(mapPoints, mapControl.Map).Where((Calretec.UI.GeoMap.Pushpin pin) => IsInBoundingBox(pin.Location, boundingBox)).ToList());
		}
	}

	/// <summary>
	/// Applies the photo file.
	/// </summary>
	/// <param name="files">The photo files.</param>
	internal void SetPictures(System.Collections.Generic.List<uStorage.Data.PictureFile> files)
	{
		// 對外選取的來源圖片 PictureFile 進行轉換, 判斷這個圖片是否有來自 GPS 的經緯度座標
		mapPoints = new List<Calretec.UI.GeoMap.MapPoint>();
		uStorage.Data.PictureFile picture;
		foreach (uStorage.Data.PictureFile item in files)
		{
			picture = item;

			// 經度
			double longitude = picture.MetaDataArray.GPS.Longitude.ToDouble();
			// EXIF keeps degrees without a sign, and the W or S reference makes the value
			// negative.
			if (picture.MetaDataArray.GPS.LongitudeRef == "W")
			{
				longitude *= -1;
			}

			// 緯度
			double latitude = picture.MetaDataArray.GPS.Latitude.ToDouble();
			if (picture.MetaDataArray.GPS.LatitudeRef == "S")
			{
				latitude *= -1;
			}

			// A picture that fails while its map point is being built is left off the map without
			// stopping the rest.
			try
			{
				Calretec.UI.GeoMap.MapPoint client = new Calretec.UI.GeoMap.MapPoint
				{
					Location = new MapControl.Location(latitude, longitude),
					Url = uCoreServices.ThumbnailsEngine.GetThumbnailUrl(picture.ObjID),
					Name = picture.Name
				};
				client.SetObjectId(picture.ObjID);
				client.MercatorPoint = ToWebMercator(latitude, longitude);
				client.Count = 1;
				client.SetPicture(picture);
				mapPoints.Add(client);
			}
			catch
			{
			}
		}

		// Rebuilds the pins at once rather than waiting for the next viewport event.
		OnViewportChanged(null, null);
	}

	/// <summary>
	/// Determines whether location is in the bounding box.
	/// </summary>
	/// <param name="location">The location.</param>
	/// <param name="boundingBox">The bounding box.</param>
	/// <returns>Return true if it is in bounding box; otherwise false.</returns>
	private static bool IsInBoundingBox(MapControl.Location location, MapControl.BoundingBox boundingBox)
	{
		if (location.Latitude >= boundingBox.South && location.Latitude <= boundingBox.North)
		{
			if (location.Longitude >= boundingBox.West)
			{
				return location.Longitude <= boundingBox.East;
			}

			return false;
		}

		return false;
	}

	/// <summary>
	/// Returns a bounding box.
	/// </summary>
	/// <param name="map">The map control.</param>
	/// <returns>Return the bounding box.</returns>
	private static MapControl.BoundingBox GetBoundingBox(MapControl.Map map) // It is used to determine the current map range (normal calculation)
	{
		MapControl.Location center = map.Center;
		double zoomLevel = map.ZoomLevel;
		double actualWidth = map.ActualWidth;
		double actualHeight = map.ActualHeight;
		// A map that has not been laid out yet has no size, so an empty box keeps every point out
		// of view instead of dividing by a zero-sized area.
		if (actualWidth < 1.0 || actualHeight < 1.0)
		{
			return new MapControl.BoundingBox(0.0, 0.0, 0.0, 0.0);
		}

		// Ground metres per pixel at this latitude: 156543.03392 is the equator's metres per pixel
		// at zoom 0 for 256-pixel tiles, and each zoom level halves it. At zoom 10 on the equator
		// that is about 152.9 m per pixel.
		double num = (156543.03392 * System.Math.Cos(center.Latitude * System.Math.PI / 180.0)) / System.Math.Pow(2.0, zoomLevel);
		double num2 = (actualWidth / 2.0) * num;
		// Half the view height in degrees of latitude, taking one degree as about 111320 m.
		double value = ((actualHeight / 2.0) * num) / 111320.0;
		// A degree of longitude shrinks with the cosine of latitude, so the same half-width in
		// metres spans more degrees away from the equator.
		double value2 = num2 / (111320.0 * System.Math.Cos(center.Latitude * System.Math.PI / 180.0));
		double num3 = center.Latitude + value;
		double num4 = center.Longitude - value2;
		double num5 = center.Latitude - value;
		double num6 = center.Longitude + value2;
		return new MapControl.BoundingBox(num3, num4, num5, num6);
	}

	/// <summary>
	/// Returns a bounding box.
	/// </summary>
	/// <param name="map">The map control.</param>
	/// <param name="scale">The scale factor.</param>
	/// <returns>Return the scaled bounding box.</returns>
	private static MapControl.BoundingBox GetBoundingBox(MapControl.Map map, double scale) // It is used to determine the current map range (normal calculation)
	{
		MapControl.BoundingBox boundingBox = GetBoundingBox(map);
		// Grows the box around its centre; a scale of 1.5 adds a quarter of the height above and
		// below, and a quarter of the width on each side.
		double num = (boundingBox.North - boundingBox.South) * (scale - 1.0) / 2.0;
		double num2 = (boundingBox.East - boundingBox.West) * (scale - 1.0) / 2.0;
		return new MapControl.BoundingBox(boundingBox.North + num, boundingBox.West - num2, boundingBox.South - num, boundingBox.East + num2);
	}

	/// <summary>
	/// Returns the collection of pushpins.
	/// </summary>
	/// <param name="points">The map point collection.</param>
	/// <param name="map">The map control.</param>
	/// <returns>Return a list of pushpins.</returns>
	internal static List<Calretec.UI.GeoMap.Pushpin> GetPushpins(System.Collections.Generic.IReadOnlyList<Calretec.UI.GeoMap.MapPoint> points, MapControl.Map map)
	{
		if (points.Count == 0)
		{
			return new List<Calretec.UI.GeoMap.Pushpin>();
		}

		// Only points inside a box 1.5 times the view go on to the costlier screen projection and
		// gridding.
		MapControl.BoundingBox extendedBounds = GetBoundingBox(map, 1.5);
		List<Calretec.UI.GeoMap.MapPoint> list = points.AsParallel().Where((Calretec.UI.GeoMap.MapPoint point) => IsInBoundingBox(point.Location, extendedBounds)).ToList();
		if (list.Count == 0)
		{
			return new List<Calretec.UI.GeoMap.Pushpin>();
		}

		double gridSize = GetGridSize(map.ZoomLevel);
		System.Collections.Generic.Dictionary<(int, int), Calretec.UI.GeoMap.Pushpin> dictionary = new System.Collections.Generic.Dictionary<(int, int), Calretec.UI.GeoMap.Pushpin>();
		_ = map.ActualWidth;
		_ = map.ActualHeight;
		double num = 96.0 * uPhoto.Controls.FontManager.DPIScaleFactor;
		int num2 = (int)System.Math.Round(map.ActualWidth * (num / 96.0));
		int num3 = (int)System.Math.Round(map.ActualHeight * (num / 96.0));
		foreach (Calretec.UI.GeoMap.MapPoint item in list)
		{
			System.Windows.Point point = LocationToScreen(item.Location, map);
			// Points are kept from half a view width and height before the top-left corner up to
			// one full view beyond it, measured in pixels scaled by the DPI factor, so pins at the
			// edge still show while panning.
			if (!(point.X < (double)(-num2 / 2)) && !(point.X > (double)num2) && !(point.Y < (double)(-num3 / 2)) && !(point.Y > (double)num3))
			{
				// Points are grouped by which square of Mercator metres of side gridSize they fall
				// in. With a grid of 750 m, X values of 1400 and 1499 share column 1. Casting to
				// int truncates toward zero, so the cells at index 0 on both sides of the equator
				// and the prime meridian are twice as wide.
				if (!dictionary.TryGetValue((GridX: (int)(item.MercatorPoint.Item1 / gridSize), GridY: (int)(item.MercatorPoint.Item2 / gridSize)), out Calretec.UI.GeoMap.Pushpin pushpin))
				{
					pushpin = new Calretec.UI.GeoMap.Pushpin
					{
						MapPoints = new System.Collections.Generic.List<Calretec.UI.GeoMap.MapPoint>()
					};
					// The key here must be worked out exactly as in the lookup above, or each
					// point opens a new pin of its own.
					dictionary[(GridX: (int)(item.MercatorPoint.Item1 / gridSize), GridY: (int)(item.MercatorPoint.Item2 / gridSize))] = pushpin;
				}

				pushpin.MapPoints.Add(item);
			}
		}

		List<Calretec.UI.GeoMap.Pushpin> list2 = new List<Calretec.UI.GeoMap.Pushpin>(dictionary.Count);
		System.Collections.Generic.List<Calretec.UI.GeoMap.MapPoint> value;
		foreach (KeyValuePair<(int GridX, int GridY), Calretec.UI.GeoMap.Pushpin> item2 in dictionary)
		{
			value = item2.Value.MapPoints;
			double num4 = value.Average((Calretec.UI.GeoMap.MapPoint mapPoint) => mapPoint.Location.Latitude);
			double num5 = value.Average((Calretec.UI.GeoMap.MapPoint mapPoint) => mapPoint.Location.Longitude);
			// The pin sits at the mean latitude and longitude of its points, and its list is
			// sorted by Id so the order does not depend on the parallel filter.
			list2.Add(new Calretec.UI.GeoMap.Pushpin
			{
				Location = new MapControl.Location(num4, num5),
				MapPoints = value.AsParallel().OrderBy((Calretec.UI.GeoMap.MapPoint mapPoint) => mapPoint.Id).ToList()
			});
		}

		return list2;
	}

	/// <summary>
	/// Returns the Web Mercator coordinates of a location.
	/// </summary>
	/// <param name="latitude">The latitude.</param>
	/// <param name="longitude">The longitude.</param>
	/// <returns>Return the projected X and Y coordinates.</returns>
	private static (double X, double Y) ToWebMercator(double latitude, double longitude)
	{
		// Web Mercator projection calculation
		double x = longitude * 20037508.342789244 / 180.0;
		// Mercator Y in degrees is ln(tan(45° + lat/2)). At the poles, tan becomes infinite or
		// zero, so Y is unbounded there.
		double num = System.Math.Log(System.Math.Tan((90.0 + latitude) * System.Math.PI / 360.0)) / (System.Math.PI / 180.0);
		double y = num * 20037508.342789244 / 180.0;
		return (X: x, Y: y);
	}

	/// <summary>
	/// Returns the X and Y coordinates of the location.
	/// </summary>
	/// <param name="location">The location.</param>
	/// <param name="map">The map control.</param>
	/// <returns>Return a point of location on map.</returns>
	internal static System.Windows.Point LocationToScreen(MapControl.Location location, MapControl.Map? map)
	{
		// NaN coordinates make every range comparison false, so a caller's bounds test keeps such
		// a point.
		if (map == null || double.IsNaN(location.Latitude) || double.IsNaN(location.Longitude))
		{
			return new System.Windows.Point(double.NaN, double.NaN);
		}

		double actualWidth = map.ActualWidth;
		double actualHeight = map.ActualHeight;
		if (actualWidth <= 0.0 || actualHeight <= 0.0)
		{
			return new System.Windows.Point(double.NaN, double.NaN);
		}

		MapControl.Location center = map.Center;
		double zoomLevel = map.ZoomLevel;
		double heading = map.Heading;
		MapControl.MapProjection mapProjection = map.MapProjection;
		System.Windows.Point point = mapProjection.LocationToMap(location);
		System.Windows.Point point2 = mapProjection.LocationToMap(center);
		// Projected map units per pixel at this zoom, with no latitude factor since Mercator units
		// already stretch with latitude; offsets from the centre in projected map units are turned
		// into pixels with this value.
		double num = 156543.03392804097 / System.Math.Pow(2.0, zoomLevel);
		double num2 = point.X - point2.X;
		double num3 = point.Y - point2.Y;
		double num4 = num2 / num;
		double num5 = num3 / num;
		// Rotates the pixel offset by the negative map heading so that screen positions follow a
		// rotated map; headings near zero skip the trig.
		if (System.Math.Abs(heading) > 0.001)
		{
			double num6 = (-heading) * System.Math.PI / 180.0;
			double num7 = System.Math.Cos(num6);
			double num8 = System.Math.Sin(num6);
			double num9 = num4 * num7 - num5 * num8;
			num5 = num4 * num8 + num5 * num7;
			num4 = num9;
		}

		return new System.Windows.Point(actualWidth / 2.0 + num4, actualHeight / 2.0 + num5);
	}

	/// <summary>
	/// Side of a grid cell in Mercator metres. It roughly halves for each zoom level, which keeps
	/// clusters at about the same size on screen; zoom levels below 2 use 12.5 million m.
	/// </summary>
	private static double GetGridSize(double zoom)
	{
		return zoom switch
		{
			>= 19d => 50,
			>= 18d => 100,
			>= 17d => 200,
			>= 16d => 375,
			>= 15d => 750,
			>= 14d => 1500,
			>= 13d => 3000,
			>= 12d => 6250,
			>= 11d => 12500,
			>= 10d => 25000,
			>= 9d => 50000,
			>= 8d => 100000,
			>= 7d => 200000,
			>= 6d => 400000,
			>= 5d => 800000,
			>= 4d => 1600000,
			>= 3d => 3200000,
			>= 2d => 6400000,
			_ => 12500000
		};
	}

	private MapControl.Location GetDensestLocation(System.Collections.Generic.List<Calretec.UI.GeoMap.MapPoint> pins, double zoom)
	{
		double gridSizeMeters = GetGridSize(zoom);
		System.Collections.Generic.Dictionary<(int GridX, int GridY), (double SumLat, double SumLon, int Count)> dictionary = new System.Collections.Generic.Dictionary<(int GridX, int GridY), (double SumLat, double SumLon, int Count)>();
		foreach (Calretec.UI.GeoMap.MapPoint pin in pins)
		{
			int item = (int)(pin.MercatorPoint.Item1 / gridSizeMeters);
			int item2 = (int)(pin.MercatorPoint.Item2 / gridSizeMeters);
			(int, int) key = (item, item2);
			if (!dictionary.TryGetValue(key, out (double SumLat, double SumLon, int Count) value))
			{
				value = new ValueTuple<double, double, int>(0.0, 0.0, 0);
			}

			dictionary[key] = new ValueTuple<double, double, int>(value.SumLat + pin.Location.Latitude, value.SumLon + pin.Location.Longitude, value.Count + 1);
		}

		// First throws when pins is empty, so callers must pass at least one point.
		KeyValuePair<(int GridX, int GridY), (double SumLat, double SumLon, int Count)> keyValuePair = dictionary.OrderByDescending((KeyValuePair<(int GridX, int GridY), (double SumLat, double SumLon, int Count)> x) => x.Value.Count).First();
		return new Location(keyValuePair.Value.SumLat / keyValuePair.Value.Count, keyValuePair.Value.SumLon / keyValuePair.Value.Count);
	}

	/// <summary>
	/// Adds a viewport changed handler to the map.
	/// </summary>
	/// <param name="handler">The event.</param>
	private void AddViewportChangedHandler(System.EventHandler<MapControl.ViewportChangedEventArgs> handler)
	{
		mapControl.Map.ViewportChanged += handler;
	}

	/// <summary>
	/// Removes a viewport changed handler from the map.
	/// </summary>
	/// <param name="handler">The event.</param>
	private void RemoveViewportChangedHandler(System.EventHandler<MapControl.ViewportChangedEventArgs> handler)
	{
		mapControl.Map.ViewportChanged -= handler;
	}

	private void OnViewportSampled(System.Reactive.Unit unit)
	{
		OnViewportChanged(null, null);
	}
}
