using GraphicProcessor;
using uCoreServices;
using uStorage.Legacy.uStorage1.Reading;
using System;
using System.IO;
using uStorage.Data;
using uStorage.Data.SmartAlbumValues;

namespace uStorage.Legacy.uStorage1;

// ============================================================================
// The OLD format: the classes of .uStorage (uStorage 1) libraries, for
// converting them into .uStorage2.
//
// Old libraries stored their main objects with .NET's own binary serializer,
// and the binary form of that serializer — NRBF — can only be read with the
// framework it was written with. So the classes are declared here as the old
// app had them: field for field, attribute for attribute. The reader then
// fills instances of these classes from the binary data by member NAME, the
// same way the framework did.
// ============================================================================

#region BaseClasses.cs

/// <summary>
/// Flash tag value
/// </summary>
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class FlashValue : BaseValue
{
    /// <summary>
    /// Field names, tag numbers and base classes must stay as the old app declared them. Binary
    /// data is matched by member name and protobuf data by tag number, so renaming or renumbering a
    /// member loses its value.
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public int TagValue = 0;
}

/// <summary>
/// Date value class
/// </summary>
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class DateValue : BaseValue
{
    [ProtoBuf.ProtoMember(1)]
    public DateTime date;

}

/// <summary>
/// Date range class
/// </summary>
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class DateRangeValue : BaseValue
{
    [ProtoBuf.ProtoMember(1)]
    public DateTime date_from;
    [ProtoBuf.ProtoMember(2)]
    public DateTime date_to;
}

/// <summary>
/// Date period value class
/// </summary>
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class DateIsInTheLastValue : BaseValue
{
    [ProtoBuf.ProtoMember(1)]
    public int PeriodsCount;

    [ProtoBuf.ProtoMember(2)]
    public DateIsInTheLast period;

    [ProtoBuf.ProtoMember(3)]
    public bool IsMultiplePeriods;

}

/// <summary>
/// Distance measurement class
/// </summary>
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class DistanceMeasureValue : BaseValue
{
    [ProtoBuf.ProtoMember(1)]
    public decimal Value;

    [ProtoBuf.ProtoMember(2)]
    public DistanceMeasure Measure;

    [ProtoBuf.ProtoMember(3)]
    public GPSDecimal Point;
}

/// <summary>
/// File format value
/// </summary>
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class FileFormatValue : BaseValue
{
    [ProtoBuf.ProtoMember(1)]
    public FileFormats format;

}

/// <summary>
/// Share target value
/// </summary>
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class ShareTargetValue : BaseValue
{
    [ProtoBuf.ProtoMember(1)]
    public ShareTargets target;
}

/// <summary>
/// Media type value
/// </summary>
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class MediaTypeValue : BaseValue
{
    [ProtoBuf.ProtoMember(1)]
    public MediaTypes media;
    
}

/// <summary>
/// Rating value
/// </summary>
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class RatingValue : BaseValue
{

    [ProtoBuf.ProtoMember(1)]
    public int rating = 0;

}


