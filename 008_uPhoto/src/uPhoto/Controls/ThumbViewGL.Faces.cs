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
    }
}
