/*
 * Drives library commands through DB.DBInstance.ExecCommand on a fresh test library, then checks
 * the outcome through Executor queries. Each test starts with OpenNew and adds photos with
 * AddPhoto. The checking queries run inside a Reading() scope, which is closed before the next
 * command runs; a test's last scope is often a using declaration that stays open until the test
 * ends. Names reduces files to their sorted names, so results compare regardless of query order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using uStorage.Data.SmartAlbumValues;
using uStorage.Query;
using Xunit;
using static uPhoto.Tests.Storage.TestLibrary;

namespace uPhoto.Tests.Storage
{
	// The library commands as the program's handlers send them (DB.ExecCommand).
	[Collection("Library")]
	public class CommandTests
	{
		/// <summary>
		/// The names come without the extension: a.jpg gives "a".
		/// </summary>
		private static List<string> Names(IEnumerable<PictureFile> files) => files.Select(f => f.Name).OrderBy(n => n).ToList();

		[Fact]
		public void MergedAlbumsGiveTheirPhotosToTheTargetWhichMovesToAFolder()
		{
			OpenNew();
			var a = AddPhoto("a.jpg", new DateTime(2020, 1, 1));
			var b = AddPhoto("b.jpg", new DateTime(2020, 1, 2));
			var target = DB.DBInstance.ExecCommand(new Album_CreateNewInFolder(Executor.RootFolder, "Target"));
			var source = DB.DBInstance.ExecCommand(new Album_CreateNewInFolder(Executor.RootFolder, "Source"));
			DB.DBInstance.ExecCommand(new PictureFileParent_AddPictureFiles(target, new List<PictureFile> { a }));
			DB.DBInstance.ExecCommand(new PictureFileParent_AddPictureFiles(source, new List<PictureFile> { a, b }));

			// Photo a is in both albums, yet after the merge the target lists it only once. The
			// source album is also gone from the root folder.
			DB.DBInstance.ExecCommand(new Album_Merge(target, new List<Album> { source }));
			using (Reading())
			{
				Assert.Equal(new[] { "a", "b" }, Names(Executor.PictureFileParent_Files(target)));
				Assert.Equal(new[] { "Target" }, Executor.Folder_AlbumsWithOutProtected(Executor.RootFolder).Select(x => x.Name));
			}

			var trips = DB.DBInstance.ExecCommand(new Folder_CreateNewInFolder(Executor.RootFolder, "Trips"));
			// The move takes the album out of the root folder as well as putting it into Trips.
			DB.DBInstance.ExecCommand(new AlbumBase_MoveToFolder(trips, target));
			using var reading = Reading();
			Assert.Empty(Executor.Folder_AlbumsWithOutProtected(Executor.RootFolder));
			Assert.Equal(new[] { "Target" }, Executor.Folder_AlbumsWithOutProtected(trips).Select(x => x.Name));
		}

		[Fact]
		public void EventsSplitHideAndMerge()
		{
			OpenNew();
			var a = AddPhoto("a.jpg", new DateTime(2020, 5, 1));
			var b = AddPhoto("b.jpg", new DateTime(2020, 5, 9));
			var import = AddEvent("Import", a, b);

			// b moves into a new event whose start is b's date, and a alone stays in Import.
			var split = DB.DBInstance.ExecCommand(new Event_Split(new List<PictureFile> { b }, "Later"));
			using (Reading())
			{
				Assert.Equal(new[] { "a" }, Names(Executor.PictureFileParent_Files(import)));
				Assert.Equal(new DateTime(2020, 5, 9), split.DtStart);
			}

			// Marking the event with true puts it on the timeline's excluded list, and marking it
			// with false takes it off again.
			DB.DBInstance.ExecCommand(new TimeLine_MarkEvent(split, true));
			using (Reading())
				Assert.Equal(new[] { "Later" }, Executor.TimelineEvents_GetExcluded().Select(e => e.Name));
			DB.DBInstance.ExecCommand(new TimeLine_MarkEvent(split, false));
			using (Reading())
				Assert.Empty(Executor.TimelineEvents_GetExcluded());

			// After the merge, the surviving event spans both photos' dates, and the split event
			// is gone from the event set.
			DB.DBInstance.ExecCommand(new Event_Merge(import, new List<Event> { split }));
			using var reading = Reading();
			Assert.Equal(new[] { "a", "b" }, Names(Executor.PictureFileParent_Files(import)));
			Assert.Equal(new[] { "Import" }, Executor.EventSet_Events(Executor.EventsSet).Select(e => e.Name));
			Assert.Equal(new DateTime(2020, 5, 1), import.DtStart);
			Assert.Equal(new DateTime(2020, 5, 9), import.DtEnd);
		}

		[Fact]
		public void KeywordsFlagsAndCaptionsAreSet()
		{
			OpenNew();
			var a = AddPhoto("a.jpg", new DateTime(2020, 1, 1), null, "cat");
			var b = AddPhoto("b.jpg", new DateTime(2020, 1, 1));

			Assert.True(DB.DBInstance.ExecCommand(new AddKeywordsToPictureFile(b, "dog")));
			// Replacing cat with kitten changes both a's IPTC keywords and the library's keyword
			// list, which then lists only dog and kitten.
			DB.DBInstance.ExecCommand(new ReplaceKeywordsInPictureFile(a, "cat", "kitten"));
			DB.DBInstance.ExecCommand(new PictureFile_SetTagged(b, true));
			DB.DBInstance.ExecCommand(new DbPhysical_SetDescription(b, "old"));
			// A null description leaves the one there.
			DB.DBInstance.ExecCommand(new PictureFile_CaptionDescription(new List<PictureFile> { a, b }, "Home", null));

			using var reading = Reading();
			Assert.Equal(new[] { "dog", "kitten" }, Executor.GetKeywords().OrderBy(k => k));
			Assert.Equal(new[] { "kitten" }, a.MetaDataArray.IPTC_Keywords);
			Assert.Equal(new[] { "b" }, Names(Executor.GetContentOfTaggedAlbum()));
			Assert.Equal("Home", Executor.GetCaption(a));
			Assert.Equal("old", b.description);
		}

		[Fact]
		public void TrashedPhotoLeavesItsEventAndSearchUntilRestored()
		{
			OpenNew();
			var a = AddPhoto("sunset.jpg", new DateTime(2020, 1, 1));
			var ev = AddEvent("Import", a);

			// The event is passed as the parent the file leaves. Trashing also takes the photo out
			// of search results.
			DB.DBInstance.ExecCommand(new DbPhysical_MoveToTrashMultipleFiles(new List<PictureFile> { a }, ev));
			TrashObject trashed;
			using (Reading())
			{
				Assert.Empty(Executor.PictureFileParent_Files(ev));
				Assert.Empty(Executor.Search("sunset"));
				// The trash holds exactly one TrashObject, which is kept for the restore below.
				trashed = Executor.Library.elements.OfType<TrashObject>().Single();
			}

			// Restore from trash (ShellActions.RestoreFromTrash) runs Trash_Restore.
			DB.DBInstance.ExecCommand(new Trash_Restore(new List<TrashObject> { trashed }));
			using var reading = Reading();
			Assert.Equal(new[] { "sunset" }, Names(Executor.PictureFileParent_Files(ev)));
			Assert.Single(Executor.Search("sunset"));
		}

		[Fact]
		public void ClosedSafeHidesItsAlbumAndPhotosUntilOpened()
		{
			OpenNew();
			var a = AddPhoto("a.jpg", new DateTime(2020, 1, 1));
			AddPhoto("b.jpg", new DateTime(2020, 1, 1));
			var album = DB.DBInstance.ExecCommand(new Album_CreateNewInFolder(Executor.RootFolder, "Private"));
			DB.DBInstance.ExecCommand(new PictureFileParent_AddPictureFiles(album, new List<PictureFile> { a }));
			var safe = DB.DBInstance.ExecCommand(new Safe_Add("Box", "secret12"));
			// The album with photo a goes into the safe, so closing the safe hides a even though a
			// was never added directly.
			DB.DBInstance.ExecCommand(new Safe_AddItems(safe, new List<DbPhysical> { album }));

			// A favourite album inside a folder of the safe.
			var folder = DB.DBInstance.ExecCommand(new Folder_CreateNewInFolder(Executor.RootFolder, "Papers"));
			var inFolder = DB.DBInstance.ExecCommand(new Album_CreateNewInFolder(folder, "Letters"));
			DB.DBInstance.ExecCommand(new AlbumBase_SetFavoritedMultiple(new List<int> { inFolder.ObjID }, true));
			// Putting the folder in the safe also covers the favourite album inside it, which
			// drops out of the favourites while the safe is closed.
			DB.DBInstance.ExecCommand(new Safe_AddItems(safe, new List<DbPhysical> { folder }));

			DB.DBInstance.ExecCommand(new Safe_CloseSafeByName("Box"));
			using (Reading())
			{
				Assert.Equal(new[] { "b" }, Names(Executor.FilesWithOutProtected()));
				Assert.Empty(Executor.Folder_AlbumsWithOutProtected(Executor.RootFolder));
				Assert.Empty(Executor.GetFavouritedAlbums());
			}

			DB.DBInstance.ExecCommand(new Safe_OpenSafeByName("Box"));
			using var reading = Reading();
			Assert.Equal(new[] { "a", "b" }, Names(Executor.FilesWithOutProtected()));
		}

		// Delete safe (SafeCommands.Action_DeleteSafe) lets go of the safe's photos, so Protect
		// offers them again.
		[Fact]
		public void DeletedSafeLeavesNothingProtected()
		{
			OpenNew();
			var a = AddPhoto("a.jpg", new DateTime(2020, 1, 1));
			var safe = DB.DBInstance.ExecCommand(new Safe_Add("Box", "secret12"));
			DB.DBInstance.ExecCommand(new Safe_AddItems(safe, new List<DbPhysical> { a }));

			DB.DBInstance.ExecCommand(new Safe_Delete(safe));

			using var reading = Reading();
			Assert.Empty(Executor.Safe_GetAllProtected());
			Assert.Equal(new[] { "a" }, Names(Executor.FilesWithOutProtected()));
		}

		[Fact]
		public void DuplicatesAreTheFilesSharingAThumbnailHash()
		{
			OpenNew();
			// a and its copy get the same thumbnail content, so they form a duplicate group. b's
			// content differs.
			AddPhoto("a.jpg", new DateTime(2020, 1, 1), "same pixels");
			AddPhoto("copy of a.jpg", new DateTime(2020, 1, 1), "same pixels");
			AddPhoto("b.jpg", new DateTime(2020, 1, 1), "other pixels");
			// No thumbnail yet, so no hash: such files are no duplicates of each other.
			AddPhoto("c.jpg", new DateTime(2020, 1, 1), "");
			AddPhoto("d.jpg", new DateTime(2020, 1, 1), "");

			using var reading = Reading();
			var groups = Executor.GetDuplicate();

			// Assert.Single also shows that c and d, whose content is empty, form no group of
			// their own.
			Assert.Equal(new[] { "a", "copy of a" }, Names(Assert.Single(groups).PictureFiles));
		}

		[Fact]
		public void SearchFindsByNameKeywordDescriptionAndYear()
		{
			OpenNew();
			AddPhoto("harbour.jpg", new DateTime(2019, 8, 1), null, "boats");
			var market = AddPhoto("market.jpg", new DateTime(2021, 3, 1));
			DB.DBInstance.ExecCommand(new DbPhysical_SetDescription(market, "Fresh fish"));
			DB.DBInstance.ExecCommand(new Album_CreateNewInFolder(Executor.RootFolder, "Trip"));

			using var reading = Reading();
			// A leading ! excludes a word: the albums not named by it stay.
			Assert.Contains(Executor.Search("!beach"), o => o.GetName() == "Trip");
			Assert.Equal("harbour", Assert.Single(Executor.Search("harbour")).GetName());
			Assert.Equal("harbour", Assert.Single(Executor.Search("boats")).GetName());
			Assert.Equal("market", Assert.Single(Executor.Search("fish")).GetName());
			// The interval covers only 2021, so harbour from 2019 is left out.
			Assert.Equal("market", Assert.Single(new DateSearch().GetPicturesByDateInterval(new DateTime(2021, 1, 1), new DateTime(2021, 12, 31))).Name);
		}

		[Fact]
		public void SmartAlbumHoldsThePhotosMeetingItsConditions()
		{
			OpenNew();
			AddPhoto("a.jpg", new DateTime(2020, 1, 1), null, "snow");
			AddPhoto("b.jpg", new DateTime(2020, 1, 1), null, "snow", "ski");
			AddPhoto("c.jpg", new DateTime(2020, 1, 1), null, "ski");
			var album = DB.DBInstance.ExecCommand(new SmartAlbum_CreateDefault("Winter"));
			var conditions = new List<SmartAlbumCondition>
			{
				new SmartAlbumCondition { attribute = SAAttribute.Keyword, operation = SAOperation.Is, argument1 = new BaseValue { Value = "snow" } },
				new SmartAlbumCondition { attribute = SAAttribute.Keyword, operation = SAOperation.Is, argument1 = new BaseValue { Value = "ski" } },
			};
			// b is the only photo with both keywords, so with these two conditions the album holds
			// b alone.
			DB.DBInstance.ExecCommand(new SmartAlbum_SetConditions(album, conditions));

			using (Reading())
				Assert.Equal(new[] { "b" }, Names(Executor.SmartAlbum_GetPictures(album)));

			// With this flag set to false, meeting any one condition is enough, so all three
			// photos qualify.
			DB.DBInstance.ExecCommand(new SmartAlbum_SetMaching(album, false));
			using (Reading())
				Assert.Equal(new[] { "a", "b", "c" }, Names(Executor.SmartAlbum_GetPictures(album)));

			// An album saved with no conditions (an import whose rules could not be mapped) opens again.
			DB.DBInstance.ExecCommand(new SmartAlbum_SetConditions(album, new List<SmartAlbumCondition>()));
			// The album is saved and the library reopened to check that an empty condition list
			// loads. The album is then fetched again by ObjID from the reopened library.
			DB.DBInstance.sSaveDB();
			Reopen();
			SmartAlbum reopened;
			using (Reading())
				reopened = (SmartAlbum)Executor.Obj(album.ObjID);
			Assert.Empty(reopened.Conditions);
			// Setting the two conditions again now yields all three photos, which shows the
			// match-any setting survived the save.
			DB.DBInstance.ExecCommand(new SmartAlbum_SetConditions(reopened, conditions));
			using var reading = Reading();
			Assert.Equal(new[] { "a", "b", "c" }, Names(Executor.SmartAlbum_GetPictures(reopened)));
		}

		[Fact]
		public void SmartAlbumRulesOnPeopleAndShutterSpeed()
		{
			OpenNew();
			Faces.FaceLibrary.PersonWithFace("ann.jpg", Faces.FaceLibrary.Vector(1), "Ann");
			Faces.FaceLibrary.PersonWithFace("bob.jpg", Faces.FaceLibrary.Vector(0.5, 2), "Bob");
			var album = DB.DBInstance.ExecCommand(new SmartAlbum_CreateDefault("Without Ann"));
			DB.DBInstance.ExecCommand(new SmartAlbum_SetConditions(album, new List<SmartAlbumCondition>
			{
				new SmartAlbumCondition { attribute = SAAttribute.Face, operation = SAOperation.DoesNotContain, argument1 = new BaseValue { Value = "ANN" } },
			}));

			// The condition names ANN in upper case and still excludes Ann's photo, so the name
			// comparison ignores case.
			using (Reading())
				Assert.Equal(new[] { "bob" }, Names(Executor.SmartAlbum_GetPictures(album)));

			// "1/0" is no exposure time: no photo is slower than it, and the album still opens.
			DB.DBInstance.ExecCommand(new SmartAlbum_SetConditions(album, new List<SmartAlbumCondition>
			{
				new SmartAlbumCondition { attribute = SAAttribute.ShutterSpeed, operation = SAOperation.GreaterThan, argument1 = new BaseValue { Value = "1/0" } },
			}));
			using var reading = Reading();
			Assert.Empty(Executor.SmartAlbum_GetPictures(album));
		}
	}
}
