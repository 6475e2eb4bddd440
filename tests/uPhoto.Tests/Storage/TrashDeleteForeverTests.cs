/*
 * Deleting trash entries forever must remove from disk only the file of a photo that the library
 * drops. Both photos go to the trash from their import event, but kept also sits in album Keep.
 * The library therefore keeps kept and its file, while gone's object and file vanish.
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
	// Deleting trash entries for good (ShellActions.Action_DeleteObjectsReal -> Trash_DeleteForever).
	[Collection("Library")]
	public class TrashDeleteForeverTests
	{
		[Fact]
		public void OnlyTheFileTheLibraryDropsIsDeletedFromDisk()
		{
			OpenNew();
			var gone = AddPhoto("gone.jpg", new DateTime(2020, 1, 1));
			var kept = AddPhoto("kept.jpg", new DateTime(2020, 1, 1));
			var ev = AddEvent("Import", gone, kept);
			var album = DB.DBInstance.ExecCommand(new Album_CreateNewInFolder(Executor.RootFolder, "Keep"));
			DB.DBInstance.ExecCommand(new PictureFileParent_AddPictureFiles(album, new List<PictureFile> { kept }));
			// The move takes both photos out of ev only, and the album's membership of kept is
			// untouched, as the final assert on the album shows.
			DB.DBInstance.ExecCommand(new DbPhysical_MoveToTrashMultipleFiles(new List<PictureFile> { gone, kept }, ev));
			string gonePath, keptPath;
			List<TrashObject> trash;
			using (Reading())
			{
				gonePath = Executor.Pic_FullFilePath(gone);
				keptPath = Executor.Pic_FullFilePath(kept);
				// ToList copies the trash entries while the read session is still open, so the
				// command below works on a fixed list.
				trash = Executor.Trash_GetAllTrashObjects().ToList();
			}
			// The library keeps paths as Windows does, lower-cased; the files are put where it
			// points (on Windows they are already there).
			foreach (string path in new[] { gonePath, keptPath })
			{
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.WriteAllBytes(path, new byte[] { 0xFF, 0xD8 });
			}

			Assert.Equal(0, DB.DBInstance.ExecCommand(new Trash_DeleteForever(trash, true)));

			Assert.False(File.Exists(gonePath));
			Assert.True(File.Exists(keptPath));
			using var reading = Reading();
			Assert.Empty(Executor.Trash_GetAllTrashObjects());
			Assert.Equal(new[] { "kept" }, Executor.PictureFileParent_Files(album).Select(f => f.Name));
			Assert.Null(Executor.ObjectNullable(gone.ObjID));
		}
	}
}
