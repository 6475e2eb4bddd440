/*
 * Checks InfoLine2Provider's info panel text for one photo, several photos and several events,
 * each on a fresh library from OpenNew. Photos are made through TestLibrary helpers and
 * PlaceCaptionTests.PhotoAt, which binds an IPTC place to a photo. Dates come from the app's own
 * formatter or a pinned culture, so the expected strings stay stable.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GraphicProcessor;
using uCoreServices.Interfaces;
using uStorage.Data;
using Xunit;
using static uPhoto.Tests.Storage.TestLibrary;

namespace uPhoto.Tests.Places
{
	[Collection("Library")]
	public class InfoPanelLinesTests
	{
		/// <summary>
		/// A single photo: a place moves the date to the subline; without caption or place the
		/// date is the headline.
		/// </summary>
		[Fact]
		public void SinglePhotoLinesPutThePlaceBeforeTheDate()
		{
			OpenNew();
			var day = new DateTime(2022, 5, 1, 10, 0, 0);
			var placed = PlaceCaptionTests.PhotoAt("a.jpg", day, null, "Odessa", "Odesa Oblast");
			var plain = AddPhoto("b.jpg", day);
			string date = Calretec.UI.Keywords.DateFormatValue.FormatDateOnePhoto(day);

			// With 1 and 3 the subline carries the position text, which the assert expects as 2 of
			// 3, so the index counts from zero.
			var withPlace = InfoLine2Provider.GetInfoForSingle(placed, 1, 3);
			Assert.Equal(("", "Odessa, Odesa Oblast", date + " (" + string.Format(TR.Count.one_of_many, 2, 3)),
				(withPlace.Headline, withPlace.Location, withPlace.Subline));

			// Without a position the subline stays empty.
			var withNothing = InfoLine2Provider.GetInfoForSingle(plain);
			Assert.Equal((date, ""), (withNothing.Headline, withNothing.Subline));
		}

		/// <summary>
		/// Several photos: one summary of their dates, sizes, keywords (each once, sorted), loose
		/// GPS points (only photos with no place) and shared place.
		/// </summary>
		[Fact]
		public void PhotosSummaryGathersDatesSizesKeywordsAndPlaces()
		{
			OpenNew();
			var first = new DateTime(2022, 5, 1, 10, 0, 0);
			var placed = PlaceCaptionTests.PhotoAt("a.jpg", first, null, "Odessa", "Odesa Oblast");
			placed.MetaDataArray.IPTC_Keywords.AddRange(new[] { "sea", "beach" });
			// This photo has GPS too, but only photos without a place count as loose points, so
			// only loose's point is expected.
			placed.MetaDataArray.GPS = MetaData_GPS.FromDecimal(new GPSDecimal { Latitude = 46.48m, Longitude = 30.72m });
			var loose = AddPhoto("b.jpg", first.AddDays(2), null, "beach", "boat");
			loose.MetaDataArray.GPS = MetaData_GPS.FromDecimal(new GPSDecimal { Latitude = 46.4m, Longitude = 30.7m });
			// The lengths are summed: 1000 + 500 gives the asserted 1500.
			placed.MetaDataArray.Length = 1000;
			loose.MetaDataArray.Length = 500;

			CultureInfo previous = CultureInfo.CurrentCulture;
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			try
			{
				var info = InfoLine2Provider.GetInfoForMultiple(new List<IThumbObject> { placed, loose });

				Assert.True(info.Multiple);
				Assert.Equal(2, info.Count);
				Assert.Equal(1500, info.Length);
				Assert.Equal((first, first.AddDays(2)), (info.DateStart, info.DateEnd));
				// The lists sea, beach and beach, boat merge with the duplicate beach kept once
				// and sort to beach, boat, sea.
				Assert.Equal(new[] { "beach", "boat", "sea" }, info.Keywords);
				Assert.Same(loose.MetaDataArray.GPS, Assert.Single(info.GPSPoints));
				Assert.Equal("Odessa, Odesa Oblast", Assert.Single(info.Locations).IPTC.ToString());
				Assert.Equal(("May 1, 2022", "Odessa, Odesa Oblast"), (info.DynamicGroup.Name, info.DynamicGroup.Location));
				Assert.Empty(info.Faces);
			}
			finally
			{
				CultureInfo.CurrentCulture = previous;
			}
		}

		[Fact]
		public void EventsSummarySpansTheirDatesAndCountsTheirPhotos()
		{
			OpenNew();
			var may = AddEvent("May", AddPhoto("a.jpg", new DateTime(2022, 5, 1)), AddPhoto("b.jpg", new DateTime(2022, 5, 3)));
			var june = AddEvent("June", AddPhoto("c.jpg", new DateTime(2022, 6, 10)));
			(may.DtStart, may.DtEnd) = (new DateTime(2022, 5, 1), new DateTime(2022, 5, 3));
			(june.DtStart, june.DtEnd) = (new DateTime(2022, 6, 10), new DateTime(2022, 6, 12));

			// The range comes from the events' DtStart and DtEnd set above, so June's end of 12
			// June closes it though its photo is from the 10th; the photo count 3 is both events'
			// photos together.
			var info = InfoLine2Provider.GetInfoForMultiple(new List<IThumbObject> { may, june });

			Assert.Equal((2, true), (info.Count, info.Multiple));
			Assert.Equal((new DateTime(2022, 5, 1), new DateTime(2022, 6, 12)), (info.DateStart, info.DateEnd));
			Assert.Equal(string.Format("{0} {1} ({2} {3})", 2, TR.General.events, 3, TR.Count.photos), info.Title);
		}
	}
}
