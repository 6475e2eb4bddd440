/*
 * Declares the data shapes of the older storage format so that stored libraries can be read back
 * into typed objects. Part of the hierarchy is mapped with protobuf-net: DbBase is the root
 * contract, and its ProtoInclude tags send each serialized record to Face, FaceCluster, Person,
 * Location or the DbPhysical branch, which in turn sends PictureFile records on. Many other
 * classes carry no protobuf attributes and only give their fields a structure. Instance groups the
 * library's contents: objects by integer key, element and link lists, settings, web accounts and a
 * task queue.
 */
using GraphicProcessor;
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using static uStorage.Logic;
using uStorage.Data;

namespace uStorage.Legacy.uStorage1
{
    /// <summary>
    /// Holds only plain fields and no protobuf attributes.
    /// </summary>
    public class AccountsData
    {
        public string moAccountsBlock;
        public Guid moTestGuid;
        public int moTestType;
        public string moCacheName;

        public string version;

        public long Reserved; // LEAVE BLANK 
    }
    public class Album : PictureFileParent
    {
        public int ThumbnailOffset;
        public int ThumbnailLength;
    }
    /// <summary>
    /// Inherits description, name, isProtected and builtIn from DbPhysical; the three fields
    /// declared here carry no ProtoMember numbers.
    /// </summary>
    public abstract class AlbumBase : DbPhysical
    {
        public AlbumType Type;
        /// <summary>
        /// Defaults to 0 when built with a constructor.
        /// </summary>
        public int thambPicturyFile = 0;
        public SortFilter Filter;
    }
    /// <summary>
    /// SkipConstructor makes protobuf-net create the object without running a constructor, so field
    /// initializers do not apply on read. The Type field has no ProtoMember number, and the same
    /// holds for each QueryAlbum subclass below that redeclares it.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class HDRAlbum : QueryAlbum
    {
        public AlbumType Type;
    }
    [ProtoContract(SkipConstructor = true)]
    public class PanoramasAlbum : QueryAlbum
    {
        public AlbumType Type;
    }
    [ProtoContract(SkipConstructor = true)]
    public class PortraitAlbum : QueryAlbum
    {
        public AlbumType Type;
    }
    [ProtoContract(SkipConstructor = true)]
    public class VideosAlbum : QueryAlbum
    {
        public AlbumType Type;
    }
    [ProtoContract(SkipConstructor = true)]
    public class SelfiesAlbum : QueryAlbum
    {
        public AlbumType Type;
    }
    [ProtoContract(SkipConstructor = true)]
    public class LongExposure : QueryAlbum
    {
        public AlbumType Type;
    }
    [ProtoContract(SkipConstructor = true)]
    public class Screenshots : QueryAlbum
    {
        public AlbumType Type;
    }
    /// <summary>
    /// Root of the protobuf-net hierarchy: a serialized DbBase names its concrete subtype with one
    /// of the tags 99 to 103, and the subtype's own fields are read from that nested message.
    /// Changing these tag numbers would make existing stored data resolve to different types.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    [uStorage.Legacy.uStorage1.Reading.LegacyReference]
    [ProtoInclude(99, typeof(DbPhysical))]
    [ProtoInclude(100, typeof(Face))]
    [ProtoInclude(101, typeof(FaceCluster))]
    [ProtoInclude(102, typeof(Person))]
    [ProtoInclude(103, typeof(Location))]
    public class DbBase
    {
        /// <summary>
        /// Numbered separately from the fields of every subtype, because protobuf-net writes each
        /// level of the hierarchy as its own message.
        /// </summary>
        [ProtoMember(1)]
        public int objID;
        [ProtoMember(2)]
        public DateTime CreatedOn;
    }
    /// <summary>
    /// Tag 99 is also used by DbBase, which is allowed because each ProtoInclude number belongs
    /// only to the message of the type that declares it.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    [ProtoInclude(99, typeof(PictureFile))]
    public abstract class DbPhysical : DbBase
    {
        /// <summary>
        /// Members 1 to 4 may repeat DbBase's numbers for the same reason: they live in
        /// DbPhysical's own nested message.
        /// </summary>
        [ProtoMember(1)]
        public string description;
        [ProtoMember(2)]
        public string name;
        [ProtoMember(3)]
        public bool isProtected;
        [ProtoMember(4)]
        public bool builtIn;
    }
    /// <summary>
    /// Empty base type so that Instance.task_current and Instance.tasks can hold any task kind.
    /// </summary>
    public abstract class DBTask
    {
    }
    /// <summary>
    /// AllPictures, PicturesToUpload and PicturesToPutInSet start as empty lists when built with a
    /// constructor; the first two hold integers, the third strings.
    /// </summary>
    public abstract class WebAlbumUploadTask : DBTask
    {
        public List<int> AllPictures = new List<int>();
        public WebAlbum Album;
        public bool NoSet;
        public string FlickAlbumName;
        public bool Running;
        public bool RAWPresent;

