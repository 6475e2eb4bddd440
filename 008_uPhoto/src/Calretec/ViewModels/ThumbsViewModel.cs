using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using uPhoto.Controls;
using uStorage.Data;

namespace Calretec.ViewModels
{
    /// <summary>
    /// State of a thumbnail grid view: its thumbnails and groups, what is selected, hovered and
    /// being renamed, the rubber-band rectangle and the drawing switches.
    /// </summary>
    public sealed class ThumbsViewModel
    {
        public ThumbsViewModel()
        {
        }

        /// <summary>
        /// A grid over a browsing state: it shows the state's thumbnails and groups, and its
        /// selection is the state's (DataContext.Selection, what the handlers act on).
        /// </summary>
        public ThumbsViewModel(uCoreServices.uState state)
        {
            Thumbs = state.Thumbs;
            Groups = state.Groups;
            Selection = state.Selection;
        }

        /// <summary>The view that shows this model (set by the view).</summary>
        public object View { get; set; }

        public Calretec.WinUI.ObservableCollectionEx<ThumbInfo> Thumbs { get; set; } = new Calretec.WinUI.ObservableCollectionEx<ThumbInfo>();

        public Calretec.WinUI.ObservableCollectionEx<GroupInfo> Groups { get; set; } = new Calretec.WinUI.ObservableCollectionEx<GroupInfo>();

        public Calretec.WinUI.ObservableCollectionEx<ThumbInfo> Selection { get; } = new Calretec.WinUI.ObservableCollectionEx<ThumbInfo>();

        /// <summary>Thumbnails inside the view at the current scroll offset.</summary>
        public List<ThumbInfo> VisibleThumbs { get; set; } = new List<ThumbInfo>();

        public List<ThumbInfo> VisibleHighlights { get; set; } = new List<ThumbInfo>();

        public ThumbViewMode ControlMode { get; set; }

        public DrawFlags DrawFlags { get; } = new DrawFlags();

        /// <summary>The rubber-band selection rectangle, in view pixels.</summary>
        public Rectangle SelectionRect { get; set; }

        /// <summary>The thumbnail or group whose name is being edited; null when none.</summary>
        public IRenameableItem RenamingThumbnail { get; set; }

        public ThumbInfo HoveredThumb { get; set; }

        /// <summary>The thumbnail a dragged item would be dropped on, when the drop is allowed.</summary>
        public ThumbInfo HoveredOnDragEvent { get; set; }

        /// <summary>The thumbnail kept in place while the thumbnail size changes.</summary>
        public ThumbInfo LockedOnResizeThumbnail { get; set; }

        /// <summary>The thumbnail that stands in for an event (a scan, collage or face cover).</summary>
        public ThumbInfo EventReplacer { get; set; }

        public uCoreServices.Interfaces.IThumbObject EventReplacerObject { get; set; }

        public FacesSelectionMode FacesSelectionMode { get; set; }

        public bool ConfirmingFaces { get; set; }

        /// <summary>The person of the face being named.</summary>
        public Person Person { get; set; }

        /// <summary>Text of the last exception thrown while drawing; a repeat is not logged again.</summary>
        public string LastOnPaintExceptionString { get; set; }

        /// <summary>The group that holds the thumbnail; null when no group does.</summary>
        public GroupInfo GroupOfThumb(ThumbInfo thumb)
        {
            return Groups.FirstOrDefault(group => group.Thumbnails != null && group.Thumbnails.Contains(thumb));
        }

        /// <summary>The first thumbnail in view; null when none is.</summary>
        public ThumbInfo GetFirstVisibleThumbnail()
        {
            return VisibleThumbs.FirstOrDefault();
        }
    }
}
