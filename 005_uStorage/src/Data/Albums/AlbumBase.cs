/*
 * Album types persisted with protobuf-net. AlbumBase holds the album type, cover file ID, sort
 * filter and favorite flag, and QueryAlbum adds cover settings and registers its subtypes with
 * ProtoInclude tags so the serializer can write and restore the concrete class. The calendar
 * albums derive a start and an inclusive end from Year and Month, which HolidayAlbum mirrors with
 * plain Start and End fields and no serialization attributes. Because each contract sets
 * SkipConstructor, deserialized objects do not run the constructors that set Type, so their Type
 * comes only from stored data.
 */
using System;
using System.Collections.Generic;
using uCoreServices;
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;

namespace uStorage.Data.Albums;

/// <summary>
/// Tags 300 and 301 identify the subtype in stored data; changing or reusing them makes existing
/// data load as the wrong class.
/// </summary>
[ProtoBuf.ProtoContract(SkipConstructor = true)]
[ProtoBuf.ProtoInclude(300, typeof(QueryAlbum))]
[ProtoBuf.ProtoInclude(301, typeof(PictureFileParent))]
public abstract class AlbumBase : DbPhysical
{
    /// <summary>
    /// protobuf-net numbers members per class in the hierarchy, so member 1 here does not clash
    /// with member 1 in QueryAlbum or its subclasses.
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public AlbumType Type;
    /// <summary>
    /// Cover file ID returned by GetCoverFileId; internal, so it can only be set from inside this
    /// assembly.
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    internal int thambPicturyFile;
    [ProtoBuf.ProtoMember(3)]
    public SortFilter Filter;
    [ProtoBuf.ProtoMember(5)]
    internal bool favorite;

    public bool Favorite => favorite;

    /// <summary>
    /// Virtual so subtypes can choose their cover; the calendar albums override it but return this
    /// same field.
    /// </summary>
    public virtual int GetCoverFileId()
    {
        return thambPicturyFile;
    }
}

[ProtoBuf.ProtoContract(SkipConstructor = true)]
public sealed class HDRAlbum : QueryAlbum, uCoreServices.TreeView.ITreeNodeItemsCount
{
    /// <summary>
    /// This field hides AlbumBase.Type and is stored as member 1 of this subtype; the constructor
    /// sets this field, while code holding an AlbumBase reference reads the inherited one. The
    /// other camera albums below repeat this pattern.
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public AlbumType Type;

    public HDRAlbum()
    {
        Type = AlbumType.Camera;
    }
}

[ProtoBuf.ProtoContract(SkipConstructor = true)]
public sealed class PanoramasAlbum : QueryAlbum, uCoreServices.TreeView.ITreeNodeItemsCount
{
    [ProtoBuf.ProtoMember(1)]
    public AlbumType Type;

    public PanoramasAlbum()
    {
        Type = AlbumType.Camera;
    }
}

[ProtoBuf.ProtoContract(SkipConstructor = true)]
public sealed class PortraitAlbum : QueryAlbum, uCoreServices.TreeView.ITreeNodeItemsCount
{
    [ProtoBuf.ProtoMember(1)]
    public AlbumType Type;

    public PortraitAlbum()
    {
        Type = AlbumType.Camera;
    }
}

[ProtoBuf.ProtoContract(SkipConstructor = true)]
public sealed class VideosAlbum : QueryAlbum, uCoreServices.TreeView.ITreeNodeItemsCount
{
    [ProtoBuf.ProtoMember(1)]
    public AlbumType Type;

    public VideosAlbum()
    {
        Type = AlbumType.Camera;
    }

}

[ProtoBuf.ProtoContract(SkipConstructor = true)]
public sealed class SelfiesAlbum : QueryAlbum, uCoreServices.TreeView.ITreeNodeItemsCount
{
    [ProtoBuf.ProtoMember(1)]
    public AlbumType Type;

    public SelfiesAlbum()
    {
        Type = AlbumType.Camera;
    }

}

