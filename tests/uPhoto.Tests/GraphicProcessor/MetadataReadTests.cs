/*
 * Writes small files into a temporary folder, runs graphic commands on them through
 * GraficCmdManager, and checks their results and outputs. The full metadata read is checked for
 * named tags, dates, coded values and GPS, and for failure on missing or unrecognised files.
 * Import is checked for the panorama flag. The sidecar read is checked with and without an XMP
 * file placed beside the photo.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using GraphicProcessor;
using GraphicProcessor.Commands;
using GraphicProcessor.Exif;
using MetadataExtractor.Formats.Exif;
using uCoreServices;
using Xunit;

namespace uPhoto.Tests.GraphicProcessor
{
	/// <summary>
	/// EXIF properties and import read a photo's tags, dates and GPS through
	/// GraphicCmd_ReadMetadaFull; the XMP sidecar through GraphicCmd_ReadMetadaSidecar.
	/// </summary>
	public class MetadataReadTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so each test writes into its own fresh folder,
		/// which Dispose deletes with its contents.
		/// </summary>
		private readonly string folder = Directory.CreateTempSubdirectory("gp").FullName;

		public void Dispose() => Directory.Delete(folder, true);

		private string Write(string name, byte[] content)
		{
			string path = Path.Combine(folder, name);
			File.WriteAllBytes(path, content);
			return path;
		}

		private static GraphicCmd_ReadMetadaFull ReadFull(string path)
		{
			var cmd = new GraphicCmd_ReadMetadaFull { Input = new GraphicCmd_ReadMetadaFull.InputParams { Filename = path } };
			GraficCmdManager.PutCMD(cmd);
			// WaitOne(0) doesn't wait: the test requires the command to be complete already when
			// PutCMD returns.
			Assert.True(cmd.IsCompleted.WaitOne(0));
			return cmd;
		}

		[Fact]
		public void ReadMetadaFullGivesTagsDatesGpsAndOrientation()
		{
			// Each entry is tag id, EXIF type code, count and value bytes; ASCII counts include
			// the closing NUL, as in 4 for "Cam" and 20 for the 19-character date.
			byte[] jpeg = new ExifJpeg()
				.Ifd0(0x010F, 2, 4, ExifJpeg.Ascii("Cam"))
				.Ifd0(0x0112, 3, 1, ExifJpeg.Short(6))
				.Ifd0(0xC4A5, 7, 4, new byte[] { 1, 2, 3, 4 })
				.Exif(0x9003, 2, 20, ExifJpeg.Ascii("2024:05:01 10:20:30"))
				.Exif(0x829A, 5, 1, ExifJpeg.Rationals(1, 125))
				.Exif(0xA401, 3, 1, ExifJpeg.Short(2))
				.Gps(0x0001, 2, 2, ExifJpeg.Ascii("N"))
				.Gps(0x0002, 5, 3, ExifJpeg.Rationals(48, 1, 51, 1, 30, 1))
				.Gps(0x0003, 2, 2, ExifJpeg.Ascii("E"))
				.Gps(0x0004, 5, 3, ExifJpeg.Rationals(2, 1, 17, 1, 40, 1))
				.ToBytes();

			var cmd = ReadFull(Write("photo.jpg", jpeg));

			Assert.Equal(ResultCode.Succesfull, cmd.Result);
			ExifTagCollection tags = cmd.Output.Metadata;
			Assert.Equal("Make", tags[0x010F].FieldName);
			Assert.Equal(uPhoto.TR.Tags.Make, tags[0x010F].Description);
			Assert.Equal("Cam", tags[0x010F].Value);
			// Dates stay in EXIF's own form, which the info panel parses.
			Assert.Equal("2024:05:01 10:20:30", tags[0x9003].Value);
			// The rational 1/125 is the exposure time, shown as a fraction followed by "sec".
			Assert.Equal("1/125 sec", tags[0x829A].Value);
			// Coded values come back as the description table's text for their code.
			Assert.Equal(ExifTagCollection.Descriptions.Get(0x0112, 6), tags[0x0112].Value);
			// Orientation 6 must not read as the text for code 1, so the value shown follows the
			// stored code.
			Assert.NotEqual(ExifTagCollection.Descriptions.Get(0x0112, 1), tags[0x0112].Value);
			Assert.Equal(ExifTagCollection.Descriptions.Get(0xA401, 2), tags[0xA401].Value);
			// GPS tags keep their own ids beside the IFD0 ones.
			Assert.Equal("N", tags[0x0001].Value);
			// The rationals 48/1, 51/1 and 30/1 give degrees, minutes and seconds; only the start
			// of the text is fixed here.
			Assert.StartsWith("48° 51' 30", tags[0x0002].Value);
			// A tag the table doesn't know is left out of the tags but stays in its directory.
			Assert.Null(tags[0xC4A5]);
			// MakerNotes holds the reader's directories, with exactly one GPS directory expected.
			// Latitude is 48 + 51/60 + 30/3600 = 48.858333 and longitude 2 + 17/60 + 40/3600 =
			// 2.294444, compared to five decimals; N and E keep both positive.
			var gps = cmd.Output.MakerNotes.OfType<GpsDirectory>().Single().GetGeoLocation();
			Assert.Equal(48.858333, gps.Latitude, 5);
			Assert.Equal(2.294444, gps.Longitude, 5);
		}

		// Scene collections: import marks a photo whose CustomRendered is 6 (TagsDescriptions' panorama)
		// as a panorama, which the Panoramas collection lists.
		[Fact]
		public void ImportMarksACustomRenderedPanorama()
		{
			// Only CustomRendered is written, with the value 6.
			var jpeg = new ExifJpeg().Exif(0xA401, 3, 1, ExifJpeg.Short(6)).ToBytes();
			var cmd = new GraphicCmd_ImportFile { Input = new GraphicCmd_ImportFile.InputParams { FilePath = new uCoreServices.FAL.FileInfoExt(Write("wide.jpg", jpeg)) } };

			GraficCmdManager.PutCMD(cmd);

			Assert.True(cmd.Output.MetaData.Panorama);
		}

		[Fact]
		public void ReadMetadaFullFailsOnMissingOrUnreadableFile()
		{
			// A file that doesn't exist fails without creating a tag collection.
			var missing = ReadFull(Path.Combine(folder, "none.jpg"));
			Assert.Equal(ResultCode.FailedToRead, missing.Result);
			Assert.Null(missing.Output.Metadata);

			// An unknown format is a reader failure: the outputs are still filled, empty.
			var text = ReadFull(Write("notes.jpg", Encoding.ASCII.GetBytes("not a photo")));
			Assert.Equal(ResultCode.FailedToRead, text.Result);
			Assert.Empty(text.Output.Metadata);
			Assert.Empty(text.Output.MakerNotes);
			// The failure shows only in the result code; no exception is recorded on the command.
			Assert.Null(text.Exception);
		}

		[Fact]
		public void ReadMetadaSidecarTakesRatingKeywordsDescriptionAndCaption()
		{
			// Just the JPEG start and end markers, enough for a photo path; no sidecar exists yet.
			string photo = Write("IMG_1.jpg", new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
			var cmd = new GraphicCmd_ReadMetadaSidecar { Input = new GraphicCmd_ReadMetadaSidecar.InputParams { FilePath = photo } };
			GraficCmdManager.PutCMD(cmd);
			// Without a sidecar the read fails but still hands back a metadata object.
			Assert.Equal(ResultCode.FailedToRead, cmd.Result);
			Assert.NotNull(cmd.Output.Metadata);

			// The text begins with a byte-order mark, which UTF-8 writes as EF BB BF at the file's
			// start, so the reader has to cope with a leading BOM.
			string xmp = "\uFEFF<x:xmpmeta xmlns:x='adobe:ns:meta/'><rdf:RDF xmlns:rdf='http://www.w3.org/1999/02/22-rdf-syntax-ns#'>" +
				"<rdf:Description xmlns:xmp='http://ns.adobe.com/xap/1.0/' xmlns:dc='http://purl.org/dc/elements/1.1/' xmp:Rating='4'>" +
				"<dc:subject><rdf:Bag><rdf:li>beach</rdf:li><rdf:li>sun</rdf:li></rdf:Bag></dc:subject>" +
				"<dc:description><rdf:Alt><rdf:li xml:lang='x-default'>At the sea</rdf:li></rdf:Alt></dc:description>" +
				"<dc:title><rdf:Alt><rdf:li xml:lang='x-default'>Holiday</rdf:li></rdf:Alt></dc:title>" +
				"</rdf:Description></rdf:RDF></x:xmpmeta>";
			// The sidecar takes the photo's name with .xmp in place of .jpg, in the same folder.
			File.WriteAllText(Path.Combine(folder, "IMG_1.xmp"), xmp, new UTF8Encoding(false));

			// A fresh command is made for the second read instead of running the first one again.
			cmd = new GraphicCmd_ReadMetadaSidecar { Input = new GraphicCmd_ReadMetadaSidecar.InputParams { FilePath = photo } };
			GraficCmdManager.PutCMD(cmd);

			Assert.Equal(ResultCode.Succesfull, cmd.Result);
			// xmp:Rating gives Rating, the dc:subject bag gives the keywords in order, and the
			// x-default entries of dc:description and dc:title give Description and Caption.
			Assert.Equal(4, cmd.Output.Metadata.Rating);
			Assert.Equal(new[] { "beach", "sun" }, cmd.Output.Metadata.IPTC_Keywords);
			Assert.Equal("At the sea", cmd.Output.Metadata.Description);
			Assert.Equal("Holiday", cmd.Output.Metadata.Caption);
		}
	}
}
