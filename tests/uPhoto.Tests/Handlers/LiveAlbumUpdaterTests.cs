using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Calretec.Jobs;
using uPhoto.Tests.Import;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using Xunit;
using static uPhoto.Tests.Storage.TestLibrary;

namespace uPhoto.Tests.Handlers
{
	// Updating a live album (LiveAlbum_Updater.UpdateLiveAlbumManual, the album's "update now"):
	// the album's folders are compared with what it holds; a photo whose file is gone leaves the
	// album and a new file of the folder is imported into it.
	[Collection("Library")]
	public class LiveAlbumUpdaterTests
	{
		[Fact]
		public void UpdateDropsTheRemovedPhotoAndImportsTheNewFile()
		{
			OpenNew();
			// The updater compares lower-cased paths, so the folder is lower case (paths are
			// case-sensitive here); the program's extension table names the one extension written.
			uPhoto.BasicConstant.ExtensionsMap.Add(".jpg");
			string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath().ToLowerInvariant(), "uphoto-live-" + Guid.NewGuid().ToString("N"))).FullName;
			string kept = TestJpeg.Write(folder, "kept.jpg", new DateTime(2022, 7, 1));
			var create = new LiveAlbum_CreateNew("Garden");
			DB.DBInstance.ExecCommand(create);
			LiveAlbum album = create.ReturnValue;
			DB.DBInstance.ExecCommand(new LiveAlbum_SetConditions(album, new List<LiveAlbumCondition> { new LiveAlbumCondition { Path = folder } }));
			PictureFile gone = uCoreServices.FileImporter.ImportOneFile_SilentNoChecks(TestJpeg.Write(folder, "gone.jpg", new DateTime(2022, 7, 2)));
			DB.DBInstance.ExecCommand(new PictureFileParent_AddPictureFiles(album, new List<PictureFile> { gone }));
			File.Delete(Path.Combine(folder, "gone.jpg"));

			new LiveAlbum_Updater().UpdateLiveAlbumManual(album);

			var updating = uPhoto.UIState.UIState.Instance.UpdatingLiveAlbums;
			Assert.True(SpinWait.SpinUntil(() => { lock (updating) return !updating.Contains(album); }, TimeSpan.FromSeconds(30)));
			using var reading = Reading();
			Assert.Equal(new[] { "kept" }, Executor.PictureFileParent_GetPictures(album).Select(p => p.Name));
		}

		[Fact]
		public void LiveAlbumSavedWithoutFoldersTakesFoldersAfterReopening()
		{
			OpenNew();
			var create = new LiveAlbum_CreateNew("Empty");
			DB.DBInstance.ExecCommand(create);
			DB.DBInstance.ExecCommand(new LiveAlbum_SetConditions(create.ReturnValue, new List<LiveAlbumCondition>()));
			DB.DBInstance.sSaveDB();
			Reopen();

			LiveAlbum album;
			using (Reading())
				album = (LiveAlbum)Executor.Obj(create.ReturnValue.ObjID);
			Assert.Empty(album.Conditions);
			DB.DBInstance.ExecCommand(new LiveAlbum_SetConditions(album, new List<LiveAlbumCondition> { new LiveAlbumCondition { Path = "d:\\garden" } }));

			Assert.Equal("d:\\garden", Assert.Single(album.Conditions).Path);
		}
	}
}
