/*
 * Writes a minimal JPEG around an EXIF block so tests can feed chosen tags to the EXIF reader.
 * Callers add entries to IFD0, the EXIF sub-IFD or the GPS IFD through chained calls, then call
 * ToBytes. ToBytes works out where each IFD will sit, adds the two pointer tags to a copy of IFD0,
 * and writes the IFDs back to back with each one's out-of-line data after it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace uPhoto.Tests.GraphicProcessor
{
	/// <summary>
	/// Builds a tiny JPEG (SOI, an EXIF APP1 segment, EOI) whose little-endian TIFF block holds
	/// IFD0, the EXIF sub-IFD and the GPS IFD given.
	/// </summary>
	internal sealed class ExifJpeg
	{
		/// <summary>
		/// Index 0 holds IFD0, 1 the EXIF sub-IFD and 2 the GPS IFD.
		/// </summary>
		private readonly List<(ushort Tag, ushort Type, uint Count, byte[] Data)>[] ifds =
			{ new(), new(), new() };

		public ExifJpeg Ifd0(ushort tag, ushort type, uint count, byte[] data) => Add(0, tag, type, count, data);
		public ExifJpeg Exif(ushort tag, ushort type, uint count, byte[] data) => Add(1, tag, type, count, data);
		public ExifJpeg Gps(ushort tag, ushort type, uint count, byte[] data) => Add(2, tag, type, count, data);

		/// <summary>
		/// The terminating NUL is part of the bytes, so the caller's count must include it.
		/// </summary>
		public static byte[] Ascii(string text) => Encoding.ASCII.GetBytes(text + "\0");
		public static byte[] Short(ushort value) => BitConverter.GetBytes(value);
		/// <summary>
		/// Each rational is a numerator then a denominator, each a 4-byte uint.
		/// </summary>
		public static byte[] Rationals(params uint[] parts) => parts.SelectMany(BitConverter.GetBytes).ToArray();

		private ExifJpeg Add(int ifd, ushort tag, ushort type, uint count, byte[] data)
		{
			ifds[ifd].Add((tag, type, count, data));
			return this;
		}

		public byte[] ToBytes()
		{
			// IFD0 points at the sub-IFD (0x8769) and the GPS IFD (0x8825).
			var ifd0 = new List<(ushort Tag, ushort Type, uint Count, byte[] Data)>(ifds[0]);
			// The 8 is the TIFF header, and 24 is the two 12-byte pointer entries added below.
			// Example: one 4-byte entry gives Size 18, so the sub-IFD starts at 8 + 18 + 24 = 50.
			int exifOffset = 8 + Size(ifd0) + 24;
			int gpsOffset = exifOffset + Size(ifds[1]);
			// Type 4 is LONG; the offset fits in the entry, so it is stored inline.
			ifd0.Add((0x8769, 4, 1, BitConverter.GetBytes((uint)exifOffset)));
			ifd0.Add((0x8825, 4, 1, BitConverter.GetBytes((uint)gpsOffset)));

			var tiff = new MemoryStream();
			var w = new BinaryWriter(tiff);
			w.Write(Encoding.ASCII.GetBytes("II"));
			w.Write((ushort)42);
			// IFD0 starts right after the 8-byte header, so stream positions equal TIFF offsets.
			w.Write(8u);
			Write(w, ifd0, 8);
			Write(w, ifds[1], exifOffset);
			Write(w, ifds[2], gpsOffset);

			var jpeg = new MemoryStream();
			jpeg.Write(new byte[] { 0xFF, 0xD8, 0xFF, 0xE1 });
			// The APP1 length counts its own 2 bytes and the 6-byte Exif header, but not the FFE1
			// marker.
			int length = 2 + 6 + (int)tiff.Length;
			// JPEG segment lengths are big-endian, unlike the II TIFF block.
			jpeg.WriteByte((byte)(length >> 8));
			jpeg.WriteByte((byte)length);
			jpeg.Write(Encoding.ASCII.GetBytes("Exif\0\0"));
			jpeg.Write(tiff.ToArray());
			jpeg.Write(new byte[] { 0xFF, 0xD9 });
			return jpeg.ToArray();
		}

		/// <summary>
		/// The size is the 2-byte count, 12 bytes per entry, the 4-byte next-IFD offset, and any
		/// data over 4 bytes stored after the table.
		/// </summary>
		private static int Size(List<(ushort Tag, ushort Type, uint Count, byte[] Data)> ifd) =>
			2 + ifd.Count * 12 + 4 + ifd.Where(e => e.Data.Length > 4).Sum(e => e.Data.Length);

		private static void Write(BinaryWriter w, List<(ushort Tag, ushort Type, uint Count, byte[] Data)> ifd, int offset)
		{
			w.Write((ushort)ifd.Count);
			// Out-of-line data starts just after the entry table and the next-IFD offset.
			int data = offset + 2 + ifd.Count * 12 + 4;
			foreach (var e in ifd)
			{
				w.Write(e.Tag);
				w.Write(e.Type);
				w.Write(e.Count);
				// Data of 4 bytes or less goes in the entry itself, padded with zeros to 4 bytes.
				if (e.Data.Length <= 4)
				{
					w.Write(e.Data);
					w.Write(new byte[4 - e.Data.Length]);
				}
				else
				{
					w.Write((uint)data);
					data += e.Data.Length;
				}
			}
			// A zero next-IFD offset ends the chain.
			w.Write(0u);
			// The data is written in entry order, matching the offsets handed out above.
			foreach (var e in ifd.Where(e => e.Data.Length > 4))
			{
				w.Write(e.Data);
			}
		}
	}
}
