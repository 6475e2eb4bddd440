/*
 * Adds photos whose thumbnail text is equal or different to a fresh test library, reads the
 * library's duplicate sets, and passes them to DuplicatesModel.Init. The test then checks how the
 * model groups the copies into folder pairs, or a single folder, and which copy it counts as
 * wasted space.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Calretec.BusinessLogic;
using GraphicProcessor;
using uCoreServices.BusinessLogic;
using uCoreServices.FAL;
using uStorage;
using uStorage.Data;
using Xunit;
using static uPhoto.Tests.Storage.TestLibrary;

namespace uPhoto.Tests.Duplicates
{
	// The duplicates dialog's model: the library's duplicate sets (files sharing a thumbnail hash)
	// grouped by the pair of folders they lie in.
	[Collection("Library")]
	public class DuplicatesModelTests
	{
		/// <summary>
		/// The file on disk holds size zero bytes. The thumbnail stream is the pixels text, so
		/// photos given the same text end up with the same thumbnail hash.
		/// </summary>
		private static PictureFile AddPhotoIn(string folder, string name, string pixels, int size)
		{
			string dir = Directory.CreateDirectory(Path.Combine(Photos, folder)).FullName;
			string path = Path.Combine(dir, name);
			File.WriteAllBytes(path, new byte[size]);
			var result = new FileImportResult
			{
				MemoryStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(pixels)),
				Metadata = new MetaData_GeneralItem { EXIF_TimeDigitized = new DateTime(2022, 3, 4) },
			};
			return Executor.sAddFile(new FileInfoExt(path), result, out _);
		}

		[Fact]
		public void CopiesAreGroupedByFolderPairWithTheLesserFolderFirst()
		{
			OpenNew();
			// The beach is added to B first, so the lesser-folder-first order below cannot come
			// from the order of adding.
			var inB = AddPhotoIn("B", "beach.jpg", "beach pixels", 300);
			var inA = AddPhotoIn("A", "beach copy.jpg", "beach pixels", 200);
			var hill1 = AddPhotoIn("A", "hill.jpg", "hill pixels", 50);
			var hill2 = AddPhotoIn("A", "hill (2).jpg", "hill pixels", 70);
			// A photo with unique pixels forms no duplicate set.
			AddPhotoIn("B", "alone.jpg", "alone pixels", 10);

			var model = new DuplicatesModel();
			List<uStorage.Query.Duplicate> sets;
			// The duplicate query runs inside a read session.
			using (Reading())
				sets = Executor.GetDuplicate();
			model.Init(sets);

			// Two groups result: the beach pair across A and B, and the hill pair within A.
			Assert.Equal(2, model.Items.Count);
			var across = model.Items.Single(i => i.Folder2 != null);
			Assert.EndsWith("A", across.Folder1.TrimEnd('\\', '/'));
			Assert.EndsWith("B", across.Folder2.TrimEnd('\\', '/'));
			var couple = Assert.Single(across.Pictures);
			// File1 is the copy in the first folder, and it is the one counted as wasted.
			Assert.Same(inA, couple.File1);
			Assert.Same(inB, couple.File2);
			// Wasted space is the size stored for File1, the copy in folder A.
			Assert.Equal(inA.MetaDataArray.Length, across.WastedSpace);

			var within = model.Items.Single(i => i.Folder2 == null);
			Assert.EndsWith("A", within.Folder1.TrimEnd('\\', '/'));
			// Which hill is File1 is not fixed, so both sides are compared in ObjID order.
			Assert.Equal(new[] { hill1, hill2 }.OrderBy(p => p.ObjID), new[] { within.Pictures[0].File1, within.Pictures[0].File2 }.OrderBy(p => p.ObjID));
		}
	}
}
