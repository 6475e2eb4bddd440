using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using uCoreServices.FAL;
using uStorage.Data;
using Xunit;
using static uPhoto.Tests.Storage.TestLibrary;

namespace uPhoto.Tests.Handlers
{
	// The scan for changed files (FileChangeScanJob, started by Action_ScanForChanges) on photos the
	// test makes: a new XMP sidecar is read into the library, an unchanged photo is left alone.
	[Collection("Library")]
	public class FileChangeScanTests
	{
		[Fact]
		public void ScanReadsANewSidecarAndLeavesTheUnchangedPhoto()
		{
			OpenNew();
			string folder = HandlerJobsTests.NewFolder();
			var tagged = AddPhotoIn(folder, "tagged.jpg");
			var plain = AddPhotoIn(folder, "plain.jpg");
			File.WriteAllText(Path.Combine(folder, "tagged.xmp"),
				"<x:xmpmeta xmlns:x='adobe:ns:meta/'><rdf:RDF xmlns:rdf='http://www.w3.org/1999/02/22-rdf-syntax-ns#'>" +
				"<rdf:Description xmlns:xmp='http://ns.adobe.com/xap/1.0/' xmlns:dc='http://purl.org/dc/elements/1.1/' xmp:Rating='3'>" +
				"<dc:subject><rdf:Bag><rdf:li>harbour</rdf:li></rdf:Bag></dc:subject>" +
				"</rdf:Description></rdf:RDF></x:xmpmeta>", new UTF8Encoding(false));

			var job = new FileChangeScanJob { Items = new List<PictureFile> { tagged, plain } };
			HandlerJobsTests.Run(job);

			using (Reading())
			{
				Assert.Equal(new[] { "harbour" }, tagged.MetaDataArray.IPTC_Keywords);
				Assert.Equal(3, tagged.MetaDataArray.Rating);
				Assert.True(tagged.SidecarXMPPresent);
				Assert.True(plain.MetaDataArray.IPTC_Keywords == null || plain.MetaDataArray.IPTC_Keywords.Count == 0);
				Assert.False(plain.SidecarXMPPresent);
			}
		}

		/// <summary>
		/// Adds a photo with a file on disk whose stored write time, creation time and size match
		/// the file, as after an import, so only a sidecar can mark it as changed.
		/// </summary>
		private static PictureFile AddPhotoIn(string folder, string name)
		{
			var photo = HandlerJobsTests.AddPhotoAt(folder, name, new DateTime(2021, 3, 4));
			var file = new FileInfoExt(Path.Combine(folder, name));
			photo.MetaDataArray.Length = file.Length;
			photo.LastWriteTimeOfFile = file.LastWriteTime;
			photo.CreationTimeOfFile = file.CreationTime;
			return photo;
		}
	}
}
