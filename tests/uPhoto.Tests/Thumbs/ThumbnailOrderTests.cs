/*
 * ThumbnailOrder and AlbumSourceRegistry decide the order and grouping of a screen's thumbnails.
 * The first test fills an album's screen through Navigate, then changes the album's filter in
 * place and publishes ThumbnailsViewOptionsRefresh, which reorders the same thumbnail objects. The
 * other two tests call ThumbnailOrder.Sort and Arrange directly on photos whose keys are set by
 * hand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.BusinessLogic;
using uCoreServices;
using uCoreServices.Interfaces;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using Xunit;
using static uPhoto.Tests.Storage.TestLibrary;

namespace uPhoto.Tests.Thumbs
{
	// The order and groups of a screen's thumbnails: the screen's filter (uState.GetFilter) chooses
	// them when the screen is filled (AlbumSourceRegistry.Load), and again when the Sort menu has
	// changed it and published ThumbnailsViewOptionsRefresh (ThumbnailOrder.Arrange).
	[Collection("Library")]
	public class ThumbnailOrderTests
	{
		/// <summary>
		/// Returns the library objects behind the screen's thumbnails in their shown order, so the
		/// order can be compared with the photos.
		/// </summary>
		private static IThumbObject[] Shown(uState state) => state.Thumbs.Select(t => t.DBObject).ToArray();

		[Fact]
		public void An_album_is_shown_in_its_sort_and_a_sort_chosen_in_the_menu_reorders_the_screen()
		{
			OpenNew();
			PictureFile a = AddPhoto("a.jpg", new DateTime(2020, 1, 1));
			PictureFile b = AddPhoto("b.jpg", new DateTime(2022, 1, 1));
			PictureFile c = AddPhoto("c.jpg", new DateTime(2021, 1, 1));
			var album = DB.DBInstance.ExecCommand(new Album_CreateNewInFolder(Executor.RootFolder, "Trip"));
			DB.DBInstance.ExecCommand(new PictureFileParent_AddPictureFiles(album, new List<PictureFile> { b, c, a }));
			// This set-up runs before navigating so that the ThumbnailsViewOptionsRefresh
			// published later reaches the screen.
			NavigationSubscriber.Init();

			var state = new uState(album);
			AlbumSourceRegistry.Navigate(state);

			// An album's own filter: by date, oldest first, no groups.
			Assert.Equal(new IThumbObject[] { a, c, b }, Shown(state));
			Assert.Equal(state.Thumbs, Assert.Single(state.Groups).Thumbnails);

			// By date, index 2 holds b, the newest. Title descending gives c, b, a, so the same
			// object is expected at index 1 afterwards.
			var selected = state.Thumbs[2];
			state.Selection.Add(selected);
			uState.GetFilter(album).Sort = SortKind.Title;
			uState.GetFilter(album).Ascending = false;
			Messages.Instance.Publish(new ThumbnailsViewOptionsRefresh());

			Assert.Equal(new IThumbObject[] { c, b, a }, Shown(state));
			Assert.Equal(state.Thumbs, Assert.Single(state.Groups).Thumbnails);
			// The thumbnails stay, and so does the selection.
			Assert.Same(selected, state.Thumbs[1]);
			Assert.Same(selected, Assert.Single(state.Selection));
		}

		[Fact]
		public void Each_sort_orders_by_its_own_key_ascending_or_descending_and_none_keeps_the_library_order()
		{
			OpenNew();
			PictureFile p1 = AddPhoto("a.jpg", new DateTime(2020, 1, 1), null, "city");
			PictureFile p2 = AddPhoto("b.jpg", new DateTime(2021, 1, 1), null, "sea");
			PictureFile p3 = AddPhoto("c.jpg", new DateTime(2019, 1, 1), null, "alps");
			(PictureFile Photo, string Camera, int Rating, long Size, int ImportMonth)[] values =
			{
				(p1, "Sony", 1, 200, 3),
				(p2, "Canon", 5, 100, 2),
				(p3, "Nikon", 3, 300, 1),
			};
			foreach (var v in values)
			{
				v.Photo.MetaDataArray.EXIF_CameraModel = v.Camera;
				v.Photo.MetaDataArray.Rating = v.Rating;
				v.Photo.MetaDataArray.Length = v.Size;
				v.Photo.AddedDate = new DateTime(2023, v.ImportMonth, 1);
			}
			// SortKind.None must give back this input order, p2, p3, p1, unchanged.
			var items = new List<IThumbObject> { p2, p3, p1 };

			// Worked keys in ascending order: Camera is Canon, Nikon, Sony. Ratings are 1 (p1), 3
			// (p3), 5 (p2). FileSize is 100 (p2), 200 (p1), 300 (p3). Import months are 1 (p3), 2
			// (p2), 3 (p1). Keywords are alps, city, sea.
			foreach (var (sort, expected) in new (SortKind, IThumbObject[])[]
			{
				(SortKind.Title, new IThumbObject[] { p1, p2, p3 }),
				(SortKind.Date, new IThumbObject[] { p3, p1, p2 }),
				(SortKind.Keywords, new IThumbObject[] { p3, p1, p2 }),
				(SortKind.Camera, new IThumbObject[] { p2, p3, p1 }),
				(SortKind.Ratings, new IThumbObject[] { p1, p3, p2 }),
				(SortKind.FileSize, new IThumbObject[] { p2, p1, p3 }),
				(SortKind.ImportDate, new IThumbObject[] { p3, p2, p1 }),
			})
			{
				Assert.Equal(expected, ThumbnailOrder.Sort(items, new SortFilter { Sort = sort, Ascending = true }));
				// Descending is expected to be the exact reverse, which is unambiguous because no
				// two items share a key in any sort.
				Assert.Equal(expected.Reverse(), ThumbnailOrder.Sort(items, new SortFilter { Sort = sort, Ascending = false }));
			}
			Assert.Equal(items, ThumbnailOrder.Sort(items, new SortFilter { Sort = SortKind.None }));
		}

		[Fact]
		public void Groups_hold_their_items_in_the_sort_and_come_by_key_when_the_filter_sorts_them_else_in_item_order()
		{
			OpenNew();
			PictureFile jan20 = AddPhoto("Anna.jpg", new DateTime(2021, 1, 20));
			PictureFile mar10 = AddPhoto("bob.jpg", new DateTime(2021, 3, 10));
			PictureFile jan5 = AddPhoto("Alice.jpg", new DateTime(2021, 1, 5));
			PictureFile mar1 = AddPhoto("Beth.jpg", new DateTime(2021, 3, 1));
			var items = new List<IThumbObject> { jan20, mar10, jan5, mar1 };
			// Returns each group's thumbnails, with the groups in the order Arrange put them.
			IThumbObject[][] Groups(SortFilter filter, GroupKind grouping)
			{
				var set = ThumbnailOrder.Arrange(items, filter, grouping);
				return set.Groups.Select(g => set.Thumbnails[g].ToArray()).ToArray();
			}

			// The months screen's filter: photos oldest first, months newest first.
			var months = new SortFilter { Sort = SortKind.Date, Ascending = true, Group = GroupKind.Month, GroupAscending = false, GroupSort = SortKind.Date };
			Assert.Equal(new[] { new IThumbObject[] { mar1, mar10 }, new IThumbObject[] { jan5, jan20 } }, Groups(months, GroupKind.Month));
			// Passing GroupKind.None overrides the filter's month grouping, so all four photos
			// come as one group in date order.
			Assert.Equal(new[] { new IThumbObject[] { jan5, jan20, mar1, mar10 } }, Groups(months, GroupKind.None));

			// The people screen's filter: by name, groups of first letters in that order.
			var people = new SortFilter { Sort = SortKind.Title, Ascending = false, Group = GroupKind.Alphabet };
			// Descending by name gives bob, Beth, Anna, Alice. GroupSort is unset, so the groups
			// follow that item order and the B group comes first.
			Assert.Equal(new[] { new IThumbObject[] { mar10, mar1 }, new IThumbObject[] { jan20, jan5 } }, Groups(people, GroupKind.Alphabet));
		}
	}
}
