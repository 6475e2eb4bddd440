/*
 * LegacyProtoReader reads back a PictureFilesContainer that protobuf-net wrote from the old
 * library's types. The test writes one file entry, one keyword index entry and one path entry, all
 * pointing at ID 7. It checks that each comes back under the same key and that the reader reports
 * no warnings.
 */
using System.Collections.Generic;
using System.IO;
using uCoreServices.Enumerations;
using uStorage.Legacy.uStorage1;
using uStorage.Legacy.uStorage1.Reading;
using Xunit;

namespace uPhoto.Tests.Storage
{
	public class LegacyReaderTests
	{
		// The old library's picture container as protobuf-net wrote it.
		[Fact]
		public void OldPictureContainerReadsItsFilesAndIndexes()
		{
			var written = new PictureFilesContainer();
			written.files[7] = new PictureFile { ID = 7, FileSecondPath = "IMG_0007.JPG", FileFormat = BinaryFormat.Jpeg };
			written.index_KeyWordsToPictureFile["sea"] = new List<int> { 7 };
			written.constr_FilePath[@"c:\photos\img_0007.jpg"] = 7;
			var stream = new MemoryStream();
			ProtoBuf.Serializer.Serialize(stream, written);
			// Serialize leaves the position at the end of the stream, so without this rewind the
			// reader would find nothing to read.
			stream.Position = 0;

			var reader = new LegacyProtoReader();
			PictureFilesContainer read = reader.Read(stream);

			Assert.Equal("IMG_0007.JPG", read.files[7].FileSecondPath);
			Assert.Equal(BinaryFormat.Jpeg, read.files[7].FileFormat);
			Assert.Equal(new[] { 7 }, read.index_KeyWordsToPictureFile["sea"]);
			Assert.Equal(7, read.constr_FilePath[@"c:\photos\img_0007.jpg"]);
			Assert.Empty(reader.Warnings);
		}
	}
}
