/*
 * Creates one named and one unnamed person, then asks AlbumSourceRegistry for the contents of the
 * People node and of the named person, checking what each view lists.
 */
using System.Linq;
using uCoreServices.Interfaces;
using uStorage.ViewModel;
using Xunit;
using static uPhoto.Tests.Faces.FaceLibrary;
using static uPhoto.Tests.Storage.TestLibrary;

namespace uPhoto.Tests.Faces
{
	[Collection("Library")]
	public class PeopleScreenTests
	{
		[Fact]
		public void ThePeopleNodeShowsTheNamedPersonsAndAPersonShowsItsFaces()
		{
			OpenNew();
			var ann = PersonWithFace("a.jpg", Vector(1), "Ann");
			// This person is unnamed, so it must not appear under the People node.
			PersonWithFace("b.jpg", Vector(0.1, 2));

			var people = AlbumSourceRegistry.Content(new Calretec.Models.Node_Faces());
			var faces = AlbumSourceRegistry.Content(ann);

			Assert.Equal(new IThumbObject[] { ann }, people);
			// The person's content is one FaceViewModel wrapping its single face.
			Assert.Equal(ann.Faces.Single(), Assert.IsType<FaceViewModel>(Assert.Single(faces)).Face.ObjID);
		}
	}
}
