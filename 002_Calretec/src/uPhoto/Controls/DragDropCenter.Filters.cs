namespace uPhoto.Controls
{
    using System;
    using uCoreServices.Interfaces;
    using uStorage.Data;
    using uStorage.ViewModel;

    public partial class DragDropCenter
    {
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// Photos: what can be tagged, put in an album or moved to a folder on disk.
            /// </summary>
            internal bool FirstFilter(IThumbObject item)
            {
                return item is PictureFile;
            }

            /// <summary>
            /// Faces, which stand for the photos they were found in.
            /// </summary>
            internal bool SecondFilter(IThumbObject item)
            {
                return item is FaceViewModel;
            }
        }

        /// <summary>
        /// Matches as the file's own "is" tests do, so a derived type (a live album for Album)
        /// counts as its base.
        /// </summary>
        private sealed partial class CountTypeFilter
        {
            internal bool Matches(IThumbObject item)
            {
                return CountType.IsInstanceOfType(item);
            }
        }

        private sealed partial class AnyTypeFilter
        {
            internal bool Matches(IThumbObject item)
            {
                return AnyType.IsInstanceOfType(item);
            }
        }
    }

    /// <summary>
    /// The library tree (uTreeView2): thumbs dropped on its empty space.
    /// </summary>
    public interface ITreeView
    {
    }

    /// <summary>
    /// The main window: files dropped on it are imported.
    /// </summary>
    public interface IMainFrame
    {
    }
}
