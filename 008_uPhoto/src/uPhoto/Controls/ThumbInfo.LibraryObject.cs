using uStorage;
using uStorage.Data;

namespace uPhoto.Controls
{
    // Members of the thumbnail the 008 handlers read.
    public partial class ThumbInfo
    {
        /// <summary>The photo the thumbnail shows, or null for anything else.</summary>
        public PictureFile PictureFile => DBObject as PictureFile;

        /// <summary>
        /// The thumbnail's object is still in the library (not deleted since the screen was filled);
        /// objects the library does not keep (folders of the disk, faces) count as present.
        /// </summary>
        public bool NotDeleted => DBObject != null && (DBObject is not DbBase || DB.DBInstance.Executor.ObjectNullable(DBObject.ObjID) != null);
    }
}
