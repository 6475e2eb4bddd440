using System.ComponentModel;

namespace Calretec.View;

internal sealed class GeoTagStatisticsViewModel : INotifyPropertyChanged
{
	/// <summary>
	/// Represents the label text for photos without a GPS tag.
	/// </summary>
	private string _lblGpsNo;

	/// <summary>
	/// Represents the label text for photos with a GPS tag.
	/// </summary>
	private string _lblGpsYes;

	/// <summary>
	/// Represents the label text for photos without IPTC data.
	/// </summary>
	private string _lblIptcNo;

	/// <summary>
	/// Represents the label text for photos with IPTC data.
	/// </summary>
	private string _lblIptcYes;

	/// <summary>
	/// Represents the label text for the total number of photos.
	/// </summary>
	private string _lblTotal;

	/// <summary>
	/// Represents the label text for the view all link.
	/// </summary>
	private string _lblViewAll;

	public string LblGPSNo { get => _lblGpsNo; set => _lblGpsNo = value; }

	public string LblGPSYes { get => _lblGpsYes; set => _lblGpsYes = value; }

	public string LblIPTCNo { get => _lblIptcNo; set => _lblIptcNo = value; }

	public string LblIPTCYes { get => _lblIptcYes; set => _lblIptcYes = value; }

	public string LblTotal { get => _lblTotal; set => _lblTotal = value; }

	public string LblViewAll { get => _lblViewAll; set => _lblViewAll = value; }

	/// <summary>
	/// Occurs when a property changes.
	/// </summary>
	public event PropertyChangedEventHandler? PropertyChanged;

	/// <summary>
	/// Called when property changed.
	/// </summary>
	/// <param name="propertyName">The property name.</param>
	protected void OnPropertyChanged(string? propertyName)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	public void SetCounts(int gpsYes, int gpsNo, int iptcYes, int iptcNo, int total)
	{
		// Each label is the localized caption followed by the count with thousands separators, for
		// example 12,345.
		LblGPSYes = uPhoto.TR.Places.Photos_with_GPS_tag + $"{gpsYes:N0}";
		LblIPTCYes = uPhoto.TR.Places.Photos_with_IPTC_data + $"{iptcYes:N0}";

		LblGPSNo = uPhoto.TR.Places.Photos_without_GPS_tag + $"{gpsNo:N0}";
		LblTotal = uPhoto.TR.Places.Photos_in_the_Library + $"{total:N0}";
		LblIPTCNo = uPhoto.TR.Places.Photos_without_IPTC_data + $"{iptcNo:N0}";
		LblViewAll = uPhoto.TR.Places.View_All;

		// Passing a null property name tells bindings that every property has changed, because the
		// setters above raise no notification themselves.
		OnPropertyChanged(null);
	}
}