        public List<int> PicturesToUpload = new List<int>();
        public List<string> PicturesToPutInSet = new List<string>();
    }
    public class Event : PictureFileParent
    {
        public DateTime CreationTime;

        public DateTime dtStart;
        public DateTime dtEnd;

        public int ThumbnailOffset;
        public int ThumbnailLength;
    }
    /// <summary>
    /// Links to people, places and dates through nested objects rather than integer keys; only
    /// Participants gets a default empty list.
    /// </summary>
    public class EventGene : DbBase
    {
        public EventType EventType { get; set; }
        public EventTypeGedcom EventTypeGedcom { get; set; }
        public EventTypeFamily EventTypeFamily { get; set; }
        public string Title { get; set; }
        public int LinkedEventId { get; set; }
        public DateGene Date { get; set; }
        public DateGene DateEnd { get; set; }
        public LocationGene Location { get; set; }
        public PersonGene Principal { get; set; }
        public PersonGene Principal2 { get; set; }
        public List<PersonGene> Participants { get; set; } = new List<PersonGene>();
        public string Notes { get; set; }
        public EventExt_Parents Parents { get; set; }
        public EventExt_Baptism Baptism { get; set; }
        public EventExt_School School { get; set; }
        public EventExt_Military Military { get; set; }
    }
    /// <summary>
    /// Used both for an event's parents and, through EventExt_Baptism.Godparents, for godparents;
    /// each side has a name string and an optional PersonGene.
    /// </summary>
    public class EventExt_Parents
    {
        public string FatherName { get; set; }
        public PersonGene Father { get; set; }
        public string MotherName { get; set; }
        public PersonGene Mother { get; set; }
    }
    public class EventExt_School
    {
        public string Name { get; set; }
        public string Diploma { get; set; }
        public string Grade { get; set; }
    }
    public class EventExt_Baptism
    {
        public EventExt_Parents Godparents { get; set; }
        public string ChurchName { get; set; }
        public string Religion { get; set; }
    }
    public class EventExt_Military
    {
        public ArmedForceType ForceType { get; set; }
        public string Division { get; set; }
        public string BrigadeRegiment { get; set; }
        public string BatallionSquadron { get; set; }
        public string Company { get; set; }
        public string Name { get; set; }
        public string Ship { get; set; }
        public string Awards { get; set; }
        public string Rank { get; set; }
    }
    public class LocationGene
    {
        public string Location { get; set; }
    }
    public class PersonGene : DbBase
    {
        public int LinkedPersonId { get; set; }
        public string Name { get; set; }
    }
    public class EventSet : DbBase
    {
    }
    /// <summary>
    /// Adds one integer counter to the otherwise empty EventSet.
    /// </summary>
    public class EventSet_LastImport : EventSet
    {
        public int miLastUpdateIncrease;
    }
    /// <summary>
    /// Holds a fraction as its parts, so 1/250 is stored as _num 1 and _denom 250; _format is kept
    /// as a separate string.
    /// </summary>
    [ProtoContract]
    public sealed class Rational
    {
        [ProtoMember(1)]
        public int _num;
        [ProtoMember(2)]
        public int _denom;
        [ProtoMember(3)]
        public string _format;
    }
    /// <summary>
    /// Same layout as Rational with unsigned parts, so negative values cannot be stored.
    /// </summary>
    [ProtoContract]
    public sealed class URational
    {
        [ProtoMember(1)]
        public uint _num;
        [ProtoMember(2)]
        public uint _denom;
        [ProtoMember(3)]
        public string _format;
    }
    /// <summary>
    /// Stores a coordinate as three Rational parts, each with its own numerator and denominator.
    /// </summary>
    [ProtoContract]
    public sealed class GPSRational
    {
        [ProtoMember(1)]
        public Rational _hours;
        [ProtoMember(2)]
        public Rational _minutes;
        [ProtoMember(3)]
        public Rational _seconds;
    }
    /// <summary>
    /// Members 1 to 12 are numbered on their own and do not clash with DbBase's 1 and 2, since they
    /// sit in the nested Face message reached through DbBase tag 100.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    [uStorage.Legacy.uStorage1.Reading.LegacyReference]
    public class Face : DbBase
    {
        [ProtoMember(1)]
        public FaceOrigin Origin { get; set; }
        [ProtoMember(2)]
        public float[] Embeddings { get; set; }
        [ProtoMember(3)]
        public float X { get; set; }
        [ProtoMember(4)]
        public float Y { get; set; }
        [ProtoMember(5)]
        public float W { get; set; }
        [ProtoMember(6)]
        public float H { get; set; }
        /// <summary>
        /// A field rather than a property, but still mapped as member 7.
        /// </summary>
        [ProtoMember(7)]
        public FaceState State;
        [ProtoMember(8)]
        public bool DnnRecognized { get; set; }
        [ProtoMember(9)]
        public FaceType FaceType { get; set; }
        [ProtoMember(10)]
        public int iOSFaceId;
        [ProtoMember(11)]
        public float[] Points5;
        [ProtoMember(12)]
        public bool ManuallyAdded { get; set; } = false;
    }
    public class FacebookAlbum : WebAlbum
    {
    }
    [ProtoContract(SkipConstructor = true)]
    public class FacebookAlbumsSet : QueryAlbum
    {
    }
    /// <summary>
    /// Under SkipConstructor none of the initializers below run on read: a record with no face
    /// entries can leave Faces and RejectedClusters null, and Origin, State and FaceType stay at
    /// their type's default value rather than the values shown.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    [uStorage.Legacy.uStorage1.Reading.LegacyReference]
    public class FaceCluster : DbBase
    {
        /// <summary>
        /// Holds integer keys rather than Face objects.
        /// </summary>
        [ProtoMember(1)]
        public HashSet<int> Faces = new HashSet<int>();
        [ProtoMember(2)]
        public FaceClusterOrigin Origin = FaceClusterOrigin.DnnRecognition;
        [ProtoMember(3)]
        public HashSet<int> RejectedClusters = new HashSet<int>();
        [ProtoMember(4)]
        public FaceState State = FaceState.Default;
        [ProtoMember(5)]
        public FaceType FaceType = FaceType.Unnamed;
    }
    /// <summary>
    /// Two-level map read as distances[a][b]; a value of 0.4f at distances[3][7] is reached by
    /// looking up 3, then 7 in the inner dictionary.
    /// </summary>
    [ProtoContract]
    public class FaceDistancesContainer
    {
        [ProtoMember(1)]
        public Dictionary<int, Dictionary<int, float>> distances = new Dictionary<int, Dictionary<int, float>>();
    }
    [ProtoContract(SkipConstructor = true)]
    public class FirstPath
    {
        [ProtoMember(1)]
        public String Path;
    }
    /// <summary>
    /// The items list has no ProtoMember number, so the attributes alone do not map it.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class FirstPathCollection
    {
        public List<FirstPath> items = new List<FirstPath>();
    }
    /// <summary>
    /// Upload state for one online album: pictures are tracked through MapPictureIdToFlickrPhotoId,
    /// whose integer keys point to FlickrPhotoInfo entries.
    /// </summary>
    public abstract class WebAlbum : PictureFileParent
    {
        public WebAlbumUploadTask Task;
        public bool HaveToRetry;
        public bool NoSet;
        public DateTime PublishedTime;
        public DateTime LastUpdatedTime;
        public Dictionary<int, FlickrPhotoInfo> MapPictureIdToFlickrPhotoId = new Dictionary<int, FlickrPhotoInfo>();
        public string UserFullname;
        public string UserScreenname;
        public string FlickrSetId;
        public string FlickrSetUrl;
        public FlickrUploadResize Resize;
        public FlickrUploadPrivacy Privacy;

