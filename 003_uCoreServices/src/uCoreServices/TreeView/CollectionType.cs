using System.Collections.Generic;

namespace uCoreServices.TreeView
{
    /// <summary>
    /// Typy kolekcí podle originál TypeTreeView enum
    /// </summary>
    public enum CollectionType
    {
        /// <summary>
        /// None is the zero value, so a default means no collection type.
        /// </summary>
        None,
        Events,                   // Collection of Events
        Photos,                   // Collection of Photos
        Faces,                    // Collection of Faces / People Info
        Places,                   // Collection of Places / Geographic Locations Info

        LastEvent,                // Collection of Last Accessed Events
        LastYear,                 // Collection of Last Accessed Years
        LastImport,               // Collection of Last Import

        /// <summary>
        /// Flagged holds tagged photos and Trash holds deleted photos.
        /// </summary>
        Flagged,                  // Tagged Photos
        Trash,                    // Deleted Photos

        /// <summary>
        /// Device, iPad, iPhone, Camera and Phone are device sources rather than catalog
        /// collections.
        /// </summary>
        Device,                   // Device folder iPad / Android
        Folder,                   // On Disk Folder
        Album,                    // List of Events in Software Catalog
        SmartAlbum,               // Formulated query in the software Catalog
        SmartAlbumBlue,           // Formulated query in the software Catalog
        FlickrAlbum,              // List of Events in the target publish platform
        GoogleAlbum,              // List of Events in The target publish platform
        Duplicates,               // List of Duplicated Pictures in the Catalog
        Timeline,                 // Tree Folder organized by Date Picture Captured
        /// <summary>
        /// Covers folders, albums, events, persons and time periods under hide and time-limit
        /// restrictions.
        /// </summary>
        Protected,                // Folder / Album / Event / Person / Time Period afected by NapHideFeatureStatus and NapTimeLimitFeatureStatus
        Calendar,                 // Calendar Date node
        LiveAlbum,                // List of Events in the target publish platform
        iPad,                     // Apple tablet from "File Explorer"
        iPhone,                   // Apple phone from "File Explorer"
        Camera,                   // Generic Camera from "File Explorer"
        Phone,                    // Generic Phone from "File Explorer"
        /// <summary>
        /// Virtual folder variants differ by source: plain virtual, NAS mapped, or a local drive
        /// mapped at software start.
        /// </summary>
        VirtualFolder,            // Virtual Folder Node
        VirtualFolderNAS,         // NAS folder mapped into virtual one
        VirtualFolderDrive,       // Real-time Local Connected Drive mapped into the virtual folder at software start

        /// <summary>
        /// These entries are dynamic smart albums built from picture properties.
        /// </summary>
        HDR,                      // New - Dynamic/Smart Album
        Panoramas,                // New - Dynamic/Smart Album
        Portrait,                 // New - Dynamic/Smart Album
        Videos,                   // New - Dynamic/Smart Album
        Selfies,                  // New - Dynamic/Smart Album
        Screenshots,              // New - Dynamic/Smart Album
        LongExposure,             // New - Dynamic/Smart Album
        Instagram, 		  // New - Dynamic/Smart Album

        Favorites,                // important Events, nodes, persons
        SmugMugAlbum,             // List of Events for SmugMug

        /// <summary>
        /// OpenedFolder is a temporary node, and Albums is placed as the first node.
        /// </summary>
        OpenedFolder,             // In the software, the opened database folder in Tree -> Folder view. (Temporary Node)
        Albums,                   // In the software Tree View -> Folders / Person / Events, the collection of the Albums / Trips / Sets. (FirstNode)

        Editor,                   // New - Editor ApstractGroups
        RAW,
        ImportProgress,

        // Album tree, folder tree and counter kinds of the library (uStorage).
        AlbumDir,
        AlbumDir_Root,
        Album_BuiltIn_Last12M,
        Album_SmartBuiltIn,
        AllFiles,
        File,
        FolderRoot,
        FolderUnc,
        Safes,
        MediaType_Selfie,
        MediaType_Instagram,
        MediaType_Exposure,
        MediaType_Pano,
        MediaType_Pano2,
        MediaType_iphone,
        MediaType_iphonefront_1,
        MediaType_Video,
        MediaType_HEIC,
        Channel,
        Graph,
        Image,
        MapArea,
        MediaLibrary,
        MediaTrail,
        Monument,
        Movie,
        MP3,
        Music,
        MusicVideos,
        Party,
        PhotoAlbum,

        // Drives and portable devices of the folders view.
        Drive,
        Gadget,
        AppleiPod,

        // Collection kinds of the icon catalog (IconCatalog) with no other member of the same meaning.
        Backup,
        Email,
        YearCollection,
        MonthCollection,
        MonthSummary,
        DayCollection,
        CountryCollection,
        CityCollection,
        LocationCollection,
        WeekCollection,
        InternetComputer,
        ConnectedComputer,
        Computer,
        RemoteComputer,
        UsbStorage,
        Year,
        Month,
        Week,
        Today,
        Weekday,
        PlacesCountry,
        Country,
        CountryState,
        State,
        City,
        Rating,
    }
}
