/*
 * Holds shared static settings: text values obtained through f.bg calls, a table mapping each
 * BinaryFormat to its file-extension strings, extension sets built from that table, and fixed
 * pixel sizes and size ranges. The extension sets are filled from SupportedFormats during static
 * initialization, so the table must be initialized before them. Most fields are readonly, but
 * several are plain static fields that any code can reassign at run time.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace uPhoto;

public abstract partial class BasicConstant
{
	public static readonly string CompanyName = f.bg(-767691517);

	public static readonly string ProductName = f.bg(-767694624);

	public static readonly string Website = f.bg(-767691400);

	public static readonly string UserGuide = f.bg(-767691428);

	public static readonly string RegGuid = f.bg(-767691589);

	public static readonly string Feedback = f.bg(-767691634);

	public static readonly string WebService = f.bg(-767691541);

	public static readonly string URL_PasswordReset = f.bg(-767691744);

	public static readonly string URL_AppStore_Version = f.bg(-767691665);

	public static readonly string UpdateUrl = f.bg(-767690860);

	public static readonly string URL_Updates_CheckHtml = f.bg(-767690785);

	public static readonly string GeoService = f.bg(-767691003);

	/// <summary>
	/// Calls f.bg with the same argument as GeoService.
	/// </summary>
	public static readonly string WebApi = f.bg(-767691003);

	public static readonly string Environment = f.bg(-767690910);

	/// <summary>
	/// A setting (AppSettings.BingTranslateEndPoint), empty by default, not a fixed address.
	/// </summary>
	public static string BingTranslateEndPoint => uStorage.AppSettings.AppSetting.BingTranslateEndPoint;

	/// <summary>
	/// Keys are BinaryFormat values. Each list's initial capacity equals the number of entries it
	/// receives, for example 3 for Bmp, 26 for Mp4 and 38 for Raw, so the capacity only presizes
	/// the list and places no limit on it.
	/// </summary>
	public static readonly Dictionary<uCoreServices.Enumerations.BinaryFormat, List<string>> SupportedFormats = new Dictionary<uCoreServices.Enumerations.BinaryFormat, List<string>>
	{
		{
			uCoreServices.Enumerations.BinaryFormat.Bmp,
			new List<string>(3)
			{
				f.bg(-767690925),
				f.bg(-767690919),
				f.bg(-767690929)
			}
		},
		{
			uCoreServices.Enumerations.BinaryFormat.Dicom,
			new List<string>(1) { f.bg(-767691083) }
		},
		{
			uCoreServices.Enumerations.BinaryFormat.Gif,
			new List<string>(1) { f.bg(-767691077) }
		},
		{
			uCoreServices.Enumerations.BinaryFormat.HeifGroup,
			new List<string>(2)
			{
				f.bg(-767691103),
				f.bg(-767691116)
			}
		},
		{
			uCoreServices.Enumerations.BinaryFormat.Jpeg,
			new List<string>(5)
			{
				f.bg(-767691110),
				f.bg(-767691136),
				f.bg(-767691017),
				f.bg(-767691011),
				f.bg(-767691040)
			}
		},
		{
			uCoreServices.Enumerations.BinaryFormat.Mov,
			new List<string>(9)
			{
				f.bg(-767691049),
				f.bg(-767691046),
				f.bg(-767691071),
				f.bg(-767691212),
				f.bg(-767691205),
				f.bg(-767691218),
				f.bg(-767691246),
				f.bg(-767691258),
				f.bg(-767691254)
			}
		},
		{
			uCoreServices.Enumerations.BinaryFormat.Mp4,
			new List<string>(26)
			{
				f.bg(-767691152),
				f.bg(-767691162),
				f.bg(-767691156),
				f.bg(-767691181),
				f.bg(-767691194),
				f.bg(-767691190),
				f.bg(-767692368),
				f.bg(-767692377),
				f.bg(-767692371),
				f.bg(-767692397),
				f.bg(-767692410),
				f.bg(-767692404),
				f.bg(-767692302),
				f.bg(-767692296),
				f.bg(-767692305),
				f.bg(-767692333),
				f.bg(-767692345),
				f.bg(-767692341),
				f.bg(-767692495),
				f.bg(-767692508),
				f.bg(-767692501),
				f.bg(-767692528),
				f.bg(-767692538),
				f.bg(-767692531),
				f.bg(-767692429),
				f.bg(-767692442)
			}
		},
		{
			uCoreServices.Enumerations.BinaryFormat.Pdf,
			new List<string>(4)
			{
				f.bg(-767692436),
				f.bg(-767692461),
				f.bg(-767692455),
				f.bg(-767692465)
			}
		},
		{
			uCoreServices.Enumerations.BinaryFormat.Raw,
			new List<string>(38)
			{
				f.bg(-767692619),
				f.bg(-767692613),
				f.bg(-767692639),
				f.bg(-767692649),
				f.bg(-767692643),
				f.bg(-767692669),
				f.bg(-767692663),
				f.bg(-767692545),
				f.bg(-767692571),
				f.bg(-767692565),
				f.bg(-767692591),
				f.bg(-767692601),
				f.bg(-767692595),
				f.bg(-767692749),
				f.bg(-767692743),
				f.bg(-767692753),
				f.bg(-767692779),
				f.bg(-767692773),
				f.bg(-767692799),
				f.bg(-767692681),
				f.bg(-767692675),
				f.bg(-767692701),
				f.bg(-767692695),
				f.bg(-767692705),
				f.bg(-767692731),
				f.bg(-767692725),
				f.bg(-767691855),
				f.bg(-767691865),
				f.bg(-767691859),
				f.bg(-767691885),
				f.bg(-767691879),
				f.bg(-767691889),
				f.bg(-767691787),
				f.bg(-767691781),
				f.bg(-767691807),
				f.bg(-767691817),
				f.bg(-767691811),
				f.bg(-767691837)
			}
		}
	};

	/// <summary>
	/// Flattens every list in SupportedFormats into one set, so an extension listed under two
	/// formats appears only once. No comparer is passed, so lookups are case-sensitive and must
	/// match the stored casing. This initializer sees a filled table only because it comes after
	/// SupportedFormats in this file; placed above it, the query would read null and type
	/// initialization would fail.
	/// </summary>
	public static readonly HashSet<string> AllExtentions = (from kvp in SupportedFormats
		from extension in kvp.Value
		select extension).ToHashSet();

	/// <summary>
	/// Built by the same flattening as AllExtentions, with an identity Select, but into a separate
	/// set that is not readonly. Adding to or removing from it does not change AllExtentions.
	/// </summary>
	public static HashSet<string> ExtensionsMap = (from kvp in SupportedFormats
		from extension in kvp.Value
		select extension).Select((string extension) => extension).ToHashSet();

	/// <summary>
	/// Holds BinaryFormat values rather than extensions. It is neither readonly nor a read-only
	/// collection, so its contents can change at run time.
	/// </summary>
	public static List<uCoreServices.Enumerations.BinaryFormat> FlickrSupportedFormats = new List<uCoreServices.Enumerations.BinaryFormat>
	{
		uCoreServices.Enumerations.BinaryFormat.Bmp,
		uCoreServices.Enumerations.BinaryFormat.Gif,
		uCoreServices.Enumerations.BinaryFormat.Jpeg,
		uCoreServices.Enumerations.BinaryFormat.Png,
		uCoreServices.Enumerations.BinaryFormat.Raw
	};

	public static readonly int VisibleThumbSize = 512;

	public static readonly int FaceChipSize = 256;

	/// <summary>
	/// Equals VisibleThumbSize and the upper end of ThumbnailSizeRange, all 512.
	/// </summary>
	public static readonly int ThumbnailSize = 512;

	public static readonly int OrthoQuadSize = 512;

	public static readonly int CalendarSize = 256;

	public static readonly int DuplicateSize = 150;

	/// <summary>
	/// Same 256 by 340 value as PeopleSizeFavorite, but this one is readonly.
	/// </summary>
	public static readonly Size PersonCoverSize = new Size(256, 340);

	public static readonly int TextureCacheSize = 256;

	public static Size PeopleSizeFavorite = new Size(256, 340);

	/// <summary>
	/// Uses a Point as a pair of bounds, with X at 64 and Y at 512.
	/// </summary>
	public static Point ThumbnailSizeRange = new Point(64, 512);

	/// <summary>
	/// Same pairing as ThumbnailSizeRange, with X at 32 and Y at 256.
	/// </summary>
	public static Point PhotostripeSizeRange = new Point(32, 256);

	public static readonly string Path_LocalStoreDefault = f.bg(-767691831);

	public static readonly int Import_SmallImageTreshold = 100;
}
