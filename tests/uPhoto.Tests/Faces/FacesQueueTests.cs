/*
 * Fills a fresh library with four photos in one event, marks one photo processed, one failed and
 * one trashed, and checks that only the remaining photo is handed to face processing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using uCoreServices.Enumerations;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using Xunit;
using static uPhoto.Tests.Storage.TestLibrary;

namespace uPhoto.Tests.Faces
{
	/// <summary>
	/// The pictures the faces scheduler hands to the faces job (Faces_GetAllNotProcessedFiles).
	/// </summary>
	[Collection("Library")]
	public class FacesQueueTests
	{
		[Fact]
		public void OnlyUnprocessedPicturesThatNeverFailedAndAreNotInTrashWait()
		{
			OpenNew();
			var waiting = AddPhoto("a.jpg", new DateTime(2022, 5, 1));
			var done = AddPhoto("b.jpg", new DateTime(2022, 5, 2));
			var failed = AddPhoto("c.jpg", new DateTime(2022, 5, 3));
			var trashed = AddPhoto("d.jpg", new DateTime(2022, 5, 4));
			// The trash command below needs the event the photo belongs to.
			var ev = AddEvent("Day", waiting, done, failed, trashed);
			done.FacesState = FaceRecognitionState.Processed;
			failed.FacesFailedToProcess = true;
			// The move to trash runs as a library command, not by setting a flag.
			DB.DBInstance.ExecCommand(new DbPhysical_MoveToTrashMultipleFiles(new List<PictureFile> { trashed }, ev));

			using var reading = Reading();
			// Names are compared without their extension, so only a.jpg is still waiting.
			Assert.Equal(new[] { "a" }, Executor.Faces_GetAllNotProcessedFiles().Select(p => p.Name));
		}
	}
}
