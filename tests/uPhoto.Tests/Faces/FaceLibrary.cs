using System;
using System.Reflection;
using GraphicProcessor;
using uCoreServices.BusinessLogic;
using uStorage;
using uStorage.Data;
using static uPhoto.Tests.Storage.TestLibrary;

namespace uPhoto.Tests.Faces
{
	/// <summary>
	/// Faces on vectors the tests give: 128 values, compared by cosine as the library's face index
	/// does. Vector(c, axis) lies at cosine c from the first axis (distance 1 − c).
	/// </summary>
	internal static class FaceLibrary
	{
		public static float[] Vector(double c, int axis = 1)
		{
			var v = new float[128];
			v[0] = (float)c;
			v[axis] += (float)Math.Sqrt(1 - c * c);
			return v;
		}

		/// <summary>
		/// A person made of one face on a photo of its own, with the face's vector in the index.
		/// </summary>
		public static Person PersonWithFace(string photo, float[] vector, string name = "")
		{
			var file = AddPhoto(photo, new DateTime(2022, 5, 1));
			Person person;
			using (new DBSessionWrite(DB.DBInstance))
			{
				Executor.Face_CreatePerson(new MetaData_Face { X = 0.5f, Y = 0.5f, W = 0.2f, H = 0.2f, Name = name }, file, FaceSource.Computer, out person, out Face face);
				using (DB.SearchIndexWrite())
					DB.DBInstance.SearchIndex.Add((ulong)face.ObjID, vector);
			}
			return person;
		}

		internal static PictureLayout Layout(float[] vector)
		{
			var layout = new PictureLayout();
			typeof(PictureLayout).GetField("yValues", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(layout, vector);
			return layout;
		}
	}
}
