/*
 * Declares five enums with implicit values, so each member's number is its position counting from
 * zero.
 */
namespace uStorage.Data.SmartAlbumValues;

public enum DateIsInTheLast
{
    Day,
    Week,
    Month,
    Year
}

public enum DistanceMeasure
{
    /// <summary>
    /// Kilometers is 0, Miles 1.
    /// </summary>
    Kilometers,
    Miles
}

public enum FileFormats
{
    Jpeg,
    Bmp,
    Gif,
    Png,
    RAW,
    Movie,
    Affinity
}

public enum MediaTypes
{
    Video,
    HDR,
    Panorama,
    Portrait
}

public enum ShareTargets
{
    Flickr,
    Google,
    SmugMug
}
