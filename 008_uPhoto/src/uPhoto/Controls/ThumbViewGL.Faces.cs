using System;
using System.Collections.Generic;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using uStorage.ViewModel;

namespace uPhoto.Controls
{
    /// <summary>
    /// The face and person edits the thumbnail menus and the rename box end in, each one library
    /// command (the same commands the photo viewer's face boxes use, ViewerFaces.cs).
    /// </summary>
    public partial class ThumbViewGL
    {
        /// <summary>Faces asked for the thumbnails (flagged: true for RequestFaces, false for RequestFacesUnflagged).</summary>
        public event EventHandler<Tuple<List<ThumbInfo>, bool>> OnFacesRequested = delegate { };

        /// <summary>Raised when the view goes into face confirming (ViewModel.ConfirmingFaces turns true).</summary>
        public event EventHandler OnConfirmingFacesStarted = delegate { };

        /// <summary>Merge asked for: the target person and the selected people (the target among them).</summary>
        public event EventHandler<Tuple<Person, List<Person>>> OnPersonsMergeRequested = delegate { };

        /// <summary>Renames a person; allowMerge lets the name join an existing person of that name.</summary>
        private void RenamePerson(Person person, string name, bool allowMerge)
        {
            DB.DBInstance.ExecCommand(new Faces_RenamePerson(person, name, allowMerge));
        }

        /// <summary>Takes the name suggested for the face (Confirm "name"?).</summary>
        private void ConfirmFace(ThumbInfo thumb)
        {
            if (thumb?.DBObject is FaceViewModel face)
            {
                face.SaveChanges(true);
            }
        }

        /// <summary>"Delete this face from the library": the face is taken off its photo and leaves the view.</summary>
        private void RemoveFromLibraryConfirmed(ThumbInfo thumb)
        {
            if (thumb?.DBObject is FaceViewModel face)
            {
                DB.DBInstance.ExecCommand(new Face_RemoveFromFile(face.Face, face.File));
                RemoveThumb(thumb);
            }
        }

        /// <summary>"Make cover photo" on a face: the face becomes the cover of its person.</summary>
        private void ShowAssignAsCover_Click(object sender, RoutedEventArgs e)
        {
            if ((sender as MenuFlyoutItem)?.Tag is ThumbInfo thumb && thumb.DBObject is FaceViewModel face && face.Person != null)
            {
                DB.DBInstance.ExecCommand(new Faces_PersonSetCover(face.Person, face.Face));
                Refresh();
            }
        }

        /// <summary>"Rename" on a person: the rename box opens on the person the menu was opened for.</summary>
        private void ShowRenamingOptions_RenamePerson_Click(object sender, RoutedEventArgs e)
        {
            BeginPersonRename(cache_about_selection_thumb, false, false);
        }

        /// <summary>"Remove stack" on an unnamed cluster: the cluster is hidden and leaves the view.</summary>
        private void RemoveThisStack_Click(object sender, RoutedEventArgs e)
        {
            if ((sender as MenuFlyoutItem)?.Tag is ThumbInfo thumb && thumb.DBObject is FaceViewModel face)
            {
                DB.DBInstance.ExecCommand(new Face_HideCluster(face));
                RemoveThumb(thumb);
                Refresh();
            }
        }
    }
}