/// <summary>
/// Numeric value
/// </summary>
[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class NumericValue : BaseValue
{

    [ProtoBuf.ProtoMember(1)]
    public int Number = 0;
}

/// <summary>
/// Sort/Filter object
/// </summary>
public class SortFilter
{
   /// <summary>
   /// Classes without protobuf attributes, such as this one, are filled only from the binary
   /// format, by field name.
   /// </summary>
   public FilterOption Filter;
   public string FilterText;
   public SortKind Sort;
   public GroupKind Group;
   public bool Ascending;
   /// <summary>
   /// This initializer and the others in these classes do not run when the old data fills an
   /// instance with SkipConstructor or by name; a value missing from the data keeps the type's
   /// default.
   /// </summary>
   public bool People = false;
   public PeopleSort PeopleSort;
}

/// <summary>
/// Holiday filter object
/// </summary>
public class HolidayFilter
{
    public bool USNational;
    public bool Hebrew;
    public bool Christian;
    public bool Valentyne;
    public bool Halloween;
}

#endregion

#region Albums.cs

[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class TaggedQueryAlbum : QueryAlbum
{
   
}

[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class FavoritesQueryAlbum : QueryAlbum
{}

[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class CalendarYearQueryAlbum : QueryAlbum
{
    /// <summary>
    /// Members with no ProtoMember tag are never read from protobuf data, even though the class is
    /// marked ProtoContract.
    /// </summary>
    public int Year;
    
    public bool UserCover = false;
    public double CoverScore;

    public bool UpdateCoverBitmap = false;
}

#endregion

#region  Tasks.cs

public class TaskFacebookShare: WebAlbumUploadTask
 {

    public FlickrUploadResize Resize;
    public FlickrUploadPrivacy Privacy;
 }

 public class TaskFlickrShare : WebAlbumUploadTask
 {

    public FlickrUploadResize Resize;
    public FlickrUploadPrivacy Privacy;
 }
 
public class TaskGoogleShare : WebAlbumUploadTask
{

	public FlickrUploadResize Resize;
	public FlickrUploadPrivacy Privacy;


	/// <summary>
	/// The name must stay as written, because the reader matches it exactly against the serialized
	/// member name.
	/// </summary>
	public bool GoogleIncompatibleFormatsPresent = false; // TRUE IF Google FILE FORMATS ( FOR INSTANCE RAW ) ARE INCLUDED IN THE TASK
}

public class TaskSmugMugShare : WebAlbumUploadTask
{

	public FlickrUploadResize Resize;
	public FlickrUploadPrivacy Privacy;

	public bool IncompatibleFormatsPresent = false;
}
public class TaskTwitterShare : WebAlbumUploadTask
 {

     public FlickrUploadResize Resize;
     public bool Location;

     public string TweetText;

     public bool IncompatibleFormatsPresent = false;
 }

#endregion

[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class Thumbnail
{
    [ProtoBuf.ProtoMember(1)]
    public uint Length = 0;

    [ProtoBuf.ProtoMember(2)]
    public Int64 Offset = 0;
 

 }

#region Database.cs

public class Trash : DbBase
{
}

public class TrashObject : DbBase
{
    /// <summary>
    /// An object reference field is filled from whatever record the graph points to, so its value
    /// can be any class from the old model.
    /// </summary>
    public DbBase Parent = null;
    public int deletedObjectID;
    
}


#endregion


#region FlickrAlbum.cs

[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class SmugMugAlbumsSet : QueryAlbum
{

}

[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class TwitterAlbumsSet : QueryAlbum
{

}

public class TwitterAlbum : WebAlbum
{
    public bool IncludeLocation = false;
    public string TweetText;
}

#endregion

#region PictureFile.cs

[ProtoBuf.ProtoContract(SkipConstructor = true)]
public class VideoFile : PictureFile

{
    // the video's metadata
    [ProtoBuf.ProtoMember(1)]
    public MetaData_VideoItem MetaDataArrayVideo
    { get; set; }


}

#endregion

#region WebAccount.cs

/// <summary>
/// This class has no fields, so only the derived account classes carry data; each one is matched by
/// its own type name.
/// </summary>
public abstract class WebAccount
{
}

////https://dev.twitter.com/rest/public
public class WebAccountTwitter : WebAccount
{
    public long UserId;
    public string ScreenName;

    public string Name;
    public string Token;
    public string TokenSecret;
}

//== FLICKR
//https://www.flickr.com/services/api/
public class WebAccountFlickr : WebAccount
{
    public string UserId;
    public string Username;

    public string FullName;
    public string Token;
    public string TokenSecret;
}

public class WebAccountSmugmug : WebAccount
{
    public string Username;

    public string FullName;
    public string Token;
    public string TokenSecret;
}

//https://developers.google.com/picasa-web/docs/3.0/developers_guide_protocol?csw=1
public class WebAccountGoogle : WebAccount
{
    public WebAccountGoogleToken Token;
	/// <summary>
	/// The lower-case names must stay exactly as they are, because binary data is matched to
	/// members by exact, case-sensitive name.
	/// </summary>
	public string sub;
	public string name;
	public string given_name;
	public string family_name;
	public string profile;
	public string picture;
	public string email;
}

public class WebAccountGoogleToken
{
	public string access_token;
	public string token_type;
	public int expires_in;
	public string refresh_token;
	public string id_token;
}

// from https://developers.facebook.com/docs/facebook-login/access-tokens
//https://developers.facebook.com/docs/facebook-login/permissions
public class WebAccountFacebook : WebAccount
{
    public string FullName;

    public string Username;
    public string UserId;
    public string Token;
}

#endregion
