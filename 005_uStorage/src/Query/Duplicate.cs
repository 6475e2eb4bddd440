/*
 * Wraps a list of picture files for the IDuplicateObject interface.
 */
using System.Linq;

namespace uStorage.Query
{
    public struct Duplicate : uCoreServices.Interfaces.IDuplicateObject
    {
        private System.Collections.Generic.List<uStorage.Data.PictureFile> pictureFiles;
        public Duplicate(System.Collections.Generic.List<uStorage.Data.PictureFile> _pictureFiles)
        {
            pictureFiles = _pictureFiles;
        }
        /// <summary>
        /// Returns the wrapped list itself, so changes made through it are seen by every copy of
        /// this struct.
        /// </summary>
        public System.Collections.Generic.List<uStorage.Data.PictureFile> PictureFiles => pictureFiles;
        /// <summary>
        /// Builds a new list on each call; on default(Duplicate) the list is null and Cast throws.
        /// </summary>
        public System.Collections.Generic.List<uCoreServices.Interfaces.IPictureFile> GetFiles() => pictureFiles.Cast<uCoreServices.Interfaces.IPictureFile>().ToList();
    }
}
