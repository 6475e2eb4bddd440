/*
 * Queries pictures through the picture files' creation-date index, by date range or as the set of
 * years that have photos.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static uStorage.DB;
using uStorage.Data;

namespace uStorage.Query {
    public class DateSearch {
        /// <summary>
        /// Both bounds are inclusive. Each matching index entry's keys are object IDs, resolved
        /// through Obj and cast to PictureFile, and files that no longer exist are then removed.
        /// </summary>
        internal List<PictureFile> GetPicturesByDateInterval(DateTime dtBegin, DateTime dtEnd) {
            Instance dbInstance = DB.DBInstance.uInstance;
            var fileInside = from e in dbInstance.PictureFiles.index_CreateDateToPictureFile
                             where
                                              e.Key >= dtBegin &&
                                              e.Key <= dtEnd
                             from x in e.Value
                             select (PictureFile)DB.DBInstance.Executor.Obj(x.Key);
            List<PictureFile> result = InstanceExecutor.Filter_PictureFile_RemoveNonExisted(new List<PictureFile>(fileInside)).ToList();
            return result;
        }

        /// <summary>
        /// Each year among the index's creation dates is returned once.
        /// </summary>
        public List<int> GetYearsWithPhotos() {
            Instance dbInstance = DB.DBInstance.uInstance;
            var r = from e in dbInstance.PictureFiles.index_CreateDateToPictureFile select e.Key.Year;
            return new List<int>(r.Distinct());
        }
    }
}
