/*
 * Groups the legacy application settings, one section class per area: main window, thumbnail
 * viewer, tree panel, info panel, view and sorting, protection, timeline, database, identity,
 * keywords, external editors, image processing, hints and family. None of these classes carries
 * protobuf attributes, unlike the data records in this namespace. Collections start empty.
 * DontAutoStartFacial starts true, and every other bool starts false.
 */
using uCoreServices;
using static uCoreServices.ImportProperty;
using System;
using System.Collections.Generic;

namespace uStorage.Legacy.uStorage1
{
    public class ProjectSettings
    {
        public Settings_MainWindow MainWindow;
        public Settings_ThumbViewer ThumbViewer;
        public Settings_TreePanel TreePanel;
        public Settings_InfoPanel InfoPanel;
        public Settings_ViewAndSorting ViewAndSorting;
        public Settings_Protection Protection;
        public Settings_Timeline Timeline;
        public Settings_DB DB;
        public Settings_Identity Identity;
        public Settings_Keywords Keywords;
        public Settings_ApplicationsToEdit ApplicationsToEdit;
        public Settings_ImageProcessing ImageProcessing;
        public Settings_Hints Hints;
        public Settings_Family Family;
    }

    public class Settings_MainWindow
    {
        /// <summary>
        /// Location and Size are typed object, so any value stored here is boxed and its real type
        /// is known only at run time.
        /// </summary>
        public object Location;
        public object Size;
        public bool FullScreen;
        public bool Maximized;
        public string EmailResizeOptionDefault;
        public string Lang;

        public bool KeywordsPanel;
        public int KeywordsPanelHeight;

        public bool InfoPanel;
    }

    public class Settings_ThumbViewer
    {
        public int EventSize;
        public int EventSpacing;

        public int PictureSize;
        public int PictureSpacing;

        public int Stripe_Height;
        /// <summary>
        /// A byte, so the alpha value is limited to 0 through 255.
        /// </summary>
        public byte Stripe_Alpha;
        public bool Stripe_Visibility;

        public bool SquareGrid;

        /// <summary>
        /// A byte from 0 to 255, while PhotoBackgroundIntensity below is an int, so the two
        /// intensities are not bounded alike.
        /// </summary>
        public byte BackgroundIntensity;

        public int PhotoBackgroundIntensity;

        public int Slideshow_Delay;

        public bool Photo_Outline;
        public bool Photo_Shadow;
        public bool Photo_Matte;

        public bool Events_Textured_Background;

        public TitleTextSize TitleTextSize;

        public bool Folders_ShowNestedContent;

        public bool Thumbnails_ShowBadges;

        public int PeopleSize;
    }

    public class Settings_TreePanel
    {
        public int Width;

        public bool Show_Numbers;

        public RecentNodeType LastNodeType;

        public bool ShowNode_Last;
        public bool ShowNode_Duplicates;
        public bool ShowNode_WEB;

        public bool RecentIsCollapsed;
        public bool MediaTypesIsCollapsed;

        public int UIFontSize;

        public bool ShowTimeline;
        public bool ShowRecent;

        public bool ShowMediaTypes;

        public bool LayoutNested;

        public Tree_FoldersCover FoldersCover;
        public Tree_SortAlbums AlbumsSort;

        /// <summary>
        /// Reuses Tree_SortAlbums, so folders and albums draw on the same set of sort choices.
        /// </summary>
        public Tree_SortAlbums FoldersSort;

        /// <summary>
        /// Starts empty, so folders can be added to a new Settings_TreePanel without a null check.
        /// </summary>
        public List<string> ExpandedFolders = new();
    }
    public class Settings_InfoPanel
    {
        public int Height;
        public int Width;

        public bool LCD;

        public bool Basic;
        public bool Faces;
        public bool Keywords;
        public bool Metadata;
        public bool AppearsIn;

        /// <summary>
        /// A free-form string; nothing here checks that it is a valid date format.
        /// </summary>
        public string DateFormat;
    }
    public class Settings_Timeline
    {
        public DateTime FirstBar;
        public int Scale;
        public int ViewMode;
    }
    public class Settings_ViewAndSorting
    {
        public bool Title;
        public bool Keywords;
        public bool EventTitle;
        public bool AlbumsOnCalendar;

        public bool HideRemovedFiles;
        public bool ShowFileExtension;
        public bool Ratings;
        public bool Timestamp;
        public bool Description;
        public bool FaceBoxes;
        public bool FullPeopleNames;
    }
    public class Settings_Protection
    {
        public bool UnlockedSafes;
    }

    public class Settings_Keywords
    {
        public bool HideSuggestions;
    }

    public class Settings_DB
    {
        public bool AutomaticUpdates;
        /// <summary>
        /// SplitImportProperty is reached through the static import of uCoreServices.ImportProperty
        /// at the top of the file.
        /// </summary>
        public SplitImportProperty EventSplitType;

        /// <summary>
        /// Typed object like the window Location and Size, so its concrete type is known only at
        /// run time.
        /// </summary>
        public object LastOpenedEvent;
        public string LastImportPath;

        public string SymmetricKey;

        /// <summary>
        /// MemoryCacheAmount
        /// </summary>
        public long MemoryCacheAmount;

        public string LocalPhotoStorePath;

        public Import_SkipSmallImages Import_SkipSmallImages;

        public Import_SkipDuplicatesFromMemoryCard Import_SkipDuplicatesFromMemoryCard;

        public Import_DoNotCopyFromNetworkShares Import_DoNotCopyFromNetworkShares;

        public Import_DoNotCreateNewEventsOnAutoImport Import_DoNotCreateNewEventsOnAutoImport;

        public string LastExportPath;

        public string LastLiveAlbumPath;
    }
    public class Settings_Identity
    {
        /// <summary>
        /// The four Guid fields hold Guid.Empty until assigned.
        /// </summary>
        public Guid Parameter1;
        public Guid Parameter2;
        public Guid Parameter3;
        public Guid Parameter4;
        public string ConnectionIdentifier;
        public int RCount;
        public DateTime Created;
    }

    public class Settings_ApplicationsToEdit
    {
        public bool HideDefaultPrograms;
        public List<string> ApplicationPaths = new();
        /// <summary>
        /// Maps one string key to one string value, so assigning the same key again replaces the
        /// earlier value.
        /// </summary>
        public Dictionary<string, string> DefaultEditProgram = new();
    }
    public class Settings_ImageProcessing
    {
        public bool RAWFullDecode;
        public bool AddPersonNameToKeywords;
        /// <summary>
        /// An int level; the remarks on MetaData_IPTC say terms already set are weighed against
        /// ProposalsLevel rather than overwritten.
        /// </summary>
        public int ProposalsLevel;

        /// <summary>
        /// Starts true, unlike every other bool in these settings classes, which start false.
        /// </summary>
        public bool DontAutoStartFacial = true;
    }
    public class Settings_Hints
    {
        public bool Hint01_Userguide;
        public bool Hint02_DontAskForRAWExtensionsOnStart;
    }
    public class Settings_Family
    {
        public HolidayFilter HolidayFilter;
    }
}
