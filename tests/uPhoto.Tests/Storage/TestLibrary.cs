using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GraphicProcessor;
using uCoreServices;
using uCoreServices.BusinessLogic;
using uCoreServices.FAL;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using Xunit;

namespace uPhoto.Tests.Storage
{
	// The program holds one library per process (DB.DBInstance): the tests that open one run one
	// at a time.
	[CollectionDefinition("Library", DisableParallelization = true)]
	public class LibraryCollection
	{
	}

	internal static class TestLibrary
	{
		private static readonly FieldInfo Current = typeof(DB).GetField("uDB", BindingFlags.NonPublic | BindingFlags.Static);

		public static string Photos;

		public static InstanceExecutor Executor => DB.DBInstance.Executor;

		/// <summary>
		/// A library in a new folder, opened as the program starts one: OpenEmpty, then Open.
		/// </summary>
		public static void OpenNew()
		{
			// The business logic (002's DBToBusinessLogic) renders covers with GDI, which can't run
			// here: covers are the first photo's own thumbnail.
			InstanceExecutor.DBToBusinessLogic = new CoverMaker();
			string root = Path.Combine(Path.GetTempPath(), "uPhoto-lib-" + Guid.NewGuid().ToString("N"));
			AppSettings.AppSetting.SetRootPath(root);
			ThumbnailsEngine.CreatePaths();
			Photos = Directory.CreateDirectory(Path.Combine(root, "Photos")).FullName;
			Reopen();
		}

		/// <summary>
		/// Drops the open library without saving, as the end of the program does, and opens its
		/// folder again.
		/// </summary>
		public static void Reopen()
		{
			Drop();
			DB.Open();
		}

		/// <summary>The open library is dropped without saving; an empty one stands in, as at the start.</summary>
		public static void Drop()
		{
			Current.SetValue(null, null);
			DB.OpenEmpty();
		}

		/// <summary>
		/// A read session on the library, as the program's views take one: the cache rebuild that
		/// commands start in the background changes the library only under the write lock.
		/// </summary>
		public static IDisposable Reading() => new DBSessionRead(DB.DBInstance);

		/// <summary>
		/// Adds a photo as the importer does: the file on disk, its thumbnail (whose bytes give the
		/// duplicate hash) and its metadata.
		/// </summary>
		public static PictureFile AddPhoto(string name, DateTime taken, string thumbnail = null, params string[] keywords)
		{
			string path = Path.Combine(Photos, name);
			File.WriteAllBytes(path, new byte[] { 0xFF, 0xD8, 0xFF, 0xE0 });
			var result = new FileImportResult
			{
				MemoryStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(thumbnail ?? name)),
				Metadata = new MetaData_GeneralItem { EXIF_TimeDigitized = taken, IPTC_Keywords = new List<string>(keywords) },
			};
			return Executor.sAddFile(new FileInfoExt(path), result, out _);
		}

		/// <summary>
		/// An event holding the photos, made as the importer makes one for a folder.
		/// </summary>
		public static Event AddEvent(string name, params PictureFile[] photos)
		{
			var ev = DB.DBInstance.ExecCommand(new Event_CreateNew(name));
			DB.DBInstance.ExecCommand(new Event_AddToSet(ev, Executor.EventsSet));
			DB.DBInstance.ExecCommand(new PictureFileParent_AddPictureFiles(ev, new List<PictureFile>(photos)));
			return ev;
		}
	}

	/// <summary>
	/// Covers made of the photo's stored thumbnail, in place of the rendered ones; person covers are not drawn.
	/// </summary>
	internal sealed class CoverMaker : IDBToBusinessLogic
	{
		public void SquareThumbSized(InstanceExecutor executor, PictureFile picture, int thumbnailSize, bool optimizeForFaces, out bool result, out MemoryStream stream)
		{
			stream = new MemoryStream();
			using (var thumbnail = executor.Thumbnails_FileGet(picture.ObjID))
				thumbnail?.CopyTo(stream);
			result = stream.Length > 0;
		}

		public void PersonThumb(InstanceExecutor executor, uStorage.ViewModel.FaceViewModel face)
		{
		}
	}
}
