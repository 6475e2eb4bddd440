using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GraphicProcessor;
using GraphicProcessor.Commands;
using uCoreServices.FAL;
using uCoreServices.Jobs;
using uPhoto.Jobs;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using Xunit;
using static uPhoto.Tests.Storage.TestLibrary;

namespace uPhoto.Tests.Handlers
{
	// The jobs and commands the 008 handlers start (edit date and time, keyword write-back,
	// move folder, rotate, library clear), run on a library the test makes.
	[Collection("Library")]
	public class HandlerJobsTests
	{
		private static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);

		/// <summary>
		/// A folder for the test's photos. The library keys folders by their lower-case path, so the
		/// folder names are lower case (paths are case-sensitive here, unlike on Windows).
		/// </summary>
		internal static string NewFolder(params string[] names)
		{
			string path = Path.Combine(new[] { Path.GetTempPath().ToLowerInvariant(), "uphoto-handlers-" + Guid.NewGuid().ToString("N") }.Concat(names).ToArray());
			return Directory.CreateDirectory(path).FullName;
		}

		internal static void Run(Job job)
		{
			var manager = new JobManager();
			manager.Start(job);
			Assert.True(manager.WaitForJob(job, Wait));
			Assert.Null(job.Error);
		}

		[Fact]
		public void AdjustDateTimeShiftsTheChosenPhotosAndTheirEventDates()
		{
			OpenNew();
			string folder = NewFolder();
			var morning = AddPhotoAt(folder, "morning.jpg", new DateTime(2020, 5, 1, 10, 0, 0));
			var noon = AddPhotoAt(folder, "noon.jpg", new DateTime(2020, 5, 1, 12, 0, 0));
			var trip = AddEvent("Trip", morning, noon);

			var job = new Job_AdjustDateTime { DoShift = true, iShiftTime = TimeSpan.FromHours(3) };
			job.AddFiles(new[] { morning });
			Run(job);

			using (Reading())
			{
				Assert.Equal(new DateTime(2020, 5, 1, 13, 0, 0), morning.CreationTime);
				Assert.Equal(new DateTime(2020, 5, 1, 12, 0, 0), noon.CreationTime);
				// The event now starts with the photo that stayed.
				Assert.Equal(new DateTime(2020, 5, 1, 12, 0, 0), trip.DtStart);
			}
		}

		[Fact]
		public void AdjustDateTimeWithoutShiftGivesEveryPhotoTheSameTime()
		{
			OpenNew();
			string folder = NewFolder();
			var a = AddPhotoAt(folder, "a.jpg", new DateTime(2019, 1, 1));
			var b = AddPhotoAt(folder, "b.jpg", new DateTime(2021, 6, 6));

			var job = new Job_AdjustDateTime { DoShift = false, dtAllFilesDateTime = new DateTime(2020, 2, 2, 8, 0, 0) };
			job.AddFiles(new[] { a, b });
			Run(job);

			using var reading = Reading();
			Assert.Equal(new DateTime(2020, 2, 2, 8, 0, 0), a.CreationTime);
			Assert.Equal(new DateTime(2020, 2, 2, 8, 0, 0), b.CreationTime);
		}

		/// <summary>Notes the photo it was made for instead of writing into the file.</summary>
		private sealed class NotingCommand : CommandBase
		{
			private readonly ConcurrentQueue<string> written;
			private readonly string name;

			public NotingCommand(ConcurrentQueue<string> written, string name)
			{
				this.written = written;
				this.name = name;
			}

			internal override void Execute()
			{
				written.Enqueue(name);
				Result = ResultCode.Succesfull;
			}
		}

		[Fact]
		public void WriteBackJobWritesEachPhotoOnceAndSkipsTheFilteredOnes()
		{
			OpenNew();
			string folder = NewFolder();
			var keep = AddPhotoAt(folder, "keep.jpg", new DateTime(2020, 1, 1));
			var skip = AddPhotoAt(folder, "skip.jpg", new DateTime(2020, 1, 2));
			var written = new ConcurrentQueue<string>();
			var processed = new ConcurrentQueue<string>();

			// The same photo twice is written once.
			var job = new PictureGroupingJob("Keywords", new List<PictureFile> { keep, skip, keep }, MetadataFields.Keywords)
			{
				ItemFilter = p => p.Name != "skip",
				ItemCommandFactory = p => new NotingCommand(written, p.Name),
				ItemProcessed = p => processed.Enqueue(p.Name)
			};
			Run(job);

			Assert.Equal(new[] { "keep" }, written.ToArray());
			Assert.Equal(new[] { "keep" }, processed.ToArray());
		}