[ProtoBuf.ProtoContract(SkipConstructor = true)]
public sealed class LongExposure : QueryAlbum, uCoreServices.TreeView.ITreeNodeItemsCount
{
    [ProtoBuf.ProtoMember(1)]
    public AlbumType Type;

    public LongExposure()
    {
        Type = AlbumType.Camera;
    }
}

[ProtoBuf.ProtoContract(SkipConstructor = true)]
public sealed class Screenshots : QueryAlbum, uCoreServices.TreeView.ITreeNodeItemsCount
{
    [ProtoBuf.ProtoMember(1)]
    public AlbumType Type;

    public Screenshots()
    {
        Type = AlbumType.Camera;
    }

}

/// <summary>
/// Tags 406 to 422 name each subtype in stored data; a new subtype needs an unused tag, and
/// existing tags must keep their classes or stored albums load as the wrong type.
/// </summary>
[ProtoBuf.ProtoContract(SkipConstructor = true)]
[ProtoBuf.ProtoInclude(406, typeof(SmartAlbum))]
[ProtoBuf.ProtoInclude(407, typeof(SmugMugAlbumsSet))]
[ProtoBuf.ProtoInclude(409, typeof(CalendarYearQueryAlbum))]
[ProtoBuf.ProtoInclude(410, typeof(FavoritesQueryAlbum))]
[ProtoBuf.ProtoInclude(411, typeof(TaggedQueryAlbum))]
[ProtoBuf.ProtoInclude(412, typeof(Last12MonthsQueryAlbum))]
[ProtoBuf.ProtoInclude(413, typeof(GoogleAlbumsSet))]
[ProtoBuf.ProtoInclude(414, typeof(FlickrAlbumsSet))]
[ProtoBuf.ProtoInclude(415, typeof(Screenshots))]
[ProtoBuf.ProtoInclude(416, typeof(LongExposure))]
[ProtoBuf.ProtoInclude(417, typeof(SelfiesAlbum))]
[ProtoBuf.ProtoInclude(418, typeof(VideosAlbum))]
[ProtoBuf.ProtoInclude(419, typeof(PortraitAlbum))]
[ProtoBuf.ProtoInclude(420, typeof(PanoramasAlbum))]
[ProtoBuf.ProtoInclude(421, typeof(HDRAlbum))]
[ProtoBuf.ProtoInclude(422, typeof(CalendarMonthQueryAlbum))]
public abstract class QueryAlbum : AlbumBase
{
    [ProtoBuf.ProtoMember(1)]
    public bool UserCover;
    [ProtoBuf.ProtoMember(2)]
    public double CoverScore;
    [ProtoBuf.ProtoMember(3)]
    public bool UpdateCoverBitmap;

    /// <summary>
    /// Default effect for query albums; the calendar year and month albums override it.
    /// </summary>
    public override SpecialEffect GetEffectType()
    {
        return SpecialEffect.ItemsCount;
    }
}

[ProtoBuf.ProtoContract(SkipConstructor = true)]
public sealed class TaggedQueryAlbum : QueryAlbum, uCoreServices.TreeView.ITreeNodeItemsCount
{
    public TaggedQueryAlbum()
    {
        Type = AlbumType.Tagged;
    }
}

[ProtoBuf.ProtoContract(SkipConstructor = true)]
public sealed class FavoritesQueryAlbum : QueryAlbum, uCoreServices.TreeView.ITreeNodeItemsCount
{
    public FavoritesQueryAlbum()
    {
        Type = AlbumType.Favorites;
    }

}

