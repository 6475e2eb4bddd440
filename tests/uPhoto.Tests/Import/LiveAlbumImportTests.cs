using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Calretec.BusinessLogic.FileImporter;
using Xunit;
using static uPhoto.Tests.Storage.TestLibrary;

namespace uPhoto.Tests.Import
{
	[Collection("Library")]
	public class LiveAlbumImportTests
	{
		private static ImportTaskMini Import(params string[] files)
		{
			var done = new ManualResetEventSlim();
			var progress = new List<int>();
			var task = new ImportTaskMini { Input_Files = files.ToList(), CompletedHandler = _ => done.Set(), ProgressHandler = p => progress.Add(p.DoneCount) };
			new ImportScopeMini().Enqueue(task);
			Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
			return task;
		}

		// Watched folders and live albums: the background importer of watched folders and live albums adds each file of
		// its task to the library (002's FileImporter.ImportOneFile_SilentNoChecks); a file that
		// can't be read is named among the failed ones.
		[Fact]
		public void WatchedFolderTaskImportsItsFilesAndNamesTheFailedOnes()
		{
			OpenNew();
			string folder = ImportJobTests.Folder("Watched");
			string a = TestJpeg.Write(folder, "a.jpg", new DateTime(2021, 1, 1));
			string b = TestJpeg.Write(folder, "b.jpg", new DateTime(2021, 1, 2));
			string missing = Path.Combine(folder, "Missing.jpg");

			var task = Import(a, missing, b);

			Assert.Equal(new[] { "a", "b" }, task.Output_PictureFiles.Select(p => p.Name));
			Assert.Equal(new[] { missing.ToLower() }, task.Output_FailedFiles);
			Assert.Equal(3, task.DoneCount);
			using var reading = Reading();
			Assert.Equal(2, Executor.Library.Files.Count(f => f.Name.Length == 1));
			// A file imported again is the same record.
			Assert.Same(task.Output_PictureFiles[0], uCoreServices.FileImporter.ImportOneFile_SilentNoChecks(a));
		}

		// The import cap stays in force here too: past it, the task stops adding files.
		[Fact]
		public void WatchedFolderTaskStopsAtTheCapOfAnUnregisteredLibrary()
		{
			OpenNew();
			ImportJobTests.FillUpToCap(1);
			string folder = ImportJobTests.Folder("Capped");
			var files = Enumerable.Range(0, 4).Select(i => TestJpeg.Write(folder, $"f{i}.jpg", new DateTime(2021, 2, 1 + i))).ToArray();

			var task = Import(files);

			Assert.Equal(2, task.Output_PictureFiles.Count);
		}
	}
}
