/*
 * Imports one file. Execute opens it once for MetadataExtractor and turns the directories into the
 * library's general metadata (ReadGeneral) and, for a video, into video metadata (ReadVideo). It
 * then makes a JPEG thumbnail through DecodeThumbnail, falling back to EmbeddedPreview when that
 * yields nothing. Face chips land in the dictionary that Execute creates and DecodeThumbnail
 * fills. Result is Succesfull only when some thumbnail stream was produced; FileNotFound and
 * FailedToRead mark the early exits.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using GraphicProcessor.Commands;
using MetadataExtractor;
using MetadataExtractor.Formats.Exif;
using MetadataExtractor.Formats.Iptc;
using MetadataExtractor.Formats.Jpeg;
using MetadataExtractor.Formats.QuickTime;
using uCoreServices.Enumerations;
using uCoreServices.FAL;

namespace GraphicProcessor;

/// <summary>
/// Everything the library keeps of one file, read in one pass: its metadata (EXIF, IPTC, GPS and
/// the XMP sidecar), video metadata for a video, a JPEG thumbnail (GraphicCmd_PyramidDecode, or the
/// preview embedded in the EXIF block when the image can't be decoded) and the chips of the faces
/// its metadata names (FaceChips). ImportTime is the time the read took, in milliseconds.
/// </summary>
public class GraphicCmd_ImportFile : CommandBase
{
    public class InputParams
    {
        public FileInfoExt FilePath;
    }

    public class OutputObject
    {
        public Stream ThumbnailStream;
        public MetaData_GeneralItem MetaData;
        public MetaData_VideoItem MetaDataVideo;
        public Dictionary<MetaData_Face, byte[]> FaceChips;
        public int ImportTime;
    }

    public InputParams Input;
    public OutputObject Output = new OutputObject();

    internal override void Execute()
    {
        Stopwatch watch = Stopwatch.StartNew();
        // A fresh OutputObject replaces any earlier one, so a reused command keeps no stale
        // results, and FaceChips is never null, even after a failed import.
        Output = new OutputObject { FaceChips = new Dictionary<MetaData_Face, byte[]>() };
        FileInfoExt file = Input?.FilePath;
        // A missing file returns here, so ImportTime stays 0 on this path.
        if (file == null || !file.Exists)
        {
            Result = ResultCode.FileNotFound;
            return;
        }

        IReadOnlyList<MetadataExtractor.Directory> directories;
        try
        {
            using (Stream stream = File.OpenRead(file.FullName))
            {
                var state = new OperationState { FileInfo = file, ContentStream = stream };
                // An unrecognised format does not throw: ProcessMetaData leaves Directories empty
                // and sets its own result, which is not read here. The import then goes on with no
                // metadata and may still get a thumbnail from the decoder; only read errors of the
                // stream reach the catch below.
                MetadataReader.ProcessMetaData(state);
                directories = state.Directories;
            }
        }
        catch (Exception e)
        {
            Exception = e;
            Result = ResultCode.FailedToRead;
            return;
        }

        // ReadGeneral must run first, because ReadVideo copies its date, length, description and
        // keywords and overwrites its width and height with the video track's.
        MetaData_GeneralItem metadata = ReadGeneral(file, directories);
        Output.MetaData = metadata;
        if (uCoreServices.IO.FileSystem.FastDetectFileFormat(file) == BinaryFormat.Video)
        {
            Output.MetaDataVideo = ReadVideo(metadata, directories);
        }

        try
        {
            Output.ThumbnailStream = DecodeThumbnail(file, metadata, Output.FaceChips);
        }
        catch (Exception e)
        {
            // The decoder can't open every format (nor run where its codecs are absent): the
            // preview embedded in the EXIF block stands in for the thumbnail then.
            Exception = e;
        }
        if (Output.ThumbnailStream == null)
        {
            Output.ThumbnailStream = EmbeddedPreview(file, directories);
        }

        Result = Output.ThumbnailStream != null ? ResultCode.Succesfull : ResultCode.FailedToRead;
        // A decode exception that the embedded preview made up for is cleared, so Exception only
        // survives when no thumbnail was produced.
        if (Result == ResultCode.Succesfull)
        {
            Exception = null;
        }
        Output.ImportTime = (int)watch.ElapsedMilliseconds;
    }

    /// <summary>
    /// The thumbnail of the longer side BasicConstant.ThumbnailSize; with faces in the metadata,
    /// their chips are cut from the same file. Kept apart so that the imaging types load only when
    /// a thumbnail is made.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static Stream DecodeThumbnail(FileInfoExt file, MetaData_GeneralItem metadata, Dictionary<MetaData_Face, byte[]> chips)
    {
        // Quality keeps its default (Thumbnail) and OutputToStream asks for a JPEG, so the stream
        // holds an image whose longer side is at most ThumbnailSize.
        var decode = new GraphicCmd_PyramidDecode
        {
            Input = new GraphicCmd_PyramidDecode.InputParams
            {
                FilePath = file,
                ThumbnailSize = uPhoto.BasicConstant.ThumbnailSize,
                OutputToStream = true,
            }
        };
        decode.Execute();
        if (decode.Result != ResultCode.Succesfull)
        {
            return null;
        }

        // The chips are cut from the decoded thumbnail frame, not from the full-size image, and
        // MediumPath is set on the metadata before ExtractFromFrame receives it.
        if (metadata.Faces.Count > 0)
        {
            metadata.MediumPath = file;
            var frame = System.Windows.Media.Imaging.BitmapFrame.Create(decode.Output.ThumbnailStream);
            foreach (var chip in FaceChips.ExtractFromFrame(metadata.Faces, frame, metadata))
            {
                // Indexing overwrites, so a face returned twice keeps its last chip.
                chips[chip.Key] = chip.Value;
            }
            // Creating the frame reads the stream, so it is rewound for the caller, which reads
            // the JPEG from byte 0.
            decode.Output.ThumbnailStream.Seek(0, SeekOrigin.Begin);
        }
        return decode.Output.ThumbnailStream;
    }

    /// <summary>
    /// The JPEG preview an EXIF block carries in its second IFD, or null when there is none.
    /// </summary>
    private static MemoryStream EmbeddedPreview(FileInfoExt file, IReadOnlyList<MetadataExtractor.Directory> directories)
    {
        // Only the first EXIF thumbnail directory is used; a missing offset or length tag, or a
        // length of 0 or less, means no preview.
        var thumbnail = directories.OfType<ExifThumbnailDirectory>().FirstOrDefault();
        if (thumbnail == null
            || !thumbnail.TryGetInt32(ExifThumbnailDirectory.TagThumbnailOffset, out int offset)
            || !thumbnail.TryGetInt32(ExifThumbnailDirectory.TagThumbnailLength, out int length)
            || length <= 0)
        {
            return null;
        }

        try
        {
            // The file is opened again because Execute's stream was closed after the metadata
            // pass.
            using (Stream stream = File.OpenRead(file.FullName))
            {
                // The offset counts from the TIFF header, which follows "Exif\0\0" in the APP1
                // segment of a JPEG.
                long tiffStart = FindTiffHeader(stream);
                // The preview must lie wholly inside the file: a TIFF header at 12, offset 2000
                // and length 6000 run to byte 8012, which fits a 10000-byte file. A file that
                // isn't a JPEG gives -1 here and so no preview.
                if (tiffStart < 0 || tiffStart + offset + length > stream.Length)
                {
                    return null;
                }
                byte[] bytes = new byte[length];
                stream.Seek(tiffStart + offset, SeekOrigin.Begin);
                stream.ReadExactly(bytes, 0, length);
                // The bytes must begin with the JPEG start-of-image marker FF D8 to be handed out
                // as a preview.
                if (bytes.Length < 2 || bytes[0] != 0xFF || bytes[1] != 0xD8)
                {
                    return null;
                }
                // The copy goes into a stream from the platform memory manager and is rewound to 0
                // for the reader.
                MemoryStream ms = Calretec.Platform.Memory.Manager.Instance.GetStream();
                ms.Write(bytes, 0, bytes.Length);
                ms.Seek(0, SeekOrigin.Begin);
                return ms;
            }
        }
        catch (IOException)
        {
            return null;
        }
    }

    /// <summary>
    /// Walks the JPEG marker segments from the start of the stream and returns the position just
    /// after the Exif identifier of the first APP1 segment carrying one, where the TIFF header
    /// begins. It returns -1 when the stream doesn't start with FF D8, a segment doesn't start with
    /// FF, or the scan reaches start-of-scan or the end.
    /// </summary>
    private static long FindTiffHeader(Stream stream)
    {
        var reader = new BinaryReader(stream);
        if (reader.ReadByte() != 0xFF || reader.ReadByte() != 0xD8)
        {
            return -1;
        }
        while (stream.Position + 4 <= stream.Length)
        {
            if (reader.ReadByte() != 0xFF)
            {
                return -1;
            }
            byte marker = reader.ReadByte();
            // The length is big-endian and counts its own two bytes: with the length bytes at 4
            // and 5 holding 16, the next marker is at 6 + 16 - 2 = 20.
            int size = (reader.ReadByte() << 8) | reader.ReadByte();
            long next = stream.Position + size - 2;
            // An APP1 segment needs a length over 8 to hold the identifier and some data; one with
            // another identifier is skipped. For an APP1 marker at 2, the identifier spans 6 to 11
            // and 12 is returned.
            if (marker == 0xE1 && size > 8)
            {
                byte[] id = reader.ReadBytes(6);
                if (id[0] == 'E' && id[1] == 'x' && id[2] == 'i' && id[3] == 'f' && id[4] == 0 && id[5] == 0)
                {
                    return stream.Position;
                }
            }
            // Entropy-coded image data follows start-of-scan rather than marker segments, so the
            // search ends there.
            if (marker == 0xDA)
            {
                return -1;
            }
            stream.Seek(next, SeekOrigin.Begin);
        }
        return -1;
    }

    /// <summary>
    /// The library's view of the file's metadata. Without a capture date the file's write time
    /// stands in and NoCaptureDate is set; the XMP sidecar's rating, keywords, description and
    /// caption win over the file's own.
    /// </summary>
    private static MetaData_GeneralItem ReadGeneral(FileInfoExt file, IReadOnlyList<MetadataExtractor.Directory> directories)
    {
        var item = new MetaData_GeneralItem { Length = file.Length };
        var ifd0 = directories.OfType<ExifIfd0Directory>().FirstOrDefault();
        var sub = directories.OfType<ExifSubIfdDirectory>().FirstOrDefault();

        DateTime taken = default;
        // The capture date comes from DateTimeOriginal, then DateTimeDigitized in the EXIF
        // sub-IFD, then DateTime in IFD0; the first that parses wins.
        bool dated = (sub != null && (sub.TryGetDateTime(ExifDirectoryBase.TagDateTimeOriginal, out taken) || sub.TryGetDateTime(ExifDirectoryBase.TagDateTimeDigitized, out taken)))
            || (ifd0 != null && ifd0.TryGetDateTime(ExifDirectoryBase.TagDateTime, out taken));
        item.NoCaptureDate = !dated;
        item.EXIF_TimeDigitized = dated ? taken : file.LastWriteTime;

        if (ifd0 != null)
        {
            // With IFD0 present but no orientation tag, 1 is used; the strings below are trimmed
            // and empty when absent.
            item.EXIF_Orientation = ifd0.TryGetInt32(ExifDirectoryBase.TagOrientation, out int orientation) ? orientation : 1;
            item.EXIF_CameraModel = ifd0.GetString(ExifDirectoryBase.TagModel)?.Trim() ?? string.Empty;
            item.EXIF.CameraMake = ifd0.GetString(ExifDirectoryBase.TagMake)?.Trim() ?? string.Empty;
            item.EXIF.SoftwareUsed = ifd0.GetString(ExifDirectoryBase.TagSoftware)?.Trim() ?? string.Empty;
            item.Description = ifd0.GetString(ExifDirectoryBase.TagImageDescription)?.Trim() ?? string.Empty;
        }
        if (sub != null)
        {
            item.EXIF.LensModel = sub.GetString(ExifDirectoryBase.TagLensModel)?.Trim() ?? string.Empty;
            if (sub.TryGetInt32(ExifDirectoryBase.TagIsoEquivalent, out int iso)) item.EXIF.ISO = iso;
            if (sub.TryGetInt32(ExifDirectoryBase.TagFlash, out int flash)) item.EXIF.Flash = flash;
            if (sub.TryGetInt32(ExifDirectoryBase.TagCustomRendered, out int rendered)) item.EXIF.CustomRendered = rendered;
            // CustomRendered 6 is a panorama (TagsDescriptions).
            item.Panorama = item.EXIF.CustomRendered == 6;
            // Rationals with a zero denominator are skipped so ToDecimal never divides by zero; an
            // aperture of 28/10 becomes 2.8.
            if (sub.TryGetRational(ExifDirectoryBase.TagFNumber, out Rational rAperture) && rAperture.Denominator != 0) item.EXIF.Aperture = rAperture.ToDecimal();
            if (sub.TryGetRational(ExifDirectoryBase.TagFocalLength, out Rational rFocalLength) && rFocalLength.Denominator != 0) item.EXIF.FocalLength = rFocalLength.ToDecimal();
            if (sub.TryGetRational(ExifDirectoryBase.TagExposureTime, out Rational rShutterSpeed) && rShutterSpeed.Denominator != 0) item.EXIF.ShutterSpeed = rShutterSpeed.ToDecimal();
            if (sub.TryGetInt32(ExifDirectoryBase.TagExifImageWidth, out int w)) item.Width = w;
            if (sub.TryGetInt32(ExifDirectoryBase.TagExifImageHeight, out int h)) item.Height = h;
        }
        // The JPEG frame size is read after the sub-IFD's and replaces it, so the encoded frame's
        // size wins over the EXIF-declared one.
        var jpeg = directories.OfType<JpegDirectory>().FirstOrDefault();
        if (jpeg != null)
        {
            if (jpeg.TryGetInt32(JpegDirectory.TagImageWidth, out int w)) item.Width = w;
            if (jpeg.TryGetInt32(JpegDirectory.TagImageHeight, out int h)) item.Height = h;
        }

        var iptc = directories.OfType<IptcDirectory>().FirstOrDefault();
        if (iptc != null)
        {
            // IPTC keywords are appended to the item's list, and the IPTC object name becomes the
            // caption.
            item.IPTC_Keywords.AddRange(iptc.GetStringArray(IptcDirectory.TagKeywords) ?? Array.Empty<string>());
            item.Caption = iptc.GetString(IptcDirectory.TagObjectName) ?? string.Empty;
        }

        var gps = directories.OfType<GpsDirectory>().FirstOrDefault()?.GetGeoLocation();
        if (gps != null)
        {
            item.GPS = MetaData_GPS.FromDecimal(new GPSDecimal { Latitude = (decimal)gps.Latitude, Longitude = (decimal)gps.Longitude });
        }

        MetaData_GeneralItem sidecar = MetadataReader.GetSidecarMetadata(file);
        if (sidecar != null)
        {
            // All four fields are replaced whenever a sidecar exists, even those it doesn't hold,
            // which then take a new MetaData_GeneralItem's values; the keyword list is the sidecar
            // item's own list, and the rating comes only from here.
            item.Rating = sidecar.Rating;
            item.IPTC_Keywords = sidecar.IPTC_Keywords;
            item.Description = sidecar.Description;
            item.Caption = sidecar.Caption;
        }
        return item;
    }

    private static MetaData_VideoItem ReadVideo(MetaData_GeneralItem metadata, IReadOnlyList<MetadataExtractor.Directory> directories)
    {
        // Keywords are copied into a new list so the video item and the general item don't share
        // one.
        var video = new MetaData_VideoItem
        {
            EXIF_TimeDigitized = metadata.EXIF_TimeDigitized,
            Length = metadata.Length,
            Description = metadata.Description,
            IPTC_Keywords = new List<string>(metadata.IPTC_Keywords),
        };
        var header = directories.OfType<QuickTimeMovieHeaderDirectory>().FirstOrDefault();
        // Duration counts time-scale units: 90000 units at a scale of 600 is 150 seconds. A scale
        // of 0 or less skips the division.
        if (header != null && header.TryGetInt64(QuickTimeMovieHeaderDirectory.TagDuration, out long duration)
            && header.TryGetInt64(QuickTimeMovieHeaderDirectory.TagTimeScale, out long scale) && scale > 0)
        {
            video.Duration = TimeSpan.FromSeconds((double)duration / scale);
        }
        // The first track header with a positive width gives the frame size, and tracks without
        // one are passed over. The size is also written into the general metadata, replacing what
        // ReadGeneral found.
        var track = directories.OfType<QuickTimeTrackHeaderDirectory>().FirstOrDefault(d => d.ContainsTag(QuickTimeTrackHeaderDirectory.TagWidth) && d.GetInt32(QuickTimeTrackHeaderDirectory.TagWidth) > 0);
        if (track != null)
        {
            video.Width = metadata.Width = track.GetInt32(QuickTimeTrackHeaderDirectory.TagWidth);
            video.Height = metadata.Height = track.GetInt32(QuickTimeTrackHeaderDirectory.TagHeight);
        }
        return video;
    }
}