[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class CalendarYearQueryAlbum : QueryAlbum, uCoreServices.TreeView.ITreeNodeItemsCount, ICalendarObject
{
    [ProtoBuf.ProtoMember(1)]
    public int Year;

    public CalendarYearQueryAlbum()
    {
        Type = AlbumType.CalendarYear;
    }

    public DateTime DtStart
    {
        get
        {
            // new DateTime throws ArgumentOutOfRangeException when Year is outside 1 to 9999,
            // including 0.
            return new DateTime(Year, 1, 1);
        }
    }

    public DateTime DtEnd
    {
        get
        {
            // For year Y, January 1 of Y plus one year is January 1 of Y+1, and subtracting one
            // second gives December 31 of Y at 23:59:59; Year 9999 makes AddYears throw.
            var dt = new DateTime(Year, 1, 1);
            dt = dt.AddYears(1);
            return dt.AddSeconds(-1);
        }
    }

    public override SpecialEffect GetEffectType()
    {
        return SpecialEffect.PicturesCountInYear;
    }

    public override int GetCoverFileId()
    {
        return thambPicturyFile;
    }

    /// <summary>
    /// Calendar albums sort by their first instant, not by any stored date.
    /// </summary>
    public override DateTime SortDate
    {
        get
        {
            return DtStart;
        }
    }
}

[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class CalendarMonthQueryAlbum : QueryAlbum, uCoreServices.TreeView.ITreeNodeItemsCount, ICalendarObject, IThumbObject
{
    [ProtoBuf.ProtoMember(1)]
    public int Year;
    [ProtoBuf.ProtoMember(2)]
    public int Month;

    public CalendarMonthQueryAlbum()
    {
        Type = AlbumType.CalendarMonth;
    }

    public DateTime DtStart
    {
        get
        {
            // Month must be 1 to 12 and Year 1 to 9999, or the constructor throws.
            return new DateTime(Year, Month, 1);
        }
    }

    /// <summary>
    /// This is the last second of the month, so every day of the month is included in this
    /// range.
    /// </summary>
    public DateTime DtEnd
    {
        get
        {
            // Example: Month 2 in a leap year gives February 1, plus one month is March 1, minus
            // one second is February 29 at 23:59:59, so month lengths come from AddMonths.
            return new DateTime(Year, Month, 1).AddMonths(1).AddSeconds(-1);
        }
    }

    public override SpecialEffect GetEffectType()
    {
        return SpecialEffect.PicturesCount;
    }

    public override int GetCoverFileId()
    {
        return thambPicturyFile;
    }

    public override string GetName()
    {
        // MMMM is the full month name and yyyy the four-digit year, both formatted with the
        // current culture.
        return string.Format("{0:MMMM yyyy}", DtStart);
    }

    public override DateTime SortDate
    {
        get
        {
            return DtStart;
        }
    }
}

/// <summary>
/// Calendar object built in memory rather than a protobuf contract; its range, name and cover come
/// straight from public fields its creator fills in.
/// </summary>
public class HolidayAlbum : ICalendarObject, IThumbObject
{
    public DateTime Start;
    public DateTime End;
    public string Name;
    public int CoverFileId;
    public Calretec.BusinessLogic.Holidays.Holiday Holiday;
    public List<ICalendarObject_2> Items;

    public DateTime DtStart
    {
        get
        {
            return this.Start;
        }
    }

    public DateTime DtEnd
    {
        get
        {
            return this.End;
        }
    }

    public string ThumbnailUrl
    {
        get
        {
            // Joins PathGeneric with the cover ID plus .jpg, so cover 42 gives 42.jpg inside that
            // folder; Path.Combine only joins and does not check that the file exists.
            string path = System.IO.Path.Combine(ThumbnailsEngine.PathGeneric, string.Format("{0}.jpg", CoverFileId));
            return path;
        }
    }

    public int ObjID
    {
        get
        {
            // Fixed at 0 for every holiday, so ObjID cannot tell holidays apart.
            return 0;
        }
    }

    public DateTime SortDate
    {
        get
        {
            // Sorts by End, unlike the calendar albums, which sort by their start.
            return End;
        }
    }

    public string GetDescription()
    {
        return "";
    }

    public SpecialEffect GetEffectType()
    {
        return SpecialEffect.PicturesCount;
    }

    public string GetName()
    {
        return Name;
    }
}

[ProtoBuf.ProtoContract(SkipConstructor = true)]
public sealed class Last12MonthsQueryAlbum : QueryAlbum, uCoreServices.TreeView.ITreeNodeItemsCount
{
    public Last12MonthsQueryAlbum()
    {
        Type = AlbumType.Last12Months;
    }
}
