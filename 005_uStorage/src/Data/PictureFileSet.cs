/*
 * Static queries over the database's picture files. GetPictureFiles_NotDeleted walks the
 * picture-to-parent links and keeps files whose parent is still in the element set. It then drops
 * protected and nonexistent files. FilesCount caches that count until ResetCache is called.
 * GetTaggedFiles scans the full file list instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace uStorage.Data
{
    internal static class PictureFileSet
    {
        internal static IEnumerable<PictureFile> GetPictureFiles_NotDeleted()
        {
            IEnumerable<PictureFile> files = DB.DBInstance.uInstance.PictureFiles.linksPictureFiles.Keys
                .Distinct(new Link_PictureFile_To_Parent_EqualityComparer()) // Not doing this will do duplicate checks (too slow)
                .Where(x => DB.DBInstance.uInstance.elements.Contains(DB.DBInstance.Executor.ObjectNullable(x.ParentId)))
                .Select(x => (PictureFile)DB.DBInstance.Executor.Obj(x.FileId));

            files = DB.DBInstance.Executor.Filter_PictureFile_RemoveProtected(files);
            files = InstanceExecutor.Filter_PictureFile_RemoveNonExisted(files);
            return files;
        }
        private static List<PictureFile> GetPictureFiles()
        {
            return DB.DBInstance.uInstance.Files.ToList();
        }
        public static List<PictureFile> GetTaggedFiles()
        {
            List<PictureFile> files = GetPictureFiles();
            var filter = files.Where(p => p.Tagged == true);
            return filter.ToList();
        }

        static Boolean IsCounted = false;
        /// <summary>
        /// -1 only marks the unset state; FilesCount reads this value only after IsCounted is true.
        /// </summary>
        static Int32 FilesCount_Cached = -1;
        
        public static Int32 FilesCount
        {
            get
            {
                if (IsCounted == false)
                {
                    // Enumerates the lazy query once; later changes are not reflected until
                    // ResetCache clears the flag.
                    FilesCount_Cached = GetPictureFiles_NotDeleted().Count();
                    IsCounted = true;
                }
                return FilesCount_Cached;
            }
        }

        internal static void ResetCache()
        {
            IsCounted = false;
            FilesCount_Cached = -1;
        }
    }
}
