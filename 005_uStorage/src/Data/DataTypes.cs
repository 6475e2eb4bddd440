using System;

namespace uStorage.Data
{
    /// <summary>
    /// Kind of a built-in query album or album set. Stored as a number in the library.
    /// </summary>
    public enum AlbumType
    {
        Camera,
        Tagged,
        Favorites,
        CalendarYear,
        CalendarMonth,
        Last12Months,
        FlickrAlbumsSet,
        SmugMugAlbumsSet
    }

    /// <summary>
    /// Where a face came from.
    /// </summary>
    public enum FaceSource
    {
        Computer,
        User,
        File,
        Xmp,
        Manual,
        Detector
    }

    /// <summary>
    /// Who may see an uploaded photo. The upload dialogs cast the selected index of their privacy
    /// list to it.
    /// </summary>
    public enum FlickrUploadPrivacy
    {
        Public,
        Shared,
        FriendsOnly,
        FamilyOnly,
        PrivateToFriendsAndFamily
    }

    /// <summary>
    /// Size of an uploaded photo. The upload dialogs cast the selected index of their size list
    /// (web, optimized for full screen, actual size) to it, so the names each service reads for
    /// those three entries share their values.
    /// </summary>
    public enum FlickrUploadResize
    {
        Max1024 = 0,
        Standard1024 = Max1024,
        Max2048 = 1,
        Large = Max2048,
        Original = 2,
        AsIs = Original,
        Medium,
        Keep_1600,
        Photo_largeDefault
    }

    /// <summary>
    /// Outcome of the last place look-up of a location.
    /// </summary>
    public enum GeoApiResult
    {
        None,
        Handled,
        NoResults,
        Failed,
        Erased
    }

    /// <summary>
    /// Where the coordinates or the place names of a location came from.
    /// </summary>
    public enum GeoDataSource
    {
        Unknown,
        No,
        File,
        Manual,
        FromApi,
        FromLocalApi
    }

    /// <summary>
    /// Attribute a smart-album condition tests.
    /// </summary>
    public enum SAAttribute
    {
        None,
        Album,
        AnyText,
        Any = AnyText,
        Date,
        DateAdded,
        Description,
        Event,
        Face,
        Filename,
        FilePath,
        Keyword,
        Rating,
        Photo,
        Place,
        Title,
        FileFormat,
        MediaType,
        SharedIn,
        Aperture,
        CameraModel,
        Flash,
        FocalLength,
        ISO,
        Lens,
        ShutterSpeed
    }

    /// <summary>
    /// Operation a smart-album condition applies to its attribute.
    /// </summary>
    public enum SAOperation
    {
        Is,
        IsNot,
        Contains,
        DoesNotContain,
        StartsWith,
        EndsWith,
        GreaterThan,
        LessThan,
        IsAfter,
        IsBefore,
        IsInTheLast,
        IsInTheRange,
        IsEmpty,
        IsInRadius
    }

    /// <summary>
    /// Marks the library objects that InstanceExecutor.Clone can copy.
    /// </summary>
    public interface IDBObjectClonable
    {
    }

    /// <summary>
    /// What changed on disk for a picture since the library last read it.
    /// </summary>
    public class FileChanges
    {
        public bool FileChanged;
        public bool SidecarChanged;

        public bool Any => FileChanged || SidecarChanged;
    }

    /// <summary>
    /// One line of the info panel: a label and its value.
    /// </summary>
    public class InfoPanel_Line
    {
        public string Name;
        public string Value;

        public InfoPanel_Line(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }

    /// <summary>
    /// The keywords line of the info panel.
    /// </summary>
    public class InfoPanel_LineKeywords : InfoPanel_Line
    {
        public InfoPanel_LineKeywords(string name, string value) : base(name, value)
        {
        }
    }

    /// <summary>
    /// Life state of a library object held in memory.
    /// </summary>
    public enum DataState
    {
        Normal,
        Deleted,
        Destroy
    }
}
