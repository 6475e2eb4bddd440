using System.Windows.Interop;

namespace uPhoto.Controls
{
    /// <summary>
    /// Describes the additional visual effects have been applied to thumb picture
    /// Supported effects are "Border", "Merge" and "Label"
    /// </summary>
    public class DynamicEffect
    {
        /// <summary>
        /// Each border carries its own width, colors and stroke settings.
        /// </summary>
        public BorderEffect Border_1;
        public BorderEffect Border_2;

        public bool MergeEffect;

        public GLGDIPlus.BlendingValues Blending;

        public bool TaggedIcon;

        /// <summary>
        /// Photo is Protected
        /// </summary>
        public bool ProtectedIcon;

        public FavoriteEffect Favorite;
    }


    /// <summary>
    /// NotApplicable is the zero value, so an unset Favorite shows no favorite state.
    /// </summary>
    public enum FavoriteEffect
    {
        NotApplicable,
        No,
        Yes
    }

    public class BorderEffect
    {
        public int Width;
        public System.Drawing.Color ForeColor;

        public bool OutlineDraw;
        public int Inflate;

        public bool OnBackground;

        public int Rounded;

        public System.Drawing.Color BackColor;

        public int StrokeWidth;
    }

    /// <summary>
    /// On copy brick from an event, on frames selection we render additional effects, for instance border or label
    /// </summary>
    public enum LabelsEffect
    {
        /// <summary>
        /// The values are powers of two, so they combine bitwise. For example, Left | Right is
        /// 0x03.
        /// </summary>
        No = 0,
        /// <summary>
        /// Uses when copying brick from event
        /// </summary>
        Left = 0x01,
        /// <summary>
        /// Uses when copying brick from event
        /// </summary>
        Right = 0x02,
        /// <summary>
        /// Uses when on frames selection on in full screen mode
        /// </summary>
        Center = 0x04,
        /// <summary>
        /// Uses when rendering filmstrip. 
        /// </summary>
        All = 0x08
    }

    public class LabelEffect
    {
        /// <summary>
        /// This can hold several LabelsEffect bits at once; test each bit with a mask.
        /// </summary>
        public LabelsEffect Visibility;

        public string Left;
        public System.Drawing.Color LeftColor;

        public string Right;
        public System.Drawing.Color RightColor;

        public string Center;
        public string Duration;
        public bool SymbolsFont;
        public System.Drawing.Color CenterColor;
    }

    /// <summary>
    /// Aspect by default is FillFrame
    /// </summary>
    public enum RenderResizeEffect
    {
        /// <summary>
        /// Normal is the zero value, so FillFrame takes effect only when set explicitly.
        /// </summary>
        Normal,
        Squared,
        PhotoInsideEvent,
        FillFrame
    }


    public enum ZoomCommand
    {
        ActualSize, FitToWindow, ZoomIn, ZoomOut
    }


    public enum ImageViewMode
    {
        SingleImage, Slideshow
    }

    public enum FacesSelectionMode
    {
        None, Cluster, Person, Face, PersonToFace, NeedToConfirm, SingleStack
    }

    /// <summary>
    /// Exposes the stored object behind the item being renamed.
    /// </summary>
    public interface IRenameableItem
    {
        uCoreServices.Interfaces.IThumbObject GetDBObject { get; }
    }

    /// <summary>
    /// Each name pairs a drag source with its drop target, and Null means there is no target.
    /// </summary>
    public enum Drag
    {
        None,
        AlbumFolder_Folder,
        AlbumFolder_Trash,
        Thumbs_Trash,
        Pics_Tagged,
        Pics_FirstPath,
        AlbumsFolders_Folder,
        FirstPath_FirstPath,
        Pics_Album,
        Pics_Null,
        Events_Event,
        Events_Album,
        Albums_Album,
        Files_Null,
        WorkOn,
        WorkWith,
        CreateCover
    }


} // the end of the namespace
