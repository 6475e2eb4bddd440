/*
 * Criterion values for smart albums, each a BaseValue subclass marked [Serializable] and as a
 * protobuf-net contract. Marker values carry no data and count as equal to any value of their own
 * type, while valued ones compare their stored field in IsEqual. Display text comes from ToString,
 * usually through a static lookup table filled once from the uPhoto.TR strings, and several values
 * add a Match method that tests a file property or flash code against the criterion. A lookup
 * table indexed with a key it lacks throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;

namespace uStorage.Data.SmartAlbumValues;

[Serializable]
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class AnyValue : BaseValue
{
    public override string ToString()
    {
        return uPhoto.TR.SmartAlbums.Any;
    }

    /// <summary>
    /// Uses is, so null gives false and an instance of a subclass also counts as equal.
    /// </summary>
    public override bool IsEqual(BaseValue x)
    {
        return x is AnyValue;
    }

}

[Serializable]
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class KeywordNoneValue : BaseValue
{
    public override string ToString()
    {
        return uPhoto.TR.SmartAlbums.None;
    }

    public override bool IsEqual(BaseValue x)
    {
        return x is KeywordNoneValue;
    }
}

[Serializable]
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class FaceUnnamedValue : BaseValue
{
    public override string ToString()
    {
        return uPhoto.TR.Faces.unnamed;
    }

    public override bool IsEqual(BaseValue x)
    {
        return x is FaceUnnamedValue;
    }
}

[Serializable]
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class FaceValue : BaseValue;

[Serializable]
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class PhotoFlaggedValue : BaseValue
{
    public override string ToString()
    {
        return uPhoto.TR.SmartAlbums.Flagged;
    }

    public override bool IsEqual(BaseValue x)
    {
        return x is PhotoFlaggedValue;
    }
}

[Serializable]
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class PhotoGPSTaggedValue : BaseValue
{
    public override string ToString()
    {
        return uPhoto.TR.SmartAlbums.GPS_tagged;
    }

    public override bool IsEqual(BaseValue x)
    {
        return x is PhotoGPSTaggedValue;
    }
}

[Serializable]
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class PhotoFavoritedValue : BaseValue
{
    public override string ToString()
    {
        return uPhoto.TR.SmartAlbums.Favorite;
    }

    public override bool IsEqual(BaseValue x)
    {
        return x is PhotoFavoritedValue;
    }
}

[Serializable]
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class PhotoDuplicatedValue : BaseValue
{
    public override string ToString()
    {
        return uPhoto.TR.SmartAlbums.Duplicated;
    }

    public override bool IsEqual(BaseValue x)
    {
        return x is PhotoDuplicatedValue;
    }
}

[Serializable]
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class PhotoMovieValue : BaseValue
{
    public override string ToString()
    {
        return uPhoto.TR.SmartAlbums.Movie;
    }

    public override bool IsEqual(BaseValue x)
    {
        return x is PhotoMovieValue;
    }
}

[Serializable]
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class PhotoEditedValue : BaseValue
{
    public override string ToString()
    {
        return uPhoto.TR.SmartAlbums.Edited;
    }

    public override bool IsEqual(BaseValue x)
    {
        return x is PhotoEditedValue;
    }

}

[Serializable]
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class CameraValue : BaseValue;

[Serializable]
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class LensValue : BaseValue;

[Serializable]
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class FlashValue : BaseValue
{
    /// <summary>
    /// -1 and -2 select the fired and not-fired groups in Match; any other value must equal the
    /// flash code exactly.
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public int TagValue;

    public override bool IsEqual(BaseValue x)
    {
        // Compares only TagValue, so two values holding -1 are equal.
        if (x is not FlashValue) return false;
        var y = x as FlashValue;
        return y.TagValue == TagValue;
    }

    /// <summary>
    /// Static list shared by both sentinel cases of Match.
    /// </summary>
    private static int[] fired = { 1, 5, 7, 9, 13, 15, 25, 29, 31, 65, 69, 71, 73, 77, 79, 89, 93, 95 };

    public bool Match(int flash)
    {
        // Example: TagValue -1 with flash 9 is true because 9 is listed, with flash 16 it is
        // false, and TagValue -2 with flash 16 is true.
        if (TagValue == -1)
        {
            return fired.Contains(flash);
        }

        if (TagValue == -2)
        {
            return !fired.Contains(flash);
        }

        return TagValue == flash;
    }

}

[Serializable]
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class DateValue : BaseValue
{
    [ProtoBuf.ProtoMember(1)]
    public DateTime date;

    public override string ToString()
    {
        // Shows only the date part, while IsEqual compares the full DateTime, so two values can
        // print alike yet not be equal.
        return date.ToShortDateString();
    }

    public override bool IsEqual(BaseValue x)
    {
        return x is DateValue && (x as DateValue).date == date;
    }
}

[Serializable]
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class DateRangeValue : BaseValue
{
    /// <summary>
    /// Holds only the two bounds; neither ToString nor IsEqual is overridden here.
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public DateTime date_from;
    [ProtoBuf.ProtoMember(2)]
    public DateTime date_to;
}

[Serializable]
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class DateIsInTheLastValue : BaseValue
{
    [ProtoBuf.ProtoMember(1)]
    public int PeriodsCount;
    [ProtoBuf.ProtoMember(2)]
    public DateIsInTheLast period;
    [ProtoBuf.ProtoMember(3)]
    public bool IsMultiplePeriods;

    /// <summary>
    /// Static initializers run once per type, so these labels keep the TR values read at that
    /// moment.
    /// </summary>
    static Dictionary<DateIsInTheLast, string> names = GetNames();

    static Dictionary<DateIsInTheLast, string> names_plural = GetNamesPlural();

    static Dictionary<DateIsInTheLast, string> GetNames()
    {
        var result = new Dictionary<DateIsInTheLast, string>();
        result[DateIsInTheLast.Day] = uPhoto.TR.SmartAlbums.day;
        result[DateIsInTheLast.Week] = uPhoto.TR.SmartAlbums.week;
        result[DateIsInTheLast.Month] = uPhoto.TR.SmartAlbums.month;
        result[DateIsInTheLast.Year] = uPhoto.TR.SmartAlbums.year;
        return result;
    }

    static Dictionary<DateIsInTheLast, string> GetNamesPlural()
    {
        var result = new Dictionary<DateIsInTheLast, string>();
        result[DateIsInTheLast.Day] = uPhoto.TR.SmartAlbums.days;
        result[DateIsInTheLast.Week] = uPhoto.TR.SmartAlbums.weeks;
        result[DateIsInTheLast.Month] = uPhoto.TR.SmartAlbums.months;
        result[DateIsInTheLast.Year] = uPhoto.TR.SmartAlbums.years;
        return result;
    }

    public override string ToString()
    {
        // Singular or plural is chosen by IsMultiplePeriods, not by PeriodsCount, and the text is
        // the unit name alone without the count.
        if (!IsMultiplePeriods)
        {
            return names[period];
        }

        return names_plural[period];
    }
}

[Serializable]
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class DistanceMeasureValue : BaseValue
{
    [ProtoBuf.ProtoMember(1)]
    public decimal Value;
    [ProtoBuf.ProtoMember(2)]
    public DistanceMeasure Measure;
    [ProtoBuf.ProtoMember(3)]
    public GraphicProcessor.GPSDecimal Point;

    static Dictionary<DistanceMeasure, string> names = GetNames();

    static Dictionary<DistanceMeasure, string> GetNames()
    {
        var result = new Dictionary<DistanceMeasure, string>();
        result[DistanceMeasure.Miles] = uPhoto.TR.SmartAlbums.Miles;
        result[DistanceMeasure.Kilometers] = uPhoto.TR.SmartAlbums.Kilometers;
        return result;
    }

    public override string ToString()
    {
        // Only the unit name is shown; Value and Point do not appear in the text.
        return names[Measure];
    }
}

[Serializable]
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class FileFormatValue : BaseValue
{
    [ProtoBuf.ProtoMember(1)]
    public FileFormats format;

    static Dictionary<FileFormats, string> names = GetNames();

    static Dictionary<FileFormats, string> GetNames()
    {
        var result = new Dictionary<FileFormats, string>();
        // Fixed format names, except Movie, which is taken from TR.
        result[FileFormats.Jpeg] = "Jpeg";
        result[FileFormats.Bmp] = "Bmp";
        result[FileFormats.Gif] = "Gif";
        result[FileFormats.Png] = "Png";
        result[FileFormats.RAW] = "RAW";
        result[FileFormats.Movie] = uPhoto.TR.SmartAlbums.Movie;
        result[FileFormats.Affinity] = "Affinity Photo";
        return result;

    }

    public override string ToString()
    {
        return names[format];
    }

    public bool Match(uCoreServices.Enumerations.BinaryFormat binary)
    {
        // Each FileFormats value matches exactly one BinaryFormat; any other pairing returns
        // false.
        if (format == FileFormats.Bmp && binary == uCoreServices.Enumerations.BinaryFormat.Bmp) return true;
        if (format == FileFormats.Gif && binary == uCoreServices.Enumerations.BinaryFormat.Gif) return true;
        if (format == FileFormats.Jpeg && binary == uCoreServices.Enumerations.BinaryFormat.Jpeg) return true;
        if (format == FileFormats.Png && binary == uCoreServices.Enumerations.BinaryFormat.Png) return true;
        if (format == FileFormats.RAW && binary == uCoreServices.Enumerations.BinaryFormat.Raw) return true;
        if (format == FileFormats.Movie && binary == uCoreServices.Enumerations.BinaryFormat.Video) return true;
        if (format == FileFormats.Affinity && binary == uCoreServices.Enumerations.BinaryFormat.Affinity) return true;
        return false;
    }

    public override bool IsEqual(BaseValue x)
    {
        return x is FileFormatValue && (x as FileFormatValue).format == format;
    }
}

[Serializable]
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class ShareTargetValue : BaseValue
{
    [ProtoBuf.ProtoMember(1)]
    public ShareTargets target;

    static Dictionary<ShareTargets, string> names = GetNames();

    static Dictionary<ShareTargets, string> GetNames()
    {
        var result = new Dictionary<ShareTargets, string>();
        // Service names are fixed text, not localized.
        result[ShareTargets.Flickr] = "Flickr";
        result[ShareTargets.Google] = "Google Photos";
        result[ShareTargets.SmugMug] = "SmugMug";
        return result;
    }

    public override string ToString()
    {
        return names[target];
    }

    public override bool IsEqual(BaseValue x)
    {
        return x is ShareTargetValue && (x as ShareTargetValue).target == target;
    }
}

[Serializable]
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class MediaTypeValue : BaseValue
{
    [ProtoBuf.ProtoMember(1)]
    public MediaTypes media;

    static Dictionary<MediaTypes, string> names = GetNames();

    static Dictionary<MediaTypes, string> GetNames()
    {
        var result = new Dictionary<MediaTypes, string>();
        result[MediaTypes.Video] = uPhoto.TR.SmartAlbums.Video;
        result[MediaTypes.HDR] = uPhoto.TR.SmartAlbums.HDR;
        result[MediaTypes.Panorama] = uPhoto.TR.SmartAlbums.Panorama;
        result[MediaTypes.Portrait] = uPhoto.TR.SmartAlbums.Portrait;
        return result;
    }

    public override string ToString()
    {
        return names[media];
    }

    public bool Match(Data.PictureFile file)
    {
        // HDR and Portrait read the EXIF CustomRendered field against the literals 3 and 8,
        // Panorama a metadata flag and Video the file format; for example a Portrait value with
        // CustomRendered 3 returns false.
        if (media == MediaTypes.HDR && file.MetaDataArray.EXIF.CustomRendered == 3) return true;
        if (media == MediaTypes.Panorama && file.MetaDataArray.Panorama) return true;
        if (media == MediaTypes.Portrait && file.MetaDataArray.EXIF.CustomRendered == 8) return true;
        if (media == MediaTypes.Video && file.FileFormat == uCoreServices.Enumerations.BinaryFormat.Video) return true;
        return false;
    }

    public override bool IsEqual(BaseValue x)
    {
        return x is MediaTypeValue && (x as MediaTypeValue).media == media;
    }
}

[Serializable]
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class RatingValue : BaseValue
{
    [ProtoBuf.ProtoMember(1)]
    public int rating;

    /// <summary>
    /// Keys 0 to 5 only, so ToString throws KeyNotFoundException for any other rating.
    /// </summary>
    static Dictionary<int, string> names = GetNames();

    public static Dictionary<int, string> GetNames()
    {
        // Public and rebuilt on each call, so every caller gets its own dictionary.
        var result = new Dictionary<int, string>();
        result[0] = uPhoto.TR.SmartAlbums.No_rating;
        result[1] = "★";
        result[2] = "★★";
        result[3] = "★★★";
        result[4] = "★★★★";
        result[5] = "★★★★★";
        return result;
    }

    public override string ToString()
    {
        return names[rating];
    }

    public override bool IsEqual(BaseValue x)
    {
        return x is RatingValue && (x as RatingValue).rating == rating;
    }

    public static string GetName(int rating)
    {
        // Clamps the rating: 0 or less gives an empty string rather than the No_rating text, and
        // above 5 gives five stars, so GetName(7) returns five stars.
        if (rating <= 0) return "";
        if (rating > 5) return "★★★★★";
        return names[rating];
    }

}

[Serializable]
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class NumericValue : BaseValue
{
    [ProtoBuf.ProtoMember(1)]
    public int Number;

    public override string ToString()
    {
        // Formats the number with the current culture.
        return Number.ToString();
    }

    public override bool IsEqual(BaseValue x)
    {
        // Equal only when x is a NumericValue holding the same Number.
        return x is NumericValue && (x as NumericValue).Number == Number;
    }

}
