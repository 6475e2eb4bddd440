/*
 * FakeUploader stands in for the service. It returns online photos from a list, takes upload IDs
 * from a queue and logs each remove, upload and add-to-set call as text, so tests compare that log
 * with an expected sequence. Planning tests build a library album with the shared TestLibrary
 * helpers, while execution tests use bare FlickrAlbum objects from Album and Picture.
 * FakeSyncPerformer overrides ConnectApi so the sync task runs end to end against the same fake.
 * Describe flattens each planned operation into text for comparing plans.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.BusinessLogic.FlickrAPI;
using Calretec.BusinessLogic.TaskScheduler;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using Xunit;
using static uPhoto.Tests.Storage.TestLibrary;

namespace uPhoto.Tests.Sharing
{
	// The two-way sync of a Flickr album: the plan (what is added, replaced or deleted on which
	// side) and its execution through the uploader.
	[Collection("Library")]
	public class FlickrUpdaterTests
	{
		/// <summary>
		/// This type serves both as an online photo in a plan and as an upload result. Each
		/// instance reports the same fixed DateLastUpdated unless a test sets it, and that is the
		/// date a replace is expected to store as LocalPublishedDate.
		/// </summary>
		private sealed class RemotePhoto : IRemotePhoto, IPhotoInfo
		{
			public string Title => "t";
			public DateTime DateLastUpdated { get; set; } = new DateTime(2024, 5, 1, 10, 0, 0, DateTimeKind.Utc);
			public string Filename => "f.jpg";
			public string PhotoId { get; set; }
			public DateTime DateUploaded { get; set; }
			public long Size => 0;
		}

		/// <summary>
		/// An uploader that answers from a script and records what it was asked.
		/// </summary>
		private sealed class FakeUploader : IUploaderAPI
		{
			/// <summary>
			/// Each UploadPhoto call dequeues one answer, and a null answer makes the upload return
			/// null, as a failed upload would. Running out of answers throws from Dequeue, so a
			/// test must queue one answer per expected upload.
			/// </summary>
			public Queue<string> UploadAnswers = new Queue<string>();
			public List<string> Calls = new List<string>();
			public List<RemotePhoto> Online = new List<RemotePhoto>();
			/// <summary>
			/// When this is set, GetPhotoSetInfo throws, which the planner reports as
			/// SetNotExistsOnFlickr.
			/// </summary>
			public bool SetMissing;

			public object GetPhotoSetInfo(string photoset_id) => SetMissing ? throw new InvalidOperationException("no set " + photoset_id) : new object();
			public IEnumerable<IPhotoInfo> GetPhotoSetPhotos(string photoset_id) => Online;
			public IRemotePhoto PhotosGetInfo(string photo_id) => Online.Single(p => p.PhotoId == photo_id);
			/// <summary>
			/// No test here expects a download, so a plan execution that tries one fails the test.
			/// </summary>
			public bool DownloadPhoto(string path, string photo_id) => throw new NotSupportedException();

			public bool RemovePhoto(string photo_id)
			{
				Calls.Add("remove " + photo_id);
				return true;
			}

			public IRemotePhoto UploadPhoto(PictureFile file, FlickrUploadPrivacy privacy, FlickrUploadResize resize, string photo_id, string album_id = null)
			{
				// For new photos photo_id is null, which leaves the log line ending in an empty
				// replace=.
				Calls.Add($"upload {file.ObjID} {resize} replace={photo_id}");
				string id = UploadAnswers.Dequeue();
				return id == null ? null : new RemotePhoto { PhotoId = id };
			}

			public void PhotosetsAddPhoto(string photo_id, string album_id)
			{
				Calls.Add($"add {photo_id} to {album_id}");
			}
		}

		/// <summary>
		/// The Flickr sync task's performer, with the uploader in place of the signed-in service.
		/// </summary>
		private sealed class FakeSyncPerformer : AlbumSyncPerformer<TaskFlickrSync>
		{
			public FakeUploader Api;

			public FakeSyncPerformer(TaskFlickrSync task) : base(task)
			{
			}

			/// <summary>
			/// The performer gets the fake instead of signing in to the service.
			/// </summary>
			protected override IUploaderAPI ConnectApi() => Api;
		}

		private static PictureFile Picture(int id) => new PictureFile { objID = id };

		private static FlickrAlbum Album() => new FlickrAlbum { FlickrSetId = "set1", Resize = FlickrUploadResize.Max1024 };

		/// <summary>
		/// For example, a RemoveFromAlbum of picture b with no Flickr photo gives "RemoveFromAlbum
		/// b", and a ReplaceOnFlickr of a linked to pa gives "ReplaceOnFlickr a pa".
		/// </summary>
		private static string Describe(Operation op) =>
			op.Operator + (op.PictureFile != null ? " " + op.PictureFile.Name : "") + (op.FlickrPhoto != null ? " " + op.FlickrPhoto.PhotoId : "");

		[Fact]
		public void PlanUploadsNewPhotosDropsOnesDeletedOnEitherSideAndReplacesChangedOnes()
		{
			OpenNew();
			var a = AddPhoto("a.jpg", new DateTime(2020, 1, 1));
			var b = AddPhoto("b.jpg", new DateTime(2020, 1, 2));
			var c = AddPhoto("c.jpg", new DateTime(2020, 1, 3));
			var album = DB.DBInstance.ExecCommand(new FlickrAlbum_CreateNew("Trip"));
			DB.DBInstance.ExecCommand(new PictureFileParent_AddPictureFiles(album, new List<PictureFile> { a, b, c }));
			album.FlickrSetId = "set1";
			album.PublishedTime = new DateTime(2024, 1, 1);
			album.LastUpdatedTime = new DateTime(2024, 2, 1);
			// Both links share this publish date. pa's online upload and update dates are set to
			// the same instant below, so the online side of a counts as unchanged.
			var published = new DateTime(2024, 1, 5);
			// a is still online and was changed here since (its file is newer); b was published
			// and is gone online; c was never published.
			album.MapPictureIdToFlickrPhotoId[a.ObjID] = new FlickrPhotoInfo { PhotoId = "pa", LocalPublishedDate = published };
			album.MapPictureIdToFlickrPhotoId[b.ObjID] = new FlickrPhotoInfo { PhotoId = "pb", LocalPublishedDate = published };
			var api = new FakeUploader();
			api.Online.Add(new RemotePhoto { PhotoId = "pa", DateUploaded = published.ToUniversalTime(), DateLastUpdated = published.ToUniversalTime() });
			// px came online after the album was published; py was there before the last sync and
			// has no local photo, so it was deleted here.
			api.Online.Add(new RemotePhoto { PhotoId = "px", DateUploaded = new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Utc) });
			// py's upload date falls before the album's PublishedTime, while px's falls after its
			// LastUpdatedTime.
			api.Online.Add(new RemotePhoto { PhotoId = "py", DateUploaded = new DateTime(2023, 12, 1, 0, 0, 0, DateTimeKind.Utc) });

			// Assert.Equal compares sequences element by element, so the expected list also fixes
			// the order in which the planner emits operations.
			var result = new FlickrUpdater(album, api).Run(false, true, out IEnumerable<Operation> plan);

			Assert.Equal(PlanPrepareResult.PlanIsPrepared, result);
			Assert.Equal(new[]
			{
				"RemoveFromAlbum b",
				"AddToFlickr c",
				"DownloadAndAddToAlbum px",
				"RemoveFromFlickr py",
				"ReplaceOnFlickr a pa",
			}, plan.Select(Describe));

			// The same album is planned again with the set gone online. This time the result
			// reports the missing set and the out parameter is null rather than an empty plan.
			api.SetMissing = true;
			Assert.Equal(PlanPrepareResult.SetNotExistsOnFlickr, new FlickrUpdater(album, api).Run(false, true, out plan));
			Assert.Null(plan);
		}

		[Fact]
		public void SyncTaskRunsThePlanAndPutsTheAlbumsNewPhotoInTheSet()
		{
			OpenNew();
			var a = AddPhoto("a.jpg", new DateTime(2020, 1, 1));
			var album = DB.DBInstance.ExecCommand(new FlickrAlbum_CreateNew("Trip"));
			DB.DBInstance.ExecCommand(new PictureFileParent_AddPictureFiles(album, new List<PictureFile> { a }));
			album.FlickrSetId = "set1";
			var api = new FakeUploader();
			api.UploadAnswers.Enqueue("pa");
			// The assertions below run right after Start and expect a finished sync, so Start
			// completes the whole run before it returns.
			var performer = new FakeSyncPerformer(new TaskFlickrSync(album)) { Api = api };

			performer.Start();

			Assert.True(performer.Completed);
			Assert.False(album.IsSynchronizing);
			Assert.Equal("pa", album.MapPictureIdToFlickrPhotoId[a.ObjID].PhotoId);
			// The new photo's ID is added to the album's set as the last uploader call, after the
			// upload.
			Assert.Equal("add pa to set1", api.Calls.Last());
		}

		[Fact]
		public void AddedPhotosAreLinkedAndPutInTheSet()
		{
			var album = Album();
			// A link that was never published is uploaded again and replaced.
			album.MapPictureIdToFlickrPhotoId[2] = new FlickrPhotoInfo { PhotoId = "old", LocalPublishedDate = DateTime.MinValue, WasDownloadedFromFlickrAtLeastOnce = true };
			var api = new FakeUploader();
			api.UploadAnswers.Enqueue("p1");
			// The answers are dequeued in plan order, so picture 1 gets p1 and picture 2 gets p2.
			api.UploadAnswers.Enqueue("p2");
			var plan = new List<Operation>
			{
				new Operation { Operator = OperationType.AddToFlickr, PictureFile = Picture(1) },
				new Operation { Operator = OperationType.AddToFlickr, PictureFile = Picture(2) },
			};

			PlanExecutionResult result = new FlickrUpdater(album, api).RunPlan(plan, album);

			// None means every operation in the plan went through.
			Assert.Equal(PlanExecutionResult.None, result);
			Assert.Equal("p1", album.MapPictureIdToFlickrPhotoId[1].PhotoId);
			Assert.Equal("p2", album.MapPictureIdToFlickrPhotoId[2].PhotoId);
			Assert.Equal(new[]
			{
				"upload 1 Max1024 replace=", "add p1 to set1",
				// A photo that came from Flickr goes up at Keep_1600, not the album size.
				"upload 2 Keep_1600 replace=", "add p2 to set1",
			}, api.Calls);
		}

		[Fact]
		public void FailedUploadsAreReportedByWhetherAnyUploadWorkedBefore()
		{
			var album = Album();
			var api = new FakeUploader();
			api.UploadAnswers.Enqueue(null);
			// With no upload done yet, the first failure ends the run as AbortedAtFirstRequest.
			var first = new FlickrUpdater(album, api).RunPlan(new[] { new Operation { Operator = OperationType.AddToFlickr, PictureFile = Picture(1) } }, album);
			Assert.Equal(PlanExecutionResult.AbortedAtFirstRequest, first);

			api.UploadAnswers.Enqueue("p2");
			api.UploadAnswers.Enqueue(null);
			var later = new FlickrUpdater(album, api).RunPlan(new[]
			{
				new Operation { Operator = OperationType.AddToFlickr, PictureFile = Picture(2) },
				new Operation { Operator = OperationType.AddToFlickr, PictureFile = Picture(3) },
			}, album);
			// After one successful upload, a later failure is reported as FailedAtLeastOnce
			// instead, and the failed picture 3 gets no link.
			Assert.Equal(PlanExecutionResult.FailedAtLeastOnce, later);
			Assert.False(album.MapPictureIdToFlickrPhotoId.ContainsKey(3));
		}

		[Fact]
		public void PhotoRemovedOnlineLosesItsLinkAndReplacedPhotoGetsTheNewDate()
		{
			var album = Album();
			// These links carry only the default LocalPublishedDate, so the date checked below can
			// only come from the replace.
			album.MapPictureIdToFlickrPhotoId[4] = new FlickrPhotoInfo { PhotoId = "p4" };
			album.MapPictureIdToFlickrPhotoId[5] = new FlickrPhotoInfo { PhotoId = "p5" };
			var api = new FakeUploader();
			api.UploadAnswers.Enqueue("p5");
			var plan = new List<Operation>
			{
				new Operation { Operator = OperationType.RemoveFromFlickr, FlickrPhoto = new RemotePhoto { PhotoId = "p4" } },
				new Operation { Operator = OperationType.ReplaceOnFlickr, PictureFile = Picture(5), FlickrPhoto = new RemotePhoto { PhotoId = "p5" } },
			};

			new FlickrUpdater(album, api).RunPlan(plan, album);

			Assert.False(album.MapPictureIdToFlickrPhotoId.ContainsKey(4));
			// The replace stores the uploaded photo's DateLastUpdated, converted to local time.
			Assert.Equal(new DateTime(2024, 5, 1, 10, 0, 0, DateTimeKind.Utc).ToLocalTime(), album.MapPictureIdToFlickrPhotoId[5].LocalPublishedDate);
			// The remove drops p4's link. The replace passes the old ID p5 to the upload and makes
			// no add-to-set call.
			Assert.Equal(new[] { "remove p4", "upload 5 Max1024 replace=p5" }, api.Calls);
		}
	}
}
