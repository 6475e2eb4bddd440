using System;
using System.IO;
using System.Linq;
using Calretec.Platform.Shell;
using Xunit;

namespace uPhoto.Tests.Import
{
	/// <summary>
	/// The shell items the import screen's folder browser (ucFileBrowser) shows and imports from:
	/// a folder opened by its path, its folders and files, and its parents up to This PC.
	/// </summary>
	public class ShellBrowserTests : IDisposable
	{
		private readonly string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "uPhoto-browser-" + Guid.NewGuid().ToString("N"))).FullName;

		public void Dispose() => Directory.Delete(root, true);

		[Fact]
		public void AFolderListsItsVisibleFoldersAndFilesAndGoesUpToThisPc()
		{
			Directory.CreateDirectory(Path.Combine(root, "Trip"));
			Directory.CreateDirectory(Path.Combine(root, ".thumbnails"));
			File.SetAttributes(Path.Combine(root, ".thumbnails"), FileAttributes.Directory | FileAttributes.Hidden);
			File.WriteAllBytes(Path.Combine(root, "IMG_10.jpg"), new byte[] { 0xFF, 0xD8, 0xFF });
			File.WriteAllBytes(Path.Combine(root, "IMG_9.jpg"), new byte[] { 0xFF, 0xD8, 0xFF });
			var browser = new ShellBrowser();

			ShellItem folder = browser.SetPath(root);
			folder.Expand(true, true, IntPtr.Zero);
			NaturalFileInfoComparer.SortFiles(folder.SubFiles);

			ShellItem trip = Assert.Single(folder.SubFolders);
			Assert.True(trip.IsFolder);
			Assert.Equal(Path.Combine(root, "Trip"), ShellItem.GetConvertedPath(trip));
			Assert.Equal(new[] { "IMG_9.jpg", "IMG_10.jpg" }, folder.SubFiles.Select(f => f.Text));
			Assert.False(folder.SubFiles[0].IsFolder);
			// Up from the folder: its parent folders, the drive, This PC (no folder behind it), the desktop.
			ShellItem top = folder;
			while (top.ParentItem != browser.MyComputerItem)
				top = top.ParentItem;
			Assert.Equal(Path.GetPathRoot(root), top.Path);
			Assert.Null(ShellItem.GetConvertedPath(browser.MyComputerItem));
			Assert.Same(browser.DesktopItem, browser.MyComputerItem.ParentItem);
		}
	}
}
