/*
 * Plain data classes that hold the application's persisted options, grouped by area, plus a static
 * holder for the current project settings. Each class is a protobuf-net contract. The ProtoMember
 * numbers, not field names or declaration order, identify values in stored data, so changing a
 * number stops existing saved data from being read into that member. Field initializers and
 * constructors set the defaults a new instance starts with. SortFilter also turns its filter
 * choice into a localized title.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ProtoBuf;
using System.Text.Json.Serialization;
using uPhoto;

namespace uCoreServices
{
    public class Settings
    {

        /// <summary>
        /// Process-wide static, null until some code assigns it.
        /// </summary>
        public static ProjectSettings ProjectSettings {  get; set; }
    }

    [ProtoContract]
    public class Settings_ApplicationsToEdit
    {

        /// <summary>
        /// Both collections start empty rather than null on a new instance.
        /// </summary>
        [ProtoMember(1)]
        public List<string> ApplicationPaths = new List<string>();

        [ProtoMember(2)]
        public Dictionary<string, string> DefaultEditProgram = new Dictionary<string, string>();

        [ProtoMember(3)]
        public bool HideDefaultPrograms;
    }

    [ProtoContract]
    public class Settings_DB
    {
        /// <summary>
        /// Starts on for a new instance.
        /// </summary>
        [ProtoMember(1)]
        public bool AutomaticUpdates = true;

        [ProtoMember(2)]
        public ImportProperty.SplitImportProperty EventSplitType = ImportProperty.SplitImportProperty.Folder;

        /// <summary>
        /// Left out of both protobuf and System.Text.Json output, so it exists only for the running
        /// session and has no initializer.
        /// </summary>
        [ProtoIgnore][JsonIgnore]
        public object LastOpenedEvent;

        /// <summary>
        /// No member of this class carries tag 3, 5 or 6.
        /// </summary>
        [ProtoMember(4)]
        public string LastImportPath;

        [ProtoMember(7)]
        public string LocalPhotoStorePath;

        /// <summary>
        /// No initializer, so this starts at the enum's zero value, unlike the next two, which
        /// start at Skip.
        /// </summary>
        [ProtoMember(8)]
        public Import_SkipSmallImages Import_SkipSmallImages;

        [ProtoMember(9)]
        public Import_SkipDuplicatesFromMemoryCard Import_SkipDuplicatesFromMemoryCard = Import_SkipDuplicatesFromMemoryCard.Skip;

        [ProtoMember(10)]
        public Import_DoNotCopyFromNetworkShares Import_DoNotCopyFromNetworkShares = Import_DoNotCopyFromNetworkShares.Skip;

        [ProtoMember(11)]
        public Import_DoNotCreateNewEventsOnAutoImport Import_DoNotCreateNewEventsOnAutoImport;

        [ProtoMember(12)]
        public string LastExportPath;

        [ProtoMember(13)]
        public string LastLiveAlbumPath;
    }

    [ProtoContract]
    public class Settings_Family
    {

        /// <summary>
        /// Created with each instance, so it is not null on a new object.
        /// </summary>
        [ProtoMember(1)]
        public HolidayFilter HolidayFilter = new HolidayFilter();
    }

    [ProtoContract]
    public class Settings_GpxTracks
    {
        [ProtoMember(1)]
        public List<GpxTrackItem> Tracks = new List<GpxTrackItem>();
    }

    [ProtoContract]
    public class Settings_Hints
    {
        /// <summary>
        /// Both hints start false on a new instance.
        /// </summary>
        [ProtoMember(1)]
        public bool Hint01_Userguide;

        [ProtoMember(2)]
        public bool Hint02_DontAskForRAWExtensionsOnStart;
    }

    [ProtoContract]
    public class Settings_Identity
    {

        /// <summary>
        /// Every field of this class except Created starts at its type's default: Guid.Empty, null,
        /// zero, DateTime.MinValue or false.
        /// </summary>
        [ProtoMember(1)]
        public Guid Parameter1;

        [ProtoMember(2)]
        public Guid Parameter2;

        [ProtoMember(3)]
        public Guid Parameter3;

        [ProtoMember(4)]
        public Guid Parameter4;

        [ProtoMember(5)]
        public string ConnectionIdentifier;

        [ProtoMember(6)]
        public int RCount;

        /// <summary>
        /// Takes the local clock time at construction, not at saving.
        /// </summary>
        [ProtoMember(7)]
        public DateTime Created = DateTime.Now;

        [ProtoMember(8)]
        public Int64 MemoryCacheAmount;

        [ProtoMember(9)]
        public DateTime LastRun;

        [ProtoMember(10)]
        public bool Parameter5;
    }

    [ProtoContract]
    public class Settings_ImageProcessing
    {

        [ProtoMember(1)]
        public bool RAWFullDecode;

        [ProtoMember(2)]
        public bool DontAutoStartFacial;

        [ProtoMember(3)]
        public bool AddPersonNameToKeywords;

        [ProtoMember(4)]
        public int ProposalsLevel;

        [ProtoMember(5)]
        public MouseWheel_Action ViewerMouseWheel;
    }

    [ProtoContract]
    public class Settings_InfoPanel
    {

        [ProtoMember(1)]
        public int Height;

        [ProtoMember(2)]
        public int Width;

        [ProtoMember(3)]
        public bool LCD = true;

        [ProtoMember(4)]
        public bool Basic = true;

        [ProtoMember(5)]
        public bool Faces = true;

        [ProtoMember(6)]
        public bool Keywords = true;

        [ProtoMember(7)]
        public bool Metadata = true;

        [ProtoMember(8)]
        public bool AppearsIn = true;

        /// <summary>
        /// Custom .NET date pattern; hh is the hour on a 12-hour clock, and the pattern has no
        /// AM/PM part.
        /// </summary>
        [ProtoMember(9)]
        public string DateFormat = "dddd, dd MMMM yyyy, hh:mm";
    }

    [ProtoContract]
    public class Settings_Keywords
    {
        [ProtoMember(1)]
        public bool HideSuggestions;
    }

    [ProtoContract]
    public class Settings_LibraryBackup
    {

        [ProtoMember(1)]
        public List<Settings_LibraryBackup_Event> BackupEvents = new List<Settings_LibraryBackup_Event>();
    }

    [ProtoContract]
    public class Settings_LibraryBackup_Event
    {

        [ProtoMember(1)]
        public string Path;

        [ProtoMember(2)]
        public DateTime Time;
    }

    [ProtoContract]
    public sealed class Settings_MainWindow
    {

        /// <summary>
        /// System.Drawing structs, so a new instance holds a zero location and a zero size.
        /// </summary>
        [ProtoMember(1)]
        public Point Location;

        [ProtoMember(2)]
        public System.Drawing.Size Size;

        [ProtoMember(3)]
        public bool FullScreen;

        [ProtoMember(4)]
        public bool Maximized;

        [ProtoMember(5)]
        public string EmailResizeOptionDefault;

        [ProtoMember(6)]
        public string Lang;

        [ProtoMember(7)]
        public bool KeywordsPanel;

        [ProtoMember(8)]
        public int KeywordsPanelHeight;

        [ProtoMember(9)]
        public bool InfoPanel;

        [ProtoMember(11)]
        public WindowBackdrop Backdrop;

        [ProtoMember(10)]
        public ApplicationTheme Theme;

        [ProtoMember(12)]
        public bool AnimationEffect;

        /// <summary>
        /// Sets the defaults for a new window settings object: info panel and animation on, and a
        /// backdrop chosen from the running OS build.
        /// </summary>
        public Settings_MainWindow()
        {
            this.InfoPanel = true;
            this.AnimationEffect = true;

            // check if Windows11 or newer
            var osversion = Environment.OSVersion.Version;
            // Build 19045 is below 22000 and gets Acrylic; build 22621 gets Mica.
            var backdrop = osversion.Build < 22000 ? WindowBackdrop.Acrylic : WindowBackdrop.Mica;
            this.Backdrop = backdrop;
        }
    }

    [ProtoContract]
    public class Settings_Protection
    {

        [ProtoMember(1)]
        public bool UnlockedSafes;
    }

    [ProtoContract]
    public class Settings_ShareEvents
    {

        [ProtoMember(1)]
        public List<Settings_ShareEvents_Event> Events = new List<Settings_ShareEvents_Event>();
    }

    [ProtoContract]
    public class Settings_ShareEvents_Event
    {

        [ProtoMember(1)]
        public SharedEvent_Type Type;

        [ProtoMember(2)]
        public DateTime Time;

        [ProtoMember(3)]
        public string Data;

        [ProtoMember(4)]
        public string Tag;

        /// <summary>
        /// Starts as an empty list, not null.
        /// </summary>
        [ProtoMember(5)]
        public List<int> Objects = new List<int>();
    }

    [ProtoContract]
    public class Settings_ThumbViewer
    {

        [ProtoMember(1)]
        public int EventSize = 238;

        [ProtoMember(2)]
        public int EventSpacing = 2;

        [ProtoMember(3)]
        public int PictureSize = 170;

        [ProtoMember(4)]
        public int PictureSpacing = 2;

        [ProtoMember(5)]
        public int Stripe_Height = 56;

        /// <summary>
        /// A byte field, so its range is 0 to 255; the default is the top of that range.
        /// </summary>
        [ProtoMember(6)]
        public byte Stripe_Alpha = 255;

        [ProtoMember(7)]
        public bool Stripe_Visibility = true;

        [ProtoMember(8)]
        public bool SquareGrid;

        [ProtoMember(9)]
        public byte BackgroundIntensity = 38;

        // 10 and 12-14: the appearance page's photo background and frame options (ucSettings_Appearance).
        [ProtoMember(10)]
        public int PhotoBackgroundIntensity;

        [ProtoMember(11)]
        public int Slideshow_Delay = 5;

        [ProtoMember(12)]
        public bool Photo_Outline;

        [ProtoMember(13)]
        public bool Photo_Shadow;

        [ProtoMember(14)]
        public bool Photo_Matte;

        [ProtoMember(15)]
        public bool Events_Textured_Background;

        [ProtoMember(16)]
        public TitleTextSize TitleTextSize;

        [ProtoMember(17)]
        public bool Folders_ShowNestedContent;

        [ProtoMember(18)]
        public bool Thumbnails_ShowBadges = true;

        [ProtoMember(19)]
        public int PeopleSize = 210;

        [ProtoMember(20)]
        public ThumbnailLayoutMode LayoutMode;
    }

    [ProtoContract]
    public class Settings_Timeline
    {

        [ProtoMember(1)]
        public DateTime FirstBar;

        [ProtoMember(2)]
        public int Scale = 1;

        [ProtoMember(3)]
        public int ViewMode;
    }

    [ProtoContract]
    public class Settings_Tracking
    {

        /// <summary>
        /// Starts true on a new instance, while DoTracking starts false.
        /// </summary>
        [ProtoMember(1)]
        public bool UserConfirmed = true;

        [ProtoMember(2)]
        public bool DoTracking;

        [ProtoMember(3)]
        public List<Settings_Tracking_Folder> TrackedFolders = new List<Settings_Tracking_Folder>();
    }

    [ProtoContract]
    public class Settings_Tracking_Folder
    {

        [ProtoMember(1)]
        public string Path;

        [ProtoMember(2)]
        public TrackingFolder_Option TrackOption;

        [ProtoMember(3)]
        public DateTime DateAdded;

        /// <summary>
        /// Converting an instance to a string gives its folder path, or null when Path is null.
        /// </summary>
        public override string ToString()
        {
            return Path;
        }
    }

    [ProtoContract]
    public class Settings_TreePanel
    {
        [ProtoMember(1)]
        public int Width;

        /// <summary>
        /// GetMonthsCount turns this value into a number.
        /// </summary>
        [ProtoMember(3)]
        public RecentNodeType LastNodeType = RecentNodeType.Last3Months;

        [ProtoMember(4)]
        public bool ShowNode_Last = true;

        [ProtoMember(5)]
        public bool ShowNode_Duplicates = true;

        [ProtoMember(6)]
        public bool ShowNode_WEB = true;

        [ProtoMember(7)]
        public bool RecentIsCollapsed;

        [ProtoMember(8)]
        public bool MediaTypesIsCollapsed;
        // The interface text size of the appearance page (ucSettings_Appearance).
        [ProtoMember(9)]
        public int UIFontSize;

        [ProtoMember(10)]
        public bool ShowTimeline = true;

        [ProtoMember(11)]
        public bool ShowRecent = true;

        [ProtoMember(12)]
        public bool ShowMediaTypes = true;

        [ProtoMember(2)]
        public bool Show_Numbers;

        /// <summary>
        /// No initializer, so a new instance holds null here, and callers have to handle null as
        /// well as an empty list.
        /// </summary>
        [ProtoMember(13)]
        public List<string> ExpandedFolders;

        [ProtoMember(14)]
        public bool LayoutNested = true;

        [ProtoMember(15)]
        public Tree_FoldersCover FoldersCover;

        [ProtoMember(16)]
        public Tree_SortAlbums AlbumsSort;

        [ProtoMember(17)]
        public Tree_SortAlbums FoldersSort;

        [ProtoMember(18)]
        public bool ShowNode_Protected = true;

        /// <summary>
        /// Like ExpandedFolders, this is null on a new instance.
        /// </summary>
        [ProtoMember(19)]
        public List<string> ExpandedKeys;

        /// <summary>
        /// Returns the integer behind LastNodeType, so its meaning as a number of months rests on
        /// the values RecentNodeType assigns.
        /// </summary>
        public int GetMonthsCount()
        {
            return (int)this.LastNodeType;
        }
    }

    [ProtoContract]
    public class Settings_ViewAndSorting
    {

        [ProtoMember(1)]
        public bool Title;

        [ProtoMember(3)]
        public bool EventTitle = true;

        [ProtoMember(4)]
        public bool AlbumsOnCalendar = true;

        [ProtoMember(2)]
        public bool Keywords;

        [ProtoMember(5)]
        public bool HideRemovedFiles;

        [ProtoMember(6)]
        public bool ShowFileExtension = true;

        [ProtoMember(7)]
        public bool Ratings;

        [ProtoMember(8)]
        public bool Timestamp;

        [ProtoMember(9)]
        public bool Description;

        [ProtoMember(10)]
        public bool FaceBoxes = true;

        [ProtoMember(11)]
        public bool FullPeopleNames = true;
    }

    [ProtoContract]
    public class SortFilter
    {

        /// <summary>
        /// Builds a fresh instance on each read, so changing the returned object never alters what
        /// the next read gives. Filter, FilterText and the people and group-sort fields keep their
        /// defaults.
        /// </summary>
        public static SortFilter Empty
        {
            get
            {
                var ii = new SortFilter();
                ii.Ascending = true;
                ii.Sort = SortKind.Title;
                ii.Group = GroupKind.None;
                return ii;
            }
        }

        [ProtoMember(1)]
        public FilterOption Filter;

        [ProtoMember(2)]
        public string FilterText;

        [ProtoMember(3)]
        public SortKind Sort;

        [ProtoMember(4)]
        public GroupKind Group;

        [ProtoMember(5)]
        public bool Ascending = true;

        [ProtoMember(6)]
        public bool People;

        [ProtoMember(7)]
        public PeopleSort PeopleSort;

        [ProtoMember(8)]
        public SortKind GroupSort;

        /// <summary>
        /// Unlike Ascending, this starts false on a new instance.
        /// </summary>
        [ProtoMember(9)]
        public bool GroupAscending;

        /// <summary>
        /// Maps the filter choice to a localized label: FiveStars gives the favorites text, None
        /// the all-items text, and any value not listed falls through to the generic filtered
        /// label.
        /// </summary>
        public string Title
        {
            get
            {
                var ii = string.Empty;
                switch (this.Filter)
                {
                    case FilterOption.Edited:
                        ii = TR.Thumbview.Edited;
                        break;
                    case FilterOption.FiveStars:
                        ii = TR.Tree.Favorites;
                        break;
                    case FilterOption.Photos:
                        ii = TR.Thumbview.Photos;
                        break;
                    case FilterOption.Videos:
                        ii = TR.Thumbview.Videos;
                        break;
                    case FilterOption.None:
                        ii = TR.Thumbview.All_items;
                        break;
                    default:
                        ii = TR.Thumbview.Filtered;
                        break;
                }
                return ii;
            }
        }
    }
}
