using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Calretec.BusinessLogic.Holidays;
using uStorage;
using uStorage.Data.Albums;
using uStorage.Command;
using Xunit;
using static uPhoto.Tests.Storage.TestLibrary;

namespace uPhoto.Tests.Storage
{
	// What the search box suggests while the text is typed (NavigationSubscriber ->
	// InstanceExecutor.Search_QueryAsync -> Search_Suggestions).
	[Collection("Library")]
	public class SearchSuggestionTests
	{
		[Fact]
		public async Task SuggestionsNameMatchingAlbumsAndEventsFiveAtMost()
		{
			OpenNew();
			var photo = AddPhoto("a.jpg", new DateTime(2020, 1, 1));
			for (int i = 1; i <= 5; i++)
				DB.DBInstance.ExecCommand(new Album_CreateNewInFolder(Executor.RootFolder, "Trip " + i));
			AddEvent("Summer trip", photo);

			var found = await Executor.Search_QueryAsync("TRIP", default);

			var parents = found.Where(x => x.Type == MatchedObject.PictureParent).ToList();
			Assert.Equal(5, parents.Count);
			Assert.All(parents, x => Assert.Contains("trip", x.Name, StringComparison.OrdinalIgnoreCase));
			Assert.Empty(Executor.Search_Suggestions("beach"));
		}

		// A submitted text also finds the holidays (InstanceExecutor.Get_Holidays), as far as the
		// library's holiday filter lets their kind through; a holiday without photos is not found.
		[Fact]
		public void SearchFindsAHolidayOfAKindTheFilterKeeps()
		{
			FieldInfo years = typeof(HolidayEngine).GetField("_years", BindingFlags.NonPublic | BindingFlags.Static);
			object calendar = years.GetValue(null);
			try
			{
				OpenNew();
				var year = new HolidayYear();
				year.Holidays.Add(new Holiday { Name = "Christmas Day", Date = new DateTime(2024, 12, 25), DateEnd = new DateTime(2024, 12, 26), Type = HolidayType.Christian });
				// A holiday without photos has no album (and no cover to take).
				year.Holidays.Add(new Holiday { Name = "Easter", Date = new DateTime(2024, 3, 31), Type = HolidayType.Christian });
				years.SetValue(null, new Dictionary<int, HolidayYear> { { 2024, year } });
				AddPhoto("tree.jpg", new DateTime(2024, 12, 25, 18, 0, 0));
				using var reading = Reading();
				Executor.Cache_RefreshHolidays();

				Assert.Equal("Christmas Day", Assert.IsType<HolidayAlbum>(Assert.Single(Executor.Search("christmas"))).Name);
				Assert.Empty(Executor.Search("ch"));
				Assert.Empty(Executor.Search("easter"));
				uCoreServices.Settings.ProjectSettings.Family.HolidayFilter.Christian = false;
				Assert.Empty(Executor.Search("christmas"));
			}
			finally
			{
				uCoreServices.Settings.ProjectSettings.Family.HolidayFilter.Christian = true;
				years.SetValue(null, calendar);
			}
		}
	}
}
