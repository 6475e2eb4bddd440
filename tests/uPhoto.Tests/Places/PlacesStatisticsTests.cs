/*
 * Checks that PlacesInfoWpfViewModel counts the library's photos with and without GPS when it is
 * built. Of three photos, one gets a GPS block with zero coordinates, which still counts as
 * tagged: 1 with, 2 without, 3 in all.
 */
using System;
using System.Globalization;
using Calretec.ViewModel;
using GraphicProcessor;
using GraphicProcessor.Exif;
using Xunit;
using static uPhoto.Tests.Storage.TestLibrary;

namespace uPhoto.Tests.Places
{
	[Collection("Library")]
	public class PlacesStatisticsTests
	{
		[Fact]
		public void PlacesSummaryCountsTheLibraryPhotosWithAndWithoutGps()
		{
			OpenNew();
			var tagged = AddPhoto("tagged.jpg", new DateTime(2022, 5, 1));
			AddPhoto("plain.jpg", new DateTime(2022, 5, 2));
			AddPhoto("other.jpg", new DateTime(2022, 5, 3));
			tagged.MetaDataArray.GPS = new MetaData_GPS { Latitude = new GPSRational(), Longitude = new GPSRational() };

			CultureInfo previous = CultureInfo.CurrentCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			try
			{
				PlacesInfoWpfViewModel model;
				// The model reads the library while being constructed, so it is built inside a
				// read session.
				using (Reading())
				{
					model = new PlacesInfoWpfViewModel();
				}

				Assert.Equal(TR.Places.Photos_with_GPS_tag + "1", model.Statistics.LblGPSYes);
				Assert.Equal(TR.Places.Photos_without_GPS_tag + "2", model.Statistics.LblGPSNo);
				Assert.Equal(TR.Places.Photos_in_the_Library + "3", model.Statistics.LblTotal);
			}
			finally
			{
				CultureInfo.CurrentCulture = previous;
			}
		}
	}
}
