/*
 * Saving and reopening must keep the library's content, and these tests also cover how opening
 * handles a damaged main database file. Each test starts a fresh library with OpenNew, changes it
 * through ExecCommand and saves with sSaveDB. Reopen then drops the in-memory library without
 * saving, so everything checked afterwards comes from disk. Reads happen inside a Reading session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using Xunit;
using static uPhoto.Tests.Storage.TestLibrary;

namespace uPhoto.Tests.Storage
{
	[Collection("Library")]
	public class LibraryTests
	{
		[Fact]
		public void SavedLibraryOpensWithItsPhotosAlbumsKeywordsAndEvents()
		{
			OpenNew();
			var beach = AddPhoto("beach.jpg", new DateTime(2021, 7, 3), null, "sea");
			var hill = AddPhoto("hill.jpg", new DateTime(2021, 7, 4));
			AddEvent("Trip", beach, hill);
			// Event_Split returns a new event named Hill that holds hill, and Trip keeps only
			// beach, as the asserts after reopening check.
			var hillEvent = DB.DBInstance.ExecCommand(new Event_Split(new List<PictureFile> { hill }, "Hill"));
			// After reopening, Hill is the single event that TimelineEvents_GetExcluded returns.
			DB.DBInstance.ExecCommand(new TimeLine_MarkEvent(hillEvent, true));
			var album = DB.DBInstance.ExecCommand(new Album_CreateNewInFolder(Executor.RootFolder, "Best"));
			DB.DBInstance.ExecCommand(new PictureFileParent_AddPictureFiles(album, new List<PictureFile> { beach }));
			DB.DBInstance.ExecCommand(new DbPhysical_SetDescription(hill, "windy"));
			DB.DBInstance.sSaveDB();

			Reopen();

			using var reading = Reading();
			Assert.Equal(2, Executor.Library.Files.Count());
			var events = Executor.EventSet_Events(Executor.EventsSet).ToDictionary(e => e.Name);
			Assert.Equal("beach", Executor.PictureFileParent_Files(events["Trip"]).Single().Name);
			Assert.Equal("hill", Executor.PictureFileParent_Files(events["Hill"]).Single().Name);
			Assert.Equal("Hill", Executor.TimelineEvents_GetExcluded().Single().Name);
			var reopenedAlbum = Executor.Albums.Single(a => a.Name == "Best");
			Assert.Equal("beach", Executor.PictureFileParent_Files(reopenedAlbum).Single().Name);
			Assert.Contains(Executor.Library.Files, f => f.Name == "beach" && f.MetaDataArray.IPTC_Keywords.Contains("sea"));
			Assert.Equal("windy", Executor.Library.Files.Single(f => f.Name == "hill").description);
		}

		[Fact]
		public void DamagedMainFileOpensFromTheBackupAndIsWrittenAgain()
		{
			OpenNew();
			DB.DBInstance.ExecCommand(new Album_CreateNewInFolder(Executor.RootFolder, "Kept"));
			DB.DBInstance.sSaveDB();
			DB.DBInstance.ExecCommand(new Album_CreateNewInFolder(Executor.RootFolder, "Lost"));
			// The second save moves the first one to the backup.
			DB.DBInstance.sSaveDB();
			// Four arbitrary bytes overwrite the main file so that it can no longer be read, while
			// the backup still holds the first save with only Kept.
			File.WriteAllBytes(AppSettings.AppSetting.DbFile, new byte[] { 1, 2, 3, 4 });

			Reopen();
			using (Reading())
				Assert.Equal(new[] { "Kept" }, Executor.Albums.Select(a => a.Name));

			// The restored library was saved over the damaged main file.
			File.Delete(AppSettings.AppSetting.DbFileBackUp);
			// The backup was deleted just before this open, so it can only succeed from the main
			// file, which shows the main file was written again.
			Reopen();
			using (Reading())
				Assert.Equal(new[] { "Kept" }, Executor.Albums.Select(a => a.Name));
		}

		[Fact]
		public void DamagedMainFileWithoutBackupStopsTheStart()
		{
			OpenNew();
			DB.DBInstance.sSaveDB();
			File.WriteAllBytes(AppSettings.AppSetting.DbFile, new byte[] { 1, 2, 3, 4 });

			// There is no backup to fall back on, so opening throws and the damaged file keeps its
			// length of 4 bytes.
			Assert.Throws<InvalidOperationException>(() => Reopen());
			// Nothing was saved over the damaged file.
			Assert.Equal(4, new FileInfo(AppSettings.AppSetting.DbFile).Length);
		}
	}
}
