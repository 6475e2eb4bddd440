/*
 * Checks how EXIF property items become display text, and how raw tag values become strings. Item
 * builds PropertyItem objects by hand, and Parse passes them to ExifTagCollection's private
 * ParseTags through reflection. Each test then reads the tags back by id. Metadata's private
 * static decoder is also reached through reflection and called with values of several kinds.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using GraphicProcessor.Exif;
using MetadataExtractor;
using Xunit;

namespace uPhoto.Tests.GraphicProcessor
{
	/// <summary>
	/// The EXIF properties dialog shows what ExifTagCollection makes of a photo's property items,
	/// and Metadata decodes raw tag values; both run here without GDI+.
	/// </summary>
	public class ExifTagRulesTests
	{
		private static PropertyItem Item(int id, short type, byte[] value)
		{
			// PropertyItem has no public constructor, so an instance is made without running one
			// and its id, EXIF type code, length and bytes are set here; Len always equals the
			// byte count.
			var item = (PropertyItem)RuntimeHelpers.GetUninitializedObject(typeof(PropertyItem));
			item.Id = id;
			item.Type = type;
			item.Len = value.Length;
			item.Value = value;
			return item;
		}

		private static ExifTagCollection Parse(params PropertyItem[] items)
		{
			// The null source gives an empty collection, so only what ParseTags adds ends up in
			// it; an exception from ParseTags reaches the caller wrapped in
			// TargetInvocationException.
			var tags = new ExifTagCollection((IEnumerable<ExifTag>)null);
			typeof(ExifTagCollection).GetMethod("ParseTags", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tags, new object[] { items });
			return tags;
		}

		/// <summary>
		/// An EXIF rational as eight bytes: numerator, then denominator, each a 32-bit int in the
		/// machine's byte order, e.g. Rational(28, 10) for 2.8.
		/// </summary>
		private static byte[] Rational(int num, int den) => [.. BitConverter.GetBytes(num), .. BitConverter.GetBytes(den)];

		[Fact]
		public void ParseTagsTurnsPropertyItemsIntoDisplayText()
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			// The invariant culture fixes the decimal point in results such as "f/2.8" and "-0.33
			// eV"; the finally block restores the caller's culture so later tests see it
			// unchanged.
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			try
			{
				ExifTagCollection tags = Parse(
					Item(0x0000, 1, new byte[] { 2, 2, 0, 0 }),
					Item(0x0001, 2, Encoding.ASCII.GetBytes("N\0")),
					Item(0x0003, 2, Encoding.ASCII.GetBytes("W\0")),
					Item(0x0013, 2, Encoding.ASCII.GetBytes("X\0")),
					Item(0x0112, 3, BitConverter.GetBytes((ushort)6)),
					Item(0x8827, 3, BitConverter.GetBytes((ushort)400)),
					Item(0x829D, 5, Rational(28, 10)),
					Item(0x9204, 10, Rational(-1, 3)),
					Item(0x9201, 10, Rational(3, 1)),
					Item(0x0213, 3, BitConverter.GetBytes((ushort)2)),
					Item(0x9000, 7, Encoding.ASCII.GetBytes("0230")),
					Item(0xA301, 7, new byte[] { 1 }),
					Item(0xC4A5, 7, new byte[] { 1 }));

				// The version bytes 2, 2, 0, 0 show as " 2.2" after the localized label.
				Assert.Equal(uPhoto.TR.Exif.Version + " 2.2", tags[0x0000].Value);
				Assert.Equal(uPhoto.TR.Exif.North_latitude, tags[0x0001].Value);
				Assert.Equal(uPhoto.TR.Exif.West_longitude, tags[0x0003].Value);
				Assert.Equal(uPhoto.TR.Exif.reserved, tags[0x0013].Value);
				Assert.Equal("6", tags[0x0112].Value);
				Assert.Equal("ISO 400", tags[0x8827].Value);
				Assert.Equal("f/2.8", tags[0x829D].Value);
				// -1/3 is -0.333..., shown to two decimal places.
				Assert.Equal("-0.33 eV", tags[0x9204].Value);
				// A shutter speed value of 3 is 2^-3 s.
				Assert.Equal("1/8 " + uPhoto.TR.Exif.sec, tags[0x9201].Value);
				Assert.Equal(uPhoto.TR.Exif.co_sited, tags[0x0213].Value);
				Assert.Equal("0230", tags[0x9000].Value);
				Assert.Equal(uPhoto.TR.Exif.A_directly_photographed_image, tags[0xA301].Value);
				// Ids the tag table doesn't know are skipped.
				Assert.Null(tags[0xC4A5]);
				// Thirteen items go in; dropping the unknown 0xC4A5 leaves 12.
				Assert.Equal(12, new List<ExifTag>(tags).Count);
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
		}

		[Fact]
		public void RepeatedIdsThrowOnBuildButAddKeepsTheFirst()
		{
			var iso = Item(0x8827, 3, BitConverter.GetBytes((ushort)100));
			// Parsing the same item twice makes ParseTags throw ArgumentException, which
			// reflection wraps; building a collection from two tags with one id throws the same
			// exception directly.
			var e = Assert.Throws<TargetInvocationException>(() => Parse(iso, iso));
			Assert.IsType<ArgumentException>(e.InnerException);
			Assert.Throws<ArgumentException>(() => new ExifTagCollection(new[] { new ExifTag(1, "A", "a", "x"), new ExifTag(1, "B", "b", "y") }));

			var tags = new ExifTagCollection((IEnumerable<ExifTag>)null);
			Assert.Empty(tags);
			// Add with an id already present doesn't throw and keeps the first tag; an id never
			// added reads as null.
			tags.Add(new ExifTag(0x010F, "Make", "make", "first"));
			tags.Add(new ExifTag(0x010F, "Make", "make", "second"));
			Assert.Equal("first", tags[0x010F].Value);
			Assert.Null(tags[0x0110]);
		}

		[Fact]
		public void TagValuesDecodeBytesAsUtf16AndTrimTheEnd()
		{
			// GetTagMetadataValue is private and static, so it is fetched by reflection and
			// invoked with a null target.
			var decode = typeof(global::GraphicProcessor.Metadata.Metadata).GetMethod("GetTagMetadataValue", BindingFlags.NonPublic | BindingFlags.Static);
			string Decode(object value) => (string)decode.Invoke(null, new[] { value });

			// The bytes are decoded as UTF-16 and the trailing NUL and space are trimmed off.
			Assert.Equal("Hi", Decode(Encoding.Unicode.GetBytes("Hi\0 ")));
			// A StringValue's bytes are read as UTF-16 whatever encoding it names.
			Assert.Equal("Yo", Decode(new StringValue(Encoding.Unicode.GetBytes("Yo\0"), Encoding.ASCII)));
			Assert.Equal("5", Decode(5));
			// Trailing spaces, tabs, line breaks and NUL are all trimmed from a plain string.
			Assert.Equal("text", Decode("text \t\r\n\0"));
			// An empty byte array comes back as its type name rather than an empty string.
			Assert.Equal("System.Byte[]", Decode(new byte[0]));
			Assert.Null(Decode(null));
		}
	}
}
