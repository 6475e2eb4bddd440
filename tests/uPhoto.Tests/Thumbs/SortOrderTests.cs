using System;
using System.Linq;
using Calretec.Models;
using uCoreServices;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using Xunit;
using static uPhoto.Tests.Storage.TestLibrary;

namespace uPhoto.Tests.Thumbs
{
	// The sort orders of the library's screens: the filter each screen keeps (uState.GetFilter, which
	// the Sort menu handlers Action_Menu_SortBy*/Ascending/Descending change) and the order of a
	// folder's content in the albums tree (Folder_GetContentSorted).
	[Collection("Library")]
	public class SortOrderTests
	{
		[Fact]
		public void An_albums_sort_is_kept_on_the_album_a_folders_per_kind_and_search_results_start_afresh()
		{
			OpenNew();
			var album = DB.DBInstance.ExecCommand(new Album_CreateNewInFolder(Executor.RootFolder, "Trip"));
			var trips = DB.DBInstance.ExecCommand(new Folder_CreateNewInFolder(Executor.RootFolder, "Trips"));
			var days = DB.DBInstance.ExecCommand(new Folder_CreateNewInFolder(Executor.RootFolder, "Days"));

			// As the Sort menu does: the shown screen's filter is changed in place.
			Assert.Equal(SortKind.Date, uState.GetFilter(album).Sort);
			uState.GetFilter(album).Sort = SortKind.Title;
			uState.GetFilter(trips).Sort = SortKind.Keywords;
			uState.GetFilter(new Node_SearchResult()).Sort = SortKind.Title;

			// Search results get the date order again each time.
			Assert.Equal(SortKind.Date, uState.GetFilter(new Node_SearchResult()).Sort);
			// Every folder shares one filter, kept in the library's settings.
			Assert.Equal(SortKind.Keywords, uState.GetFilter(days).Sort);

			// Both are saved with the library.
			DB.DBInstance.sSaveDB();
			Reopen();
			using var reading = Reading();
			Assert.Equal(SortKind.Title, uState.GetFilter(Executor.Albums.Single(a => a.Name == "Trip")).Sort);
			Assert.Equal(SortKind.Keywords, uState.GetFilter(Executor.RootFolder).Sort);
		}

		[Fact]
		public void A_folder_shows_its_subfolders_by_name_then_its_albums_in_the_tree_order_chosen()
		{
			ProjectSettings saved = uCoreServices.Settings.ProjectSettings;
			try
			{
				uCoreServices.Settings.ProjectSettings = new ProjectSettings();
				OpenNew();
				var root = Executor.RootFolder;
				foreach (var (name, year) in new[] { ("Alps", 2020), ("Beach", 2022), ("City", 2018) })
					DB.DBInstance.ExecCommand(new Album_CreateNewInFolder(root, name)).CreatedOn = new DateTime(year, 1, 1);
				DB.DBInstance.ExecCommand(new Folder_CreateNewInFolder(root, "Years"));
				DB.DBInstance.ExecCommand(new Folder_CreateNewInFolder(root, "Family"));
				string[] Order(bool albumsFirst = false) => Executor.Folder_GetContentSorted(root, albumsFirst).Select(x => ((DbPhysical)x).Name).ToArray();

				Assert.Equal(new[] { "Family", "Years", "Alps", "Beach", "City" }, Order());
				uCoreServices.Settings.ProjectSettings.TreePanel.AlbumsSort = Tree_SortAlbums.Oldest;
				Assert.Equal(new[] { "Family", "Years", "City", "Alps", "Beach" }, Order());
				uCoreServices.Settings.ProjectSettings.TreePanel.AlbumsSort = Tree_SortAlbums.Newest;
				Assert.Equal(new[] { "Beach", "Alps", "City", "Family", "Years" }, Order(albumsFirst: true));
			}
			finally
			{
				uCoreServices.Settings.ProjectSettings = saved;
			}
		}
	}
}
