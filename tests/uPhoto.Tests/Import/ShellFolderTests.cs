/*
 * Checks the folder listing that GraphicManager builds over a temporary folder of plain files: the
 * files matching a mask, and the subfolders. Each test instance makes its own uniquely named
 * folder under the temp path, and Dispose deletes it with all its content, so tests never see each
 * other's files.
 */
using System;
using System.IO;
using System.Linq;
using Calretec.BusinessLogic;
using uCoreServices.FAL;
using Xunit;

namespace uPhoto.Tests.Import
{
	/// <summary>
	/// The folder listing of the memory-card and device browser (GraphicManager over the shell
	/// commands), on a folder of plain files.
	/// </summary>
	public class ShellFolderTests : IDisposable
	{
		private readonly string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "uPhoto-shell-" + Guid.NewGuid().ToString("N"))).FullName;

		public void Dispose() => Directory.Delete(root, true);

		private void Touch(string name) => File.WriteAllBytes(Path.Combine(root, name), new byte[] { 0xFF, 0xD8, 0xFF });

		[Fact]
		public void FilesMatchTheMaskWithoutCaseAndHiddenOnesAreLeftOut()
		{
			Touch("a.jpg");
			Touch("B.JPG");
			Touch("c.png");
			Touch(".hidden.jpg");
			// The hidden attribute alone keeps this file out, since its name also matches the
			// mask.
			File.SetAttributes(Path.Combine(root, ".hidden.jpg"), FileAttributes.Hidden);
			var progress = new uCoreServices.IO.FilesEnumerationProgress();

			var files = new GraphicManager().Run(new DirectoryInfoExt(root), "*.jpg", progress);

			// Sorting ordinally makes the check independent of listing order; "B" sorts before "a"
			// in ordinal order.
			Assert.Equal(new[] { "B.JPG", "a.jpg" }, files.Select(f => f.Name).OrderBy(n => n, StringComparer.Ordinal));
			// The progress count equals the number of files returned, so the hidden and
			// non-matching files were not counted.
			Assert.Equal(2, progress.Count);
		}

		[Fact]
		public void SubfoldersAreTheVisibleFoldersOnly()
		{
			Directory.CreateDirectory(Path.Combine(root, "DCIM"));
			Directory.CreateDirectory(Path.Combine(root, ".thumbnails"));
			File.SetAttributes(Path.Combine(root, ".thumbnails"), FileAttributes.Directory | FileAttributes.Hidden);
			Touch("a.jpg");

			var folders = new GraphicManager().DirectoryGetSubdirectories(new DirectoryInfoExt(root));

			Assert.Equal("DCIM", Assert.Single(folders).Name);
		}
	}
}
