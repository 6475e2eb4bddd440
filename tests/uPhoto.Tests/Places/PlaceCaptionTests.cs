/*
 * Checks how BODescription builds a group's name, date and location lines from the places bound to
 * its photos. PhotoAt adds a photo, then in a write session creates a location with the given IPTC
 * parts and binds it to that photo; InfoPanelLinesTests reuses it. The culture is pinned to en-US
 * so dates read like "May 1, 2022".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Calretec.BusinessLogic;
using GraphicProcessor;
using uPhoto.Controls;
using uStorage;
using uStorage.Data;
using Xunit;
using static uPhoto.Tests.Storage.TestLibrary;

namespace uPhoto.Tests.Places
{
	[Collection("Library")]
	public class PlaceCaptionTests
	{
		internal static PictureFile PhotoAt(string name, DateTime taken, string subLocation, string city, string province)
		{
			var photo = AddPhoto(name, taken);
			// The location is created and bound inside this write session, which ends before the
			// photo is returned.
			using (new DBSessionWrite(DB.DBInstance))
			{
				Location place = Executor.Fabric.ConstructLocation();
				place.IPTC = new MetaData_IPTC { SubLocation = subLocation, City = city, ProvinceState = province };
				Executor.Geo_BindLocationFile(place, photo);
			}
			return photo;
		}

		/// <summary>
		/// A group's caption from the places its photos share (BODescription, the info panel's
		/// group line).
		/// </summary>
		[Fact]
		public void GroupCaptionNamesTheSharedPlaceOrListsTheDifferentOnes()
		{
			OpenNew();
			var day = new DateTime(2022, 5, 1, 10, 0, 0);
			var harbour1 = PhotoAt("h1.jpg", day, "Harbour", "Odessa", "Odesa Oblast");
			var harbour2 = PhotoAt("h2.jpg", day, "Harbour", "Odessa", "Odesa Oblast");
			var city1 = PhotoAt("c1.jpg", day, null, "Odessa", "Odesa Oblast");
			var city2 = PhotoAt("c2.jpg", day, null, "Odessa", "Odesa Oblast");
			var other = PhotoAt("o.jpg", day, null, "Izmail", "Odesa Oblast");
			var plain = AddPhoto("p.jpg", day);

			CultureInfo previous = CultureInfo.CurrentCulture;
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			try
			{
				// A shared sub-location becomes the name, the date moves to Date, and city and
				// province form the location.
				GroupInfo same = BODescription.GetLocationCaption(new List<PictureFile> { harbour1, harbour2 }, day, new GroupInfo());
				Assert.Equal(("Harbour", "May 1, 2022", "Odessa, Odesa Oblast"), (same.Name, same.Date, same.Location));

				// Without a sub-location the date is the name and Date stays null.
				GroupInfo city = BODescription.GetLocationCaption(new List<PictureFile> { city1, city2 }, day, new GroupInfo());
				Assert.Equal(("May 1, 2022", null, "Odessa, Odesa Oblast"), (city.Name, city.Date, city.Location));

				// Different cities are joined with "and".
				GroupInfo cities = BODescription.GetLocationCaption(new List<PictureFile> { city1, other }, day, new GroupInfo());
				Assert.Equal(("May 1, 2022", "Odessa and Izmail"), (cities.Name, cities.Location));

				// A photo with no place leaves the location empty.
				GroupInfo none = BODescription.GetLocationCaption(new List<PictureFile> { plain }, day, new GroupInfo());
				Assert.Equal(("May 1, 2022", null, ""), (none.Name, none.Date, none.Location));

				// A group over several days keeps its date range.
				GroupInfo days = BODescription.GroupFromFilesList(new List<PictureFile> { plain, AddPhoto("l.jpg", day.AddDays(2)) });
				Assert.Equal(("May 1, 2022", "May 1, 2022 — May 3, 2022"), (days.Name, days.Date));
			}
			finally
			{
				CultureInfo.CurrentCulture = previous;
			}
		}
	}
}
