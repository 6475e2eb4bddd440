using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Calretec.BusinessLogic.Import;
using uCoreServices.FAL;
using uCoreServices.Jobs;
using uStorage;
using uStorage.Data;
using Xunit;
using static uPhoto.Tests.Storage.TestLibrary;

namespace uPhoto.Tests.Import
{
	/// <summary>
	/// The import dialog's side: every file is taken, and the end is noted.
	/// </summary>
	internal sealed class AcceptAll : IImportInteraction
	{
		public readonly Func<PictureFile, bool> Accept;
		public int FinishedCount;

		public AcceptAll(Func<PictureFile, bool> accept = null) => Accept = accept ?? (_ => true);

		public bool Confirms = true;
		public List<FileInfoExt> Asked;

		public bool ConfirmStart(Job_Import job, List<FileInfoExt> files, string localPhotoStorePath)
		{
			Asked = files;
			return Confirms;
		}
		public bool ShouldImportFile(PictureFile file, bool doCopy) => Accept(file);
		public void Finished(Job_Import job) => FinishedCount++;
	}

	/// <summary>
	/// Small JPEG files as a camera writes them: an EXIF block with the orientation, the capture
	/// date and a preview (its second IFD), then the frame header. The image data itself is left
	/// out: the preview is the thumbnail where the image can't be decoded.
	/// </summary>
	internal static class TestJpeg
	{
		public static string Write(string folder, string name, DateTime? taken, int width = 640, int height = 480)
		{
			byte[] preview = Encoding.ASCII.GetBytes("..preview of " + name + "..");
			preview[0] = 0xFF; preview[1] = 0xD8; preview[^2] = 0xFF; preview[^1] = 0xD9;

			var tiff = new List<byte>();
			void U16(int v) { tiff.Add((byte)v); tiff.Add((byte)(v >> 8)); }
			void U32(int v) { U16(v & 0xFFFF); U16(v >> 16); }
			void Entry(int tag, int type, int count, int value) { U16(tag); U16(type); U32(count); U32(value); }

			// TIFF header, IFD0 (orientation, EXIF pointer) at 8, EXIF IFD, IFD1, then the data.
			const int ifd0 = 8, ifd0Size = 2 + 2 * 12 + 4;
			const int exif = ifd0 + ifd0Size, exifSize = 2 + 12 + 4;
			const int ifd1 = exif + exifSize, ifd1Size = 2 + 2 * 12 + 4;
			const int date = ifd1 + ifd1Size;
			int previewAt = date + 20;
			tiff.AddRange(new byte[] { (byte)'I', (byte)'I', 0x2A, 0 });
			U32(ifd0);
			U16(2);
			Entry(0x0112, 3, 1, 1);
			Entry(0x8769, 4, 1, exif);
			U32(ifd1);
			U16(taken.HasValue ? 1 : 0);
			if (taken.HasValue)
				Entry(0x9003, 2, 20, date);
			else
				tiff.AddRange(new byte[12]);
			U32(0);
			U16(2);
			Entry(0x0201, 4, 1, previewAt);
			Entry(0x0202, 4, 1, preview.Length);
			U32(0);
			tiff.AddRange(Encoding.ASCII.GetBytes((taken ?? default).ToString("yyyy:MM:dd HH:mm:ss") + "\0"));
			tiff.AddRange(preview);

			var file = new List<byte> { 0xFF, 0xD8, 0xFF, 0xE1 };
			int app1 = 2 + 6 + tiff.Count;
			file.Add((byte)(app1 >> 8)); file.Add((byte)app1);
			file.AddRange(Encoding.ASCII.GetBytes("Exif\0\0"));
			file.AddRange(tiff);
			// Baseline frame header: 8 bits, height, width, one component.
			file.AddRange(new byte[] { 0xFF, 0xC0, 0, 11, 8, (byte)(height >> 8), (byte)height, (byte)(width >> 8), (byte)width, 1, 1, 0x11, 0 });
			file.AddRange(new byte[] { 0xFF, 0xDA, 0, 8, 1, 1, 0, 0, 0x3F, 0, 0, 0xFF, 0xD9 });

			string path = Path.Combine(folder, name);
			File.WriteAllBytes(path, file.ToArray());
			return path;
		}
	}

