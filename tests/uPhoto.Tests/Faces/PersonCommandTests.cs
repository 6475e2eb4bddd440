/*
 * Runs the rename and merge person commands on a fresh library and checks where faces end up and
 * how the photos' face entries are renamed. Persons come from FaceLibrary, one photo and face
 * each, and each command runs through DB.DBInstance.ExecCommand.
 */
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
	public class PersonCommandTests
	{
		[Fact]
		public void NamingAPersonAfterAnotherMergesThemAndNamesTheFaces()
		{
			OpenNew();
			var ann = PersonWithFace("a.jpg", Vector(1), "Ann");
			var unnamed = PersonWithFace("b.jpg", Vector(0.8));
			int movedFace = unnamed.Faces.Single();

			// Renaming the unnamed person to the name Ann already uses, with true, merges it into
			// Ann.
			var result = DB.DBInstance.ExecCommand(new Faces_RenamePerson(unnamed, "Ann", true));

			// The command's result tuple is (true, false) for this merge.
			Assert.Equal((true, false), (result.Item1, result.Item2));
			using var reading = Reading();
			Assert.Equal(2, ann.Faces.Count);
			Assert.Null(Executor.ObjectNullable(unnamed.ObjID));
			var face = (Face)Executor.Obj(movedFace);
			Assert.Equal(ann.ObjID, face.PersonId);
			// The entry on the moved face's photo now carries the new name.
			Assert.Equal("Ann", ((PictureFile)Executor.Obj(face.FileId)).MetaDataArray.Faces.Single().Name);
		}

		[Fact]
		public void MergingPersonsMovesTheirFacesAndKeepsTheOtherFacesOfThePhoto()
		{
			OpenNew();
			var ann = PersonWithFace("a.jpg", Vector(1), "Ann");
			var unnamed = PersonWithFace("b.jpg", Vector(0.8));
			int movedFace = unnamed.Faces.Single();
			PictureFile photo;
			using (new DBSessionWrite(DB.DBInstance))
			{
				photo = (PictureFile)Executor.Obj(((Face)Executor.Obj(movedFace)).FileId);
				// Bob is on the same photo, and the moved face's entry is there twice.
				Executor.Face_CreatePerson(new MetaData_Face { X = 0.2f, Y = 0.2f, W = 0.1f, H = 0.1f, Name = "Bob" }, photo, FaceSource.Computer, out _, out _);
				// This entry repeats the moved face's id on the photo, next to the one created
				// with its person.
				photo.MetaDataArray.Faces.Add(new MetaData_Face { FaceObjectId = movedFace, X = 0.5f, Y = 0.5f, W = 0.2f, H = 0.2f });
			}

			DB.DBInstance.ExecCommand(new Faces_PersonMerge(ann, [unnamed]));

			using var reading = Reading();
			Assert.Equal(2, ann.Faces.Count);
			// After the merge, the two entries for the moved face collapse into one Ann entry, and
			// Bob's entry stays.
			Assert.Equal(new[] { "Ann", "Bob" }, photo.MetaDataArray.Faces.Select(f => f.Name).OrderBy(n => n));
		}
	}
}
