/*
 * Puts a small face box inside a larger one on the same photo, runs the nested-face repair
 * command, and checks that the inner face, its person and its name keyword are gone while the
 * outer one stays.
 */
using System;
using System.Linq;
using GraphicProcessor;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using Xunit;
using static uPhoto.Tests.Faces.FaceLibrary;
using static uPhoto.Tests.Storage.TestLibrary;

namespace uPhoto.Tests.Faces
{
	[Collection("Library")]
	public class NestedFacesTests
	{
		/// <summary>The troubleshooting window's face repair (frmTroubleshooting.cmdFixFaces_Click).</summary>
		[Fact]
		public void AFaceInsideAnotherIsRemovedWithItsPersonAndNameKeyword()
		{
			OpenNew();
			// The photo starts with the keywords Ann and Ghost, one for each face name.
			var file = AddPhoto("group.jpg", new DateTime(2022, 5, 1), null, "Ann", "Ghost");
			Person outer, inner;
			using (new DBSessionWrite(DB.DBInstance))
			{
				Executor.Face_CreatePerson(new MetaData_Face { X = 0.5f, Y = 0.5f, W = 0.4f, H = 0.4f, Name = "Ann" }, file, FaceSource.Computer, out outer, out _);
				// This box, 0.1 wide around (0.5, 0.45), lies inside Ann's 0.4 box around (0.5,
				// 0.5).
				Executor.Face_CreatePerson(new MetaData_Face { X = 0.5f, Y = 0.45f, W = 0.1f, H = 0.1f, Name = "Ghost" }, file, FaceSource.Computer, out inner, out _);
			}

			DB.DBInstance.ExecCommand(new Face_RemoveNestedFaces());

			using var reading = Reading();
			Assert.Equal(new[] { "Ann" }, file.MetaDataArray.Faces.Select(f => f.Name));
			// Only the removed face's name keyword is dropped from the photo.
			Assert.Equal(new[] { "Ann" }, file.MetaDataArray.IPTC_Keywords);
			Assert.Null(Executor.ObjectNullable(inner.ObjID));
			Assert.NotNull(Executor.ObjectNullable(outer.ObjID));
		}
	}
}
