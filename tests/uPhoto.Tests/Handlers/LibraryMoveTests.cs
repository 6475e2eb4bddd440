using System;
using System.IO;
using uStorage;
using uStorage.Librarian;
using Xunit;
using static uPhoto.Tests.Storage.TestLibrary;
using static uStorage.AppSettings;

namespace uPhoto.Tests.Handlers
{
	[Collection("Library")]
	public class LibraryMoveTests
	{
		/// <summary>
		/// The move behind Library.OnChangeDatabasePathClick (the handler asks for the folder in
		/// WinForms dialogs): the library leaves its folder and opens from the new one.
		/// </summary>
		[Fact]
		public void MovedLibraryLeavesItsOldFolderAndOpensFromTheNewOne()
		{
			OpenNew();
			AddPhoto("a.jpg", new DateTime(2020, 1, 1));
			string old = AppSetting.RootPath;
			// The geodata cache folder, made by GeoEngine.Start at the program's start.
			Directory.CreateDirectory(AppSetting.Folder_Geocache);
			string target = Path.Combine(Path.GetTempPath(), "uPhoto-moved-" + Guid.NewGuid().ToString("N"));

			MoveDBResult result = Librarian.MoveDatabase(old, target, 0, null, false);

			Assert.True(result.Success, result.Message);
			Assert.Equal(target, AppSetting.RootPath);
			Assert.False(DB.TestIsDBPresentAtPath(old));
			Reopen();
			using var reading = Reading();
			Assert.Equal("a", Assert.Single(Executor.Library.Files).Name);
		}
	}
}
