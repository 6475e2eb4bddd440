using System;
using System.Collections.Generic;
using System.IO;
using Calretec.BusinessLogic.TaskScheduler;
using Calretec.BusinessLogic.TaskScheduler.FlickrTaskPerformer;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using Xunit;
using static uPhoto.Tests.Storage.TestLibrary;

namespace uPhoto.Tests.Sharing
{
	// The upload performers the task scheduler runs. The services are not reachable from here:
	// their sign-in answers "not signed in", so every upload takes the program's failure path.
	[Collection("Library")]
	public class UploadPerformerTests
	{
		/// <summary>
		/// The library keeps its photo paths in lower case, as Windows compares them; on this
		/// file system the lower-case path is made to lead to the same folder.
		/// </summary>
		private static void LowerCasePathsLeadToThePhotos()
		{
			string root = Path.GetDirectoryName(Photos);
			Directory.CreateSymbolicLink(root.ToLowerInvariant(), root);
			Directory.CreateSymbolicLink(Path.Combine(root, "photos"), Photos);
		}

		[Fact]
		public void FlickrUploadThatIsRefusedDrainsTheQueueAndLeavesTheAlbumForRetry()
		{
			OpenNew();
			LowerCasePathsLeadToThePhotos();
			var a = AddPhoto("a.jpg", new DateTime(2020, 1, 1));
			var b = AddPhoto("b.jpg", new DateTime(2020, 1, 2));
			var album = DB.DBInstance.ExecCommand(new FlickrAlbum_CreateNew("Trip"));
			Executor.WebAccounts_Add(new WebAccountFlickr { Token = "t", TokenSecret = "s", Username = "me", FullName = "Me" });
			var task = new TaskFlickrShare
			{
				WebAlbumId = album.ObjID,
				AllPictures = new List<int> { a.ObjID, b.ObjID },
				PicturesToUpload = new List<int> { a.ObjID, b.ObjID },
				FlickAlbumName = "Trip",
				Resize = FlickrUploadResize.Original,
			};
			var performer = new FlickrTaskPerformer(task);

			performer.Start();

			Assert.True(performer.Completed);
			Assert.False(task.Running);
			Assert.Empty(task.PicturesToUpload);
			Assert.Empty(album.MapPictureIdToFlickrPhotoId);
			// No set is made while any photo failed, and the album asks for a retry.
			Assert.Null(album.FlickrSetId);
			Assert.True(album.HaveToRetry);
			Assert.Null(album.Task);
			Assert.Equal("me", album.UserScreenname);
		}

		[Fact]
		public void SmugMugUploadWithoutAnAccountOrSignInIsLeftForRetry()
		{
			OpenNew();
			var a = AddPhoto("a.jpg", new DateTime(2020, 1, 1));
			var album = DB.DBInstance.ExecCommand(new SmugMugAlbum_CreateNew("Trip"));
			TaskSmugMugShare NewTask() => new TaskSmugMugShare
			{
				WebAlbumId = album.ObjID,
				AllPictures = new List<int> { a.ObjID },
				PicturesToUpload = new List<int> { a.ObjID },
				FlickAlbumName = "Trip",
			};

			var noAccount = new SmugMugTaskPerformer(NewTask());
			noAccount.Start();
			Assert.True(noAccount.Completed);
			Assert.True(album.HaveToRetry);
			Assert.Null(album.Task);

			Executor.WebAccounts_Add(new WebAccountSmugmug { Token = "t", TokenSecret = "s", Username = "me", FullName = "Me" });
			album.HaveToRetry = false;
			var task = NewTask();
			var notSignedIn = new SmugMugTaskPerformer(task);
			notSignedIn.Start();
			Assert.True(notSignedIn.Completed);
			Assert.False(task.Running);
			Assert.True(album.HaveToRetry);
			Assert.Null(album.Task);
			Assert.Empty(album.MapPictureIdToFlickrPhotoId);
			Assert.Equal("me", album.UserScreenname);
		}
	}
}
