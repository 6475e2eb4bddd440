/*
 * Drives face clustering and matching with face vectors built at chosen cosines, so every distance
 * in the tests is known. Persons are created through FaceLibrary, then merged, assigned or
 * located, and the test checks the persons and faces that result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.BusinessLogic.FaceEngine;
using GraphicProcessor;
using uStorage;
using uStorage.Data;
using Xunit;
using static uPhoto.Tests.Faces.FaceLibrary;
using static uPhoto.Tests.Storage.TestLibrary;

namespace uPhoto.Tests.Faces
{
	/// <summary>
	/// Face clustering and matching (Matching) on vectors the tests give (FaceLibrary).
	/// </summary>
	[Collection("Library")]
	public class MatchingTests
	{
		[Fact]
		public void CloseUnnamedPersonsMergeIntoTheOlderAndNamedOrFurtherOnesStay()
		{
			OpenNew();
			// The first person is created first, which makes it the older one that second merges
			// into.
			var first = PersonWithFace("a.jpg", Vector(1));
			// This vector is at distance 0.2 from first.
			var second = PersonWithFace("b.jpg", Vector(0.8));
			// Within the 0.6 search radius of the first (0.5), but further than a merge allows.
			var near = PersonWithFace("c.jpg", Vector(0.5, 3));
			// This vector is at distance 1 from first.
			var far = PersonWithFace("d.jpg", Vector(0, 5));
			// This vector is only 0.15 from first, but the person is named, so it is never merged.
			var ann = PersonWithFace("e.jpg", Vector(0.85, 2), "Ann");
			var faces = new[] { first, second, near, far, ann }.SelectMany(p => p.Faces).ToList();

			// Exactly one merge happens: second into first.
			Assert.Equal(1, Matching.MergeFaceClusters(faces, () => false));

			using var reading = Reading();
			Assert.Equal(2, first.Faces.Count);
			Assert.Null(Executor.ObjectNullable(second.ObjID));
			Assert.Single(near.Faces);
			Assert.Single(far.Faces);
			Assert.Single(ann.Faces);
		}

		[Fact]
		public void RejectedFaceKeepsPersonsApart()
		{
			OpenNew();
			var first = PersonWithFace("a.jpg", Vector(1));
			var second = PersonWithFace("b.jpg", Vector(0.8));
			// Rejecting second's face on first blocks the merge that the 0.2 distance would
			// otherwise allow.
			first.RejectedFaces.Add(second.Faces.Single());

			Assert.Equal(0, Matching.MergeFaceClusters(first.Faces.Concat(second.Faces).ToList(), () => false));
			Assert.Single(first.Faces);
			Assert.Single(second.Faces);
		}

		[Fact]
		public void NewFaceJoinsTheClosePersonOrStartsItsOwn()
		{
			OpenNew();
			var photos = new[] { "a.jpg", "b.jpg", "c.jpg" }.Select(n => AddPhoto(n, new DateTime(2022, 5, 1))).ToList();
			MetaData_Face Meta() => new MetaData_Face { X = 0.5f, Y = 0.5f, W = 0.2f, H = 0.2f };

			// The first face finds no person, so it starts one and the call returns true.
			Assert.True(Matching.TryAssignFace(Layout(Vector(1)), Meta(), photos[0], out var firstFace));
			// Distance 0.1, under the 0.45 of a unique face.
			Assert.False(Matching.TryAssignFace(Layout(Vector(0.9)), Meta(), photos[1], out var sameFace));
			// Distances 0.5 and 0.55.
			Assert.True(Matching.TryAssignFace(Layout(Vector(0.5, 2)), Meta(), photos[2], out var otherFace));

			Assert.Equal(firstFace.PersonId, sameFace.PersonId);
			Assert.NotEqual(firstFace.PersonId, otherFace.PersonId);
			using var reading = Reading();
			// The person holds the first two faces.
			Assert.Equal(2, ((Person)Executor.Obj(firstFace.PersonId)).Faces.Count);
		}

		[Fact]
		public void FaceOnTheSameSpotIsFoundByItsCentre()
		{
			OpenNew();
			var photo = AddPhoto("a.jpg", new DateTime(2022, 5, 1));
			// A SphereFace box is stored by its corner: its centre is (0.4, 0.4).
			var corner = new MetaData_Face { Origin = FaceOrigin.SphereFace, X = 0.3f, Y = 0.3f, W = 0.2f, H = 0.2f, FaceObjectId = 7 };
			var centred = new MetaData_Face { Origin = FaceOrigin.XmpMwg, X = 0.8f, Y = 0.8f, W = 0.2f, H = 0.2f, FaceObjectId = 8 };
			photo.MetaDataArray.Faces = new List<MetaData_Face> { corner, centred };

			// The query is 0.02 off the stored centre (0.4, 0.4), within a third of the 0.2 width
			// (about 0.067).
			Assert.Same(corner, Matching.GetFacesIntersection(new MetaData_Face { X = 0.42f, Y = 0.4f }, photo));
			// An XmpMwg box is stored by its centre, so (0.8, 0.8) is matched directly.
			Assert.Same(centred, Matching.GetFacesIntersection(new MetaData_Face { X = 0.8f, Y = 0.79f }, photo));
			// Further off than a third of the width.
			Assert.Null(Matching.GetFacesIntersection(new MetaData_Face { X = 0.3f, Y = 0.3f }, photo));
		}
	}
}
