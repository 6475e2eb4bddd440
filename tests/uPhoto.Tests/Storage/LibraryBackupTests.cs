using System;
using System.IO;
using uCoreServices;
using uStorage;
using uStorage.Librarian;
using Xunit;
using static uPhoto.Tests.Storage.TestLibrary;
using static uStorage.AppSettings;

namespace uPhoto.Tests.Storage
{
	[Collection("Library")]
	public class LibraryBackupTests
	{
		/// <summary>
		/// The work of LibraryBackupDialog's two buttons (Library.Action_Library_Backup ->
		/// SourcePair.Run; the dialog is WinForms): a backup made before the library is cleared
		/// brings its photo back, and the backup is recorded in the backup settings.
		/// </summary>
		[Fact]
		public void RestoredBackupHoldsThePhotoAgain()
		{
			OpenNew();
			AddPhoto("a.jpg", new DateTime(2020, 1, 1));
			// The geodata cache folder, made by GeoEngine.Start at the program's start.
			Directory.CreateDirectory(AppSetting.Folder_Geocache);
			string folder = Path.Combine(Path.GetTempPath(), "uPhoto-backup-" + Guid.NewGuid().ToString("N"));
			var settings = new Settings_LibraryBackup();

			MoveDBResult result = LibraryBackup.Backup(folder, settings);
			DB.ClearLibrary();
			using (Reading())
				Assert.Empty(Executor.Library.Files);
			Assert.True(LibraryBackup.Restore(folder));

			Assert.True(result.Success, result.Message);
			Assert.Equal(folder, Assert.Single(settings.BackupEvents).Path);
			using var reading = Reading();
			Assert.Equal("a", Assert.Single(Executor.Library.Files).Name);
		}
	}
}
