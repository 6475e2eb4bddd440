/*
 * Builds a library in which one photo belongs to an event, a kept album and an album later moved
 * to the trash, then checks that the photo's parent lookup returns only the event and the kept
 * album.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using Xunit;
using static uPhoto.Tests.Storage.TestLibrary;

namespace uPhoto.Tests.Handlers
{
	/// <summary>
	/// Sharing the xUnit collection "Library" with the other library tests keeps them from running
	/// in parallel.
	/// </summary>
	[Collection("Library")]
	public class FindRelatedTests
	{
		/// <summary>
		/// What ActionHandlers.Action_FindRelatedEventsAlbums lists for the selected photo
		/// (PictureFile_GetParents_NoDeleted; the handler itself drives the WinUI screen).
		/// </summary>
		[Fact]
		public void RelatedAreThePhotosEventAndAlbumsLeavingTheTrashedAlbumOut()
		{
			OpenNew();
			var photo = AddPhoto("a.jpg", new DateTime(2020, 1, 1));
			AddEvent("Trip", photo);
			var kept = DB.DBInstance.ExecCommand(new Album_CreateNewInFolder(Executor.RootFolder, "Kept"));
			var trashed = DB.DBInstance.ExecCommand(new Album_CreateNewInFolder(Executor.RootFolder, "Trashed"));
			DB.DBInstance.ExecCommand(new PictureFileParent_AddPictureFiles(kept, new List<PictureFile> { photo }));
			DB.DBInstance.ExecCommand(new PictureFileParent_AddPictureFiles(trashed, new List<PictureFile> { photo }));
			// The album goes to the trash after the photo has joined it, so the link remains and
			// only the trash state can exclude it.
			DB.DBInstance.ExecCommand(new DbPhysical_MoveToTrash(trashed));

			using var reading = Reading();
			var related = Executor.PictureFile_GetParents_NoDeleted(photo);

			// Names are sorted so the lookup's order doesn't matter; "Trashed" must be absent.
			Assert.Equal(new[] { "Kept", "Trip" }, related.Select(x => x.GetName()).OrderBy(n => n));
		}
	}
}
