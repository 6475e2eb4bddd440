/*
 * Opening a library tree node, or navigating to a month, must fill
 * DataContext.Instance.CurrentState with that object's thumbnails. The first test builds tree
 * nodes by hand: a Photos element, and an ALBUMS section holding the root folder. It finds folder
 * and album nodes through LibraryNavigationViewModel.Flatten. The second test builds the calendar
 * albums before asking for the months.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.Models;
using Calretec.WinUI.LibraryNavigation;
using uCoreServices;
using uCoreServices.TreeView;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using Xunit;
using static uPhoto.Tests.Storage.TestLibrary;

namespace uPhoto.Tests.Thumbs
{
	// A click in the library tree (LibraryNavigationView.NodeActivated ->
	// CalvazoViewModel.OnNodeActivated -> AlbumSourceRegistry.OpenNode) shows the object its node holds as the screen.
	[Collection("Library")]
	public class TreeNavigationTests
	{
		[Fact]
		public void ClickingThePhotosNodeShowsEveryPhoto()
		{
			OpenNew();
			AddPhoto("a.jpg", new DateTime(2020, 1, 1));
			AddPhoto("b.jpg", new DateTime(2021, 1, 1));
			var photos = new Node_Photos();
			var node = new TreeNodeBase("Photos", uTreeNodeKind.Element, CollectionType.Photos, new Node_Base[] { photos });

			AlbumSourceRegistry.OpenNode(node);

			uState shown = DataContext.Instance.CurrentState;
			Assert.Same(photos, shown.SelectedObject);
			Assert.Same(node, shown.TreeNode);
			// The names are sorted before comparing because the order of the Photos screen is not
			// what this test checks.
			Assert.Equal(new[] { "a", "b" }, shown.Thumbs.Select(t => t.DBObject.GetName()).OrderBy(n => n));

			// The albums section holds the root folder (CallbackHolder.RefreshTreeView); the tree
			// reads a folder's subfolders and albums, and a folder's screen lists them.
			var trips = DB.DBInstance.ExecCommand(new Folder_CreateNewInFolder(Executor.RootFolder, "Trips"));
			var rome = DB.DBInstance.ExecCommand(new Album_CreateNewInFolder(trips, "Rome"));
			DB.DBInstance.ExecCommand(new PictureFileParent_AddPictureFiles(rome, new List<PictureFile> { Executor.GetPictureFiles_NotDeleted().Single(f => f.GetName() == "a") }));
			var albums = new TreeNodeBase("ALBUMS", uTreeNodeKind.Section, CollectionType.Album);
			albums.Nodes.Add(Executor.RootFolder);
			var root = new TreeNodeBase("Root", uTreeNodeKind.Root, CollectionType.None);
			root.Nodes.AddRange(new ITreeNode[] { node, albums });

			// A folder's screen shows its albums as thumbnails, so Trips shows the album Rome
			// itself rather than Rome's photo.
			AlbumSourceRegistry.OpenNode(LibraryNavigationViewModel.Flatten(root).Single(n => n is Folder f && f.Name == "Trips"));
			Assert.Same(rome, Assert.Single(DataContext.Instance.CurrentState.Thumbs).DBObject);
			// TagOf gives the library object behind a flattened node, and opening the album's node
			// shows its single photo a.
			AlbumSourceRegistry.OpenNode(LibraryNavigationViewModel.Flatten(root).Single(n => LibraryNavigationViewModel.TagOf(n) == rome));
			Assert.Equal("a", Assert.Single(DataContext.Instance.CurrentState.Thumbs).DBObject.GetName());
		}

		[Fact]
		public void A_month_opened_from_the_months_screen_shows_the_photos_of_that_month()
		{
			OpenNew();
			// 8 pm on 31 January is expected to stay in January, while b falls on 1 February, so
			// each month holds one photo.
			AddPhoto("a.jpg", new DateTime(2020, 1, 31, 20, 0, 0));
			AddPhoto("b.jpg", new DateTime(2020, 2, 1));
			Executor.Calendar_BuildAlbums();
			var january = Executor.Calendar_GetMonths().Single(m => m.Month == 1);

			AlbumSourceRegistry.Navigate(new uState(january));

			Assert.Equal("a", Assert.Single(DataContext.Instance.CurrentState.Thumbs).DBObject.GetName());
		}
	}
}
