using System;
using System.IO;
using uCoreServices;
using uCoreServices.FAL;
using uStorage.Data;
using Xunit;

namespace uPhoto.Tests.Import
{
	[Collection("Library")]
	public class MemoryCardCopyTests
	{
		// Import from a memory card: a photo from a memory card is copied into the local photo store, in the folder
		// of the day it was taken (FileImporter.CopyFileToLocalStore, what the import keeps of a
		// card). The same photo copied again is kept once; another photo under the same name (a
		// camera counts from IMG_0001 again) is kept beside it with a suffix.
		[Fact]
		public void CardPhotoIsCopiedOnceIntoItsDayAndAnotherOfTheSameNameGetsASuffix()
		{
			string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "uPhoto-card-" + Guid.NewGuid().ToString("N"))).FullName;
			ProjectSettings saved = uCoreServices.Settings.ProjectSettings;
			try
			{
				uCoreServices.Settings.ProjectSettings = new ProjectSettings();
				uCoreServices.Settings.ProjectSettings.DB.LocalPhotoStorePath = Directory.CreateDirectory(Path.Combine(root, "Store")).FullName;
				string first = Path.Combine(Directory.CreateDirectory(Path.Combine(root, "Card1")).FullName, "IMG_0001.JPG");
				string second = Path.Combine(Directory.CreateDirectory(Path.Combine(root, "Card2")).FullName, "IMG_0001.JPG");
				File.WriteAllBytes(first, new byte[] { 0xFF, 0xD8, 0xFF });
				File.WriteAllBytes(second, new byte[] { 0xFF, 0xD8, 0xFF, 0xE1, 0x00 });
				var photo = new PictureFile();
				photo.MetaDataArray.EXIF_TimeDigitized = new DateTime(2023, 7, 4, 10, 30, 0);

				FileInfoExt copy = FileImporter.CopyFileToLocalStore(photo, new FileInfoExt(first), "IMG_0001.JPG");
				FileInfoExt again = FileImporter.CopyFileToLocalStore(photo, new FileInfoExt(first), "IMG_0001.JPG");
				FileInfoExt other = FileImporter.CopyFileToLocalStore(photo, new FileInfoExt(second), "IMG_0001.JPG");

				Assert.EndsWith("2023_07_04", copy.DirectoryName);
				Assert.Equal(File.ReadAllBytes(first), File.ReadAllBytes(copy.FullName));
				Assert.Equal(copy.FullName, again.FullName);
				Assert.Equal("IMG_0001__1.JPG", other.Name);
				Assert.Equal(copy.DirectoryName, other.DirectoryName);
				Assert.Equal(File.ReadAllBytes(second), File.ReadAllBytes(other.FullName));
				Assert.Equal(2, Directory.GetFiles(copy.DirectoryName).Length);
			}
			finally
			{
				uCoreServices.Settings.ProjectSettings = saved;
				Directory.Delete(root, true);
			}
		}
	}
}