	[Collection("Library")]
	public class ImportJobTests
	{
		private static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

		private static Job_Import Run(Job_Import job)
		{
			var manager = new JobManager();
			manager.Start(job);
			Assert.True(manager.WaitForJob(job, Wait));
			Assert.Null(job.Error);
			return job;
		}

		/// <summary>
		/// Fills the open library with placeholder records until only <paramref name="room"/> more
		/// files fit under the cap of an unregistered library.
		/// </summary>
		internal static void FillUpToCap(int room)
		{
			Calretec.BusinessLogic.DistanceService.MachineId = "test-machine";
			long cap = Calretec.BusinessLogic.DistanceService.ReadStoredSize() - 89;
			using (new DBSessionWrite(DB.DBInstance))
			{
				var files = Executor.Library.PictureFiles.files;
				for (int i = 0; files.Count < cap - room; i++)
					files.TryAdd(-1 - i, new PictureFile());
			}
		}

		internal static string Folder(string name)
		{
			// The program's extension table is made of hidden strings (their ids here): the test
			// names the one extension it writes.
			uPhoto.BasicConstant.ExtensionsMap.Add(".jpg");
			return Directory.CreateDirectory(Path.Combine(Photos, name)).FullName;
		}

		// Import from a folder: a folder is imported into the library: its photos with their capture dates
		// and thumbnails, in an event named after the folder that the last import lists too.
		[Fact]
		public void FolderOfJpegsIsImportedIntoAnEventOfTheFolder()
		{
			OpenNew();
			string summer = Folder("Summer");
			TestJpeg.Write(summer, "a.jpg", new DateTime(2021, 7, 3, 10, 0, 0));
			TestJpeg.Write(summer, "b.jpg", new DateTime(2021, 7, 4, 11, 30, 0));
			Directory.CreateDirectory(Path.Combine(summer, "$RECYCLE.BIN"));
			TestJpeg.Write(Path.Combine(summer, "$RECYCLE.BIN"), "gone.jpg", new DateTime(2020, 1, 1));
			File.WriteAllText(Path.Combine(summer, "notes.txt"), "not a photo");
			var interaction = new AcceptAll();

			var job = Run(new Job_Import(ImportRequest.FromPaths(new[] { summer }), interaction, requireConfirmation: false));

			Assert.Equal(2, job.Result.CollectedFiles);
			Assert.Equal(2, job.Result.ImportedCount);
			Assert.Equal(ImportPhase.Done, job.Phase);
			Assert.Equal(1, interaction.FinishedCount);
			using var reading = Reading();
			var files = Executor.Library.Files.OrderBy(f => f.Name).ToList();
			Assert.Equal(new[] { "a", "b" }, files.Select(f => f.Name));
			Assert.Equal(new DateTime(2021, 7, 4, 11, 30, 0), files[1].MetaDataArray.EXIF_TimeDigitized);
			Assert.Equal(640, files[0].MetaDataArray.Width);
			Assert.True(files.All(f => f.ThumbnailLength > 0));
			var ev = Executor.EventSet_Events(Executor.EventsSet).Single();
			Assert.Equal("Summer", ev.Name);
			Assert.Equal(2, Executor.PictureFileParent_Files(ev).Count());
			Assert.Contains(ev, Executor.EventSet_Events(Executor.LastImport));
		}