        public string StorageFolderName { get; set; }
    }
    public class FlickrAlbum : WebAlbum
    {
    }
    public class FlickrPhotoInfo
    {
        public string PhotoId;
        public DateTime LocalPublishedDate;
        public bool WasDownloadedFromFlickrAtLeastOnce;
    }
    [ProtoContract(SkipConstructor = true)]
    public class FlickrAlbumsSet : QueryAlbum
    {
    }
    public class Folder : DbPhysical
    {
        public int thambPicturyFile = 0;
        public bool Customizable { get; set; }
    }
    /// <summary>
    /// Latitude and longitude are held as decimal rather than double.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class GeoHerePosition
    {
        public decimal lat;
        public decimal lng;
    }
    [ProtoContract(SkipConstructor = true)]
    public class GeoHerePlaceDto
    {
        public string title { get; set; }
        public string id;
        public string resultType;
        public GeoHerePlace_Address address;
        public GeoHerePosition position;
    }
    [ProtoContract(SkipConstructor = true)]
    public class GeoHerePlace_Address
    {
        public string label;
        public string countryCode;
        public string countryName;
        public string stateCode;
        public string state;
        public string countyCode;
        public string county;
        public string city;
        public string postalCode;
        public string district;
        public string street;
        public string houseNumber;
    }
    public class GoogleAlbum : WebAlbum
    {
    }
    public class SmugMugAlbum : WebAlbum
    {
    }
    [ProtoContract(SkipConstructor = true)]
    public class GoogleAlbumsSet : QueryAlbum
    {
    }
    /// <summary>
    /// No protobuf attributes; every collection starts empty and gmail_account starts null when
    /// built with a constructor.
    /// </summary>
    public class Instance
    {
        public FirstPathCollection firstPathCollection;
        public int SchemaAge;
        /// <summary>
        /// Values are typed as object, so readers must cast each entry to its concrete type.
        /// </summary>
        public Dictionary<int, object> listAllObjects = new Dictionary<int, object>();

