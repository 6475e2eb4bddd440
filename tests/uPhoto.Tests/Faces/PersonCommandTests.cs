using System.Linq;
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

			var result = DB.DBInstance.ExecCommand(new Faces_RenamePerson(unnamed, "Ann", true));

			Assert.Equal((true, false), (result.Item1, result.Item2));
			using var reading = Reading();
			Assert.Equal(2, ann.Faces.Count);
			Assert.Null(Executor.ObjectNullable(unnamed.ObjID));
			var face = (Face)Executor.Obj(movedFace);
			Assert.Equal(ann.ObjID, face.PersonId);
			Assert.Equal("Ann", ((PictureFile)Executor.Obj(face.FileId)).MetaDataArray.Faces.Single().Name);
		}
	}
}