		// A file already in the library is not added twice; a photo without a capture date takes
		// the file's time; a file the interaction refuses leaves the library again; a folder
		// imported again keeps its event.
		[Fact]
		public void ImportAgainKeepsKnownFilesOnceAndDropsRefusedOnes()
		{
			OpenNew();
			string folder = Folder("Mixed");
			TestJpeg.Write(folder, "old.jpg", new DateTime(2019, 5, 1));
			Run(new Job_Import(ImportRequest.FromPaths(new[] { folder }), new AcceptAll(), false));
			string undated = TestJpeg.Write(folder, "undated.jpg", null);
			File.SetLastWriteTime(undated, new DateTime(2022, 2, 2, 2, 2, 2));
			TestJpeg.Write(folder, "refused.jpg", new DateTime(2019, 5, 2));

			var job = Run(new Job_Import(ImportRequest.FromPaths(new[] { folder }), new AcceptAll(p => p.Name != "refused"), false));

			Assert.Equal(3, job.Result.CollectedFiles);
			Assert.Single(job.Result.SkippedFiles, f => f.Name == "refused.jpg");
			using var reading = Reading();
			var files = Executor.Library.Files.ToDictionary(f => f.Name);
			Assert.Equal(new[] { "old", "undated" }, files.Keys.OrderBy(n => n));
			Assert.True(files["undated"].MetaDataArray.NoCaptureDate);
			Assert.Equal(new DateTime(2022, 2, 2, 2, 2, 2), files["undated"].MetaDataArray.EXIF_TimeDigitized);
			// The new file joins the event the folder's first import made.
			Assert.Equal(2, Executor.PictureFileParent_Files(Executor.EventSet_Events(Executor.EventsSet).Single()).Count());
		}

		// The import cap: an unregistered library takes no more than its small cap
		// (less 89); the files past it are skipped, not imported.
		[Fact]
		public void UnregisteredLibraryStopsImportingAtItsCap()
		{
			OpenNew();
			FillUpToCap(2);
			string folder = Folder("Many");
			for (int i = 0; i < 5; i++)
				TestJpeg.Write(folder, $"p{i}.jpg", new DateTime(2020, 1, 1 + i));

			var job = Run(new Job_Import(ImportRequest.FromPaths(new[] { folder }), new AcceptAll(), false));

			Assert.Equal(2, job.Result.ImportedCount);
			Assert.Equal(3, job.Result.SkippedFiles.Count);
		}

		// A cancelled import is rolled back: the files it added and the events it made go again,
		// what the library held before stays, and the dialog's end is not announced.
		[Fact]
		public void CancelledImportIsRolledBack()
		{
			OpenNew();
			string kept = Folder("Kept");
			TestJpeg.Write(kept, "kept.jpg", new DateTime(2018, 8, 8));
			Run(new Job_Import(ImportRequest.FromPaths(new[] { kept }), new AcceptAll(), false));
			string folder = Folder("Cancelled");
			for (int i = 0; i < 3; i++)
				TestJpeg.Write(folder, $"c{i}.jpg", new DateTime(2020, 2, 1 + i));
			Job_Import job = null;
			var interaction = new AcceptAll(_ => { job.Discard(); return true; });
			job = new Job_Import(ImportRequest.FromPaths(new[] { folder, Path.Combine(kept, "kept.jpg") }), interaction, false);

			Run(job);

			Assert.Equal(0, interaction.FinishedCount);
			Assert.Equal(0, job.Result.ImportedCount);
			using var reading = Reading();
			Assert.Equal("kept", Executor.Library.Files.Single().Name);
			Assert.Equal("Kept", Executor.EventSet_Events(Executor.EventsSet).Single().Name);
		}

		// Import from a folder: an import that asks first (the import screen's, the catalogue imports) is
		// asked through its interaction when it waits for the confirmation (JobStateSubscriber),
		// goes on when the answer is yes and ends with nothing imported when it is no. With
		// nothing selected, the request's root folder is searched.
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void ConfirmedImportGoesOnOnlyWhenTheInteractionSaysYes(bool yes)
		{
			OpenNew();
			Calretec.BusinessLogic.UIScheduler.Initialize(new System.Threading.SynchronizationContext());
			JobStateSubscriber.Init();
			string folder = Folder("Ask");
			TestJpeg.Write(folder, "x.jpg", new DateTime(2020, 3, 3));
			var interaction = new AcceptAll { Confirms = yes };

			var job = Run(new Job_Import(new ImportRequest { RootImportFolderPath = folder }, interaction, requireConfirmation: true));

			Assert.Equal("x.jpg", Assert.Single(interaction.Asked).Name);
			Assert.Equal(ImportPhase.Done, job.Phase);
			Assert.Equal(!yes, job.IsDiscarded);
			using var reading = Reading();
			Assert.Equal(yes ? 1 : 0, Executor.Library.Files.Count());
		}
	}
}