        public AccountsData AccountData;
        public ProjectSettings ProjectSettings;
        public ProjectSettings2 ProjectSettings2;
        /// <summary>
        /// Starts at 0 in a new instance.
        /// </summary>
        public int objIDGenerator = 0;
        public List<DbBase> elements = new List<DbBase>();
        public List<Link> links = new List<Link>();
        public Dictionary<string, int> constr_FilePath = new Dictionary<string, int>();

        public DBTask task_current;
        /// <summary>
        /// FIFO queue; task_current is held separately from it.
        /// </summary>
        public Queue<DBTask> tasks = new Queue<DBTask>();

        public List<WebAccount> web_accounts = new List<WebAccount>();
        public WebAccountGoogle gmail_account = null;
        public Dictionary<string, SortFilter> FilterSettings = new Dictionary<string, SortFilter>();
    }
    [ProtoContract(SkipConstructor = true)]
    public class Last12MonthsQueryAlbum : QueryAlbum
    {
        public AlbumType Type;
    }
    /// <summary>
    /// Refers to both ends as object references, together with a LinkType.
    /// </summary>
    public abstract class Link
    {
        public DbBase A;
        public DbBase B;
        public LinkType Type;
    }
    public class Link_Safe_To_DbBase : Link
    {
    }
    public class Link_FolderA_Inside_FolderB : Link
    {
    }
    /// <summary>
    /// Unlike the Link types, stores both ends as integers and derives from nothing, which lets
    /// protobuf-net write it as two numbered members.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    public class Link_PictureFile_To_Parent
    {
        [ProtoMember(1)]
        public int A;
        [ProtoMember(2)]
        public int B;
    }
    public class Link_Event_To_EventSet : Link
    {
    }
    public class Link_Event_Is_ExcludedFromTimeline : Link
    {
    }
}
