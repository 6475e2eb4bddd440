using System.Collections.Generic;
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;
using uPhoto.Controls;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using uStorage.ViewModel;

namespace Calretec.Models
{
    // Members of the application model the thumbnail grid (ThumbViewGL) reads that ApplicationModel.cs does not hold.
    public partial class ApplicationModel
    {
        /// <summary>Names typed for new people in this session (offered again by the rename box).</summary>
        public List<string> PersonsList = new List<string>();

        /// <summary>Renames library objects from the grid's rename box.</summary>
        public ThumbRenamer Renamer = new ThumbRenamer();

        /// <summary>Faces the user named with an existing person.</summary>
        public ConfirmedFaces ThumbInfoExam0 = new ConfirmedFaces();

        /// <summary>Faces waiting to be moved to the person of the typed name.</summary>
        public KnownFaces KnownThumbExam0 = new KnownFaces();

        /// <summary>Whether an object of the grid may be renamed or inspected.</summary>
        public RenameGate EditGate = new RenameGate();

        public sealed class ThumbRenamer
        {
            /// <summary>Gives the object (album, event, folder, file) the new name.</summary>
            public void RenameFile(IThumbObject obj, string name)
            {
                if (obj is DbPhysical physical && !string.IsNullOrEmpty(name) && name != obj.GetName())
                {
                    DB.DBInstance.ExecCommand(new DbPhysical_SetName(physical, name));
                }
            }
        }

        public sealed class ConfirmedFaces
        {
            /// <summary>The face is marked confirmed under the name.</summary>
            public void InsertToConfirmedCache(ThumbInfo thumb, string name)
            {
                if (thumb.DBObject is FaceViewModel face)
                {
                    face.ConfirmState = ThumbConfirmation.Confirmed;
                }
            }
        }

        public sealed class KnownFaces
        {
            /// <summary>The face is moved to the person of that name (a new person when none has it).</summary>
            public void InsertKnownFaceToQue(ThumbInfo thumb, string name)
            {
                if (thumb.DBObject is FaceViewModel face && !string.IsNullOrEmpty(name))
                {
                    DB.DBInstance.ExecCommand(new PictureFile_RenameFaceToNew(face.Face, name));
                }
            }
        }

        public sealed class RenameGate
        {
            /// <summary>False in a read-only view and for an object no longer in the library.</summary>
            public bool CanEdit(ThumbViewGL view, IThumbObject obj)
            {
                return obj != null && view.ViewModel.ControlMode != ThumbViewMode.ReadOnly && (obj is not DbBase || DB.DBInstance.Executor.ObjectNullable(obj.ObjID) != null);
            }
        }
    }
}