		[Fact]
		public void MovedFolderTakesItsSubfoldersAlongInTheLibrary()
		{
			OpenNew();
			string root = NewFolder();
			string trip = Directory.CreateDirectory(Path.Combine(root, "trip")).FullName;
			string day = Directory.CreateDirectory(Path.Combine(trip, "day1")).FullName;
			string archive = Directory.CreateDirectory(Path.Combine(root, "archive")).FullName;
			var inTrip = AddPhotoAt(trip, "a.jpg", new DateTime(2020, 3, 3));
			var inDay = AddPhotoAt(day, "b.jpg", new DateTime(2020, 3, 3));
			AddPhotoAt(archive, "c.jpg", new DateTime(2020, 3, 3));

			VirtualFolderNode source, target;
			// The folders tree as the library shows it after the import.
			Executor.Folders_BuildList(true);
			using (Reading())
			{
				source = Executor.Folders_FindNodeByFirstPath(Executor.Pic_GetFileFirstPathObj(inTrip));
				target = Executor.Folders_FindNodeByFirstPath(Executor.Pic_GetFileFirstPathObj(Executor.GetPictureFileByPath(Path.Combine(archive, "c.jpg"))));
			}
			DB.DBInstance.ExecCommand(new VirtualFolderNode_MoveFolder(source, target));

			using var reading = Reading();
			Assert.Equal(Path.Combine(archive, "trip", "a.jpg"), Executor.Pic_FullFilePath(inTrip));
			Assert.Equal(Path.Combine(archive, "trip", "day1", "b.jpg"), Executor.Pic_FullFilePath(inDay));
		}

		[Fact]
		public void LibraryCleaningRemovesOnlyTheEmptyEvents()
		{
			OpenNew();
			string folder = NewFolder();
			var photo = AddPhotoAt(folder, "a.jpg", new DateTime(2020, 4, 4));
			var kept = AddEvent("Kept", photo);
			var empty = AddEvent("Empty");

			DB.DBInstance.ExecCommand(new RemoveAllEmptyEventsCommand());

			using var reading = Reading();
			var events = Executor.EventSet_Events(Executor.EventsSet).ToList();
			Assert.Contains(kept, events);
			Assert.DoesNotContain(empty, events);
		}

		/// <summary>
		/// What RotatePhotosJob records after GraphicCmd_RotateFile has rewritten the file. The job and
		/// the command can't load here (their direction is WPF's Rotation, from PresentationCore).
		/// </summary>
		[Fact]
		public void RotatedPhotosNewWriteTimeAndSizeAreRecorded()
		{
			OpenNew();
			string folder = NewFolder();
			var photo = AddPhotoAt(folder, "turned.jpg", new DateTime(2020, 1, 1));
			string path = Path.Combine(folder, "turned.jpg");
			File.WriteAllBytes(path, new byte[] { 0xFF, 0xD8, 0xFF, 0xE1, 0, 8, 0, 0, 0xFF, 0xD9 });
			var written = new DateTime(2024, 3, 4, 5, 6, 7);
			File.SetLastWriteTime(path, written);

			DB.DBInstance.ExecCommand(new PictureFile_RefreshLastWriteTime(photo));

			using var reading = Reading();
			Assert.Equal(written, photo.LastWriteTime);
			Assert.Equal(10L, photo.MetaDataArray.Length);
		}

		/// <summary>Adds a photo as the importer does (TestLibrary.AddPhoto) in the given folder.</summary>
		internal static PictureFile AddPhotoAt(string folder, string name, DateTime taken)
		{
			string path = Path.Combine(folder, name);
			File.WriteAllBytes(path, new byte[] { 0xFF, 0xD8, 0xFF, 0xE0 });
			var result = new uCoreServices.BusinessLogic.FileImportResult
			{
				MemoryStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(path)),
				Metadata = new MetaData_GeneralItem { EXIF_TimeDigitized = taken },
			};
			return Executor.sAddFile(new FileInfoExt(path), result, out _);
		}
	}
}
