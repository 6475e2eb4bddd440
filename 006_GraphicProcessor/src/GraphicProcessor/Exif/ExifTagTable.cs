/*
 * Builds a fixed lookup from EXIF tag id to an ExifTag that carries the id, the tag's field name
 * and a description text, filled once in the constructor. The constructor calls the private
 * three-argument Add for each tag, which wraps the values in an ExifTag and stores it through the
 * inherited Hashtable.Add under the id boxed as an int. Callers read entries back through the
 * Hashtable indexer and cast the object they get to ExifTag. Nothing in this class adds or removes
 * entries after construction.
 */
using System.Collections;
using uPhoto;

namespace GraphicProcessor.Exif
{
    /// <summary>
    /// The EXIF tags the program knows, keyed by tag id (GPS tags by their ids 0 to 30). Each table
    /// holds new ExifTag objects named after the tag, with the localized TR.Tags text as
    /// description; an id not listed gives null.
    /// </summary>
    internal sealed class ExifTagTable : Hashtable
    {
        /// <summary>
        /// Each call adds one entry, so a repeated id makes Hashtable.Add throw ArgumentException
        /// and the whole constructor fails; a new tag must use an id not already listed. The order
        /// of the calls decides nothing for lookups, and a Hashtable enumerates in hash order
        /// rather than in the order entries were added, so code that walks the table must not
        /// expect this listing order.
        /// </summary>
        public ExifTagTable()
        {
            // The GPS ids run from 0x0000 to 0x001E and every other id here is 0x0100 or above, so
            // GPS and main tags share one table without clashing; for example GPSLatitude is
            // stored under 2 and ImageWidth under 256.
            Add(0x0000, "GPSVersionID", TR.Tags.GPSVersionID);
            Add(0x0001, "GPSLatitudeRef", TR.Tags.GPSLatitudeRef);
            Add(0x0002, "GPSLatitude", TR.Tags.GPSLatitude);
            Add(0x0003, "GPSLongitudeRef", TR.Tags.GPSLongitudeRef);
            Add(0x0004, "GPSLongitude", TR.Tags.GPSLongitude);
            Add(0x0005, "GPSAltitudeRef", TR.Tags.GPSAltitudeRef);
            Add(0x0006, "GPSAltitude", TR.Tags.GPSAltitude);
            Add(0x0007, "GPSTimeStamp", TR.Tags.GPSTimeStamp);
            Add(0x0008, "GPSSatellites", TR.Tags.GPSSatellites);
            Add(0x0009, "GPSStatus", TR.Tags.GPSStatus);
            Add(0x000A, "GPSMeasureMode", TR.Tags.GPSMeasureMode);
            Add(0x000B, "GPSDOP", TR.Tags.GPSDOP);
            Add(0x000C, "GPSSpeedRef", TR.Tags.GPSSpeedRef);
            Add(0x000D, "GPSSpeed", TR.Tags.GPSSpeed);
            Add(0x000E, "GPSTrackRef", TR.Tags.GPSTrackRef);
            Add(0x000F, "GPSTrack", TR.Tags.GPSTrack);
            Add(0x0010, "GPSImgDirectionRef", TR.Tags.GPSImgDirectionRef);
            Add(0x0011, "GPSImgDirection", TR.Tags.GPSImgDirection);
            Add(0x0012, "GPSMapDatum", TR.Tags.GPSMapDatum);
            Add(0x0013, "GPSDestLatitudeRef", TR.Tags.GPSDestLatitudeRef);
            Add(0x0014, "GPSDestLatitude", TR.Tags.GPSDestLatitude);
            Add(0x0015, "GPSDestLongitudeRef", TR.Tags.GPSDestLongitudeRef);
            Add(0x0016, "GPSDestLongitude", TR.Tags.GPSDestLongitude);
            Add(0x0017, "GPSDestBearingRef", TR.Tags.GPSDestBearingRef);
            Add(0x0018, "GPSDestBearing", TR.Tags.GPSDestBearing);
            Add(0x0019, "GPSDestDistanceRef", TR.Tags.GPSDestDistanceRef);
            Add(0x001A, "GPSDestDistance", TR.Tags.GPSDestDistance);
            Add(0x001B, "GPSProcessingMethod", TR.Tags.GPSProcessingMethod);
            Add(0x001C, "GPSAreaInformation", TR.Tags.GPSAreaInformation);
            Add(0x001D, "GPSDateStamp", TR.Tags.GPSDateStamp);
            Add(0x001E, "GPSDifferential", TR.Tags.GPSDifferential);
            // From here the ids rise steadily up to 0xA434; keeping that order makes a missing or
            // repeated id easy to spot, though lookups do not depend on it.
            Add(0x0100, "ImageWidth", TR.Tags.ImageWidth);
            Add(0x0101, "ImageHeight", TR.Tags.ImageHeight);
            Add(0x0102, "BitsPerSample", TR.Tags.BitsPerSample);
            Add(0x0103, "Compression", TR.Tags.Compression);
            Add(0x0106, "PhotometricInterpretation", TR.Tags.PhotometricInterpretation);
            Add(0x010E, "ImageDescription", TR.Tags.ImageDescription);
            Add(0x010F, "Make", TR.Tags.Make);
            Add(0x0110, "Model", TR.Tags.Model);
            Add(0x0111, "StripOffsets", TR.Tags.StripOffsets);
            Add(0x0112, "Orientation", TR.Tags.Orientation);
            Add(0x0115, "SamplesPerPixel", TR.Tags.SamplesPerPixel);
            Add(0x0116, "RowsPerStrip", TR.Tags.RowsPerStrip);
            Add(0x0117, "StripByteCounts", TR.Tags.StripByteCounts);
            Add(0x011A, "XResolution", TR.Tags.XResolution);
            Add(0x011B, "YResolution", TR.Tags.YResolution);
            Add(0x011C, "PlanarConfiguration", TR.Tags.PlanarConfiguration);
            Add(0x0128, "ResolutionUnit", TR.Tags.ResolutionUnit);
            Add(0x012D, "TransferFunction", TR.Tags.TransferFunction);
            Add(0x0131, "Software", TR.Tags.Software);
            Add(0x0132, "DateTime", TR.Tags.DateTime);
            Add(0x013B, "Artist", TR.Tags.Artist);
            Add(0x013E, "WhitePoint", TR.Tags.WhitePoint);
            Add(0x013F, "PrimaryChromaticities", TR.Tags.PrimaryChromaticities);
            Add(0x0201, "JPEGInterchangeFormat", TR.Tags.JPEGInterchangeFormat);
            Add(0x0202, "JPEGInterchangeFormatLength", TR.Tags.JPEGInterchangeFormatLength);
            Add(0x0211, "YCbCrCoefficients", TR.Tags.YCbCrCoefficients);
            Add(0x0212, "YCbCrSubSampling", TR.Tags.YCbCrSubSampling);
            Add(0x0213, "YCbCrPositioning", TR.Tags.YCbCrPositioning);
            Add(0x0214, "ReferenceBlackWhite", TR.Tags.ReferenceBlackWhite);
            Add(0x4746, "Rating", TR.Tags.Rating);
            Add(0x8298, "Copyright", TR.Tags.Copyright);
            Add(0x829A, "ExposureTime", TR.Tags.ExposureTime);
            Add(0x829D, "FNumber", TR.Tags.FNumber);
            Add(0x8822, "ExposureProgram", TR.Tags.ExposureProgram);
            Add(0x8824, "SpectralSensitivity", TR.Tags.SpectralSensitivity);
            Add(0x8827, "ISOSpeedRatings", TR.Tags.ISOSpeedRatings);
            Add(0x8828, "OECF", TR.Tags.OECF);
            Add(0x9000, "ExifVersion", TR.Tags.ExifVersion);
            Add(0x9003, "DateTimeOriginal", TR.Tags.DateTimeOriginal);
            Add(0x9004, "DateTimeDigitized", TR.Tags.DateTimeDigitized);
            Add(0x9101, "ComponentsConfiguration", TR.Tags.ComponentsConfiguration);
            Add(0x9102, "CompressedBitsPerPixel", TR.Tags.CompressedBitsPerPixel);
            Add(0x9201, "ShutterSpeedValue", TR.Tags.ShutterSpeedValue);
            Add(0x9202, "ApertureValue", TR.Tags.ApertureValue);
            Add(0x9203, "BrightnessValue", TR.Tags.BrightnessValue);
            Add(0x9204, "ExposureBiasValue", TR.Tags.ExposureBiasValue);
            Add(0x9205, "MaxApertureValue", TR.Tags.MaxApertureValue);
            Add(0x9206, "SubjectDistance", TR.Tags.SubjectDistance);
            Add(0x9207, "MeteringMode", TR.Tags.MeteringMode);
            Add(0x9208, "LightSource", TR.Tags.LightSource);
            Add(0x9209, "Flash", TR.Tags.Flash);
            Add(0x920A, "FocalLength", TR.Tags.FocalLength);
            Add(0x9214, "SubjectArea", TR.Tags.SubjectArea);
            Add(0x927C, "MakerNote", TR.Tags.MakerNote);
            Add(0x9286, "UserComment", TR.Tags.UserComment);
            Add(0x9290, "SubSecTime", TR.Tags.SubSecTime);
            Add(0x9291, "SubSecTimeOriginal", TR.Tags.SubSecTimeOriginal);
            Add(0x9292, "SubSecTimeDigitized", TR.Tags.SubSecTimeDigitized);
            Add(0xA000, "FlashpixVersion", TR.Tags.FlashpixVersion);
            Add(0xA001, "ColorSpace", TR.Tags.ColorSpace);
            Add(0xA002, "PixelXDimension", TR.Tags.PixelXDimension);
            Add(0xA003, "PixelYDimension", TR.Tags.PixelYDimension);
            Add(0xA004, "RelatedSoundFile", TR.Tags.RelatedSoundFile);
            Add(0xA20B, "FlashEnergy", TR.Tags.FlashEnergy);
            Add(0xA20C, "SpatialFrequencyResponse", TR.Tags.SpatialFrequencyResponse);
            Add(0xA20E, "FocalPlaneXResolution", TR.Tags.FocalPlaneXResolution);
            Add(0xA20F, "FocalPlaneYResolution", TR.Tags.FocalPlaneYResolution);
            Add(0xA210, "FocalPlaneResolutionUnit", TR.Tags.FocalPlaneResolutionUnit);
            Add(0xA214, "SubjectLocation", TR.Tags.SubjectLocation);
            Add(0xA215, "ExposureIndex", TR.Tags.ExposureIndex);
            Add(0xA217, "SensingMethod", TR.Tags.SensingMethod);
            Add(0xA300, "FileSource", TR.Tags.FileSource);
            Add(0xA301, "SceneType", TR.Tags.SceneType);
            Add(0xA302, "CFAPattern", TR.Tags.CFAPattern);
            Add(0xA401, "CustomRendered", TR.Tags.CustomRendered);
            Add(0xA402, "ExposureMode", TR.Tags.ExposureMode);
            Add(0xA403, "WhiteBalance", TR.Tags.WhiteBalance);
            Add(0xA404, "DigitalZoomRatio", TR.Tags.DigitalZoomRatio);
            Add(0xA405, "FocalLengthIn35mmFilm", TR.Tags.FocalLengthIn35mmFilm);
            Add(0xA406, "SceneCaptureType", TR.Tags.SceneCaptureType);
            Add(0xA407, "GainControl", TR.Tags.GainControl);
            Add(0xA408, "Contrast", TR.Tags.Contrast);
            Add(0xA409, "Saturation", TR.Tags.Saturation);
            Add(0xA40A, "Sharpness", TR.Tags.Sharpness);
            Add(0xA40B, "DeviceSettingDescription", TR.Tags.DeviceSettingDescription);
            Add(0xA40C, "SubjectDistanceRange", TR.Tags.SubjectDistanceRange);
            Add(0xA420, "ImageUniqueID", TR.Tags.ImageUniqueID);
            // The name string is stored exactly as written here, so code that matches ExifTag
            // field names must use the same text.
            Add(0xA433, "LensManufactor", TR.Tags.LensManufactor);
            Add(0xA434, "LensModel", TR.Tags.LensModel);
        }

        /// <summary>
        /// With three parameters this overload cannot be confused with Hashtable.Add(object,
        /// object), which its body calls. The id goes both into the key and into the ExifTag, so
        /// for every entry made here the key and the tag's own id agree.
        /// </summary>
        private void Add(int id, string fieldName, string description)
        {
            // The int id is boxed as the key, so a lookup must also pass an int: table[0x0112]
            // finds the Orientation entry, but table[(ushort)0x0112] gives null, because a boxed
            // ushort never equals a boxed int even when the values match.
            Add(id, new ExifTag(id, fieldName, description));
        }
    }
}
