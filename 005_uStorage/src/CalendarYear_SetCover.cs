/*
 * Command that makes a chosen picture the cover of a calendar year album: the constructor records
 * both object ids, and Exec resolves the album, stores the picture id as its cover, flags it as
 * user-chosen and requests its thumbnail again.
 */
using System;
using System.Collections.Generic;

namespace uStorage
{
    public class CalendarYear_SetCover : uStorage.Command.BaseCommand
    {
        public CalendarYear_SetCover(Data.Albums.CalendarYearQueryAlbum target, uStorage.Data.PictureFile cover) : base(null)
        {
            // Ids are stored rather than the objects; Exec resolves them again when it runs.
            InputParam = new List<Object> { target.ObjID, cover.ObjID };
        }

        internal override void Exec()
        {
            var alb = Executor.Obj((int)InputParam[0]);

            // If the id no longer resolves to a year album, nothing changes.
            if (alb is Data.Albums.CalendarYearQueryAlbum)
            {
                (alb as Data.Albums.CalendarYearQueryAlbum).thambPicturyFile = PictureFile(InputParam[1]).ObjID;
                (alb as Data.Albums.CalendarYearQueryAlbum).UserCover = true;
                (alb as Data.Albums.CalendarYearQueryAlbum).UpdateCoverBitmap = true;
                Executor.Thumbnails_CalendarGet(alb as Data.Albums.CalendarYearQueryAlbum);
            }
        }
    }
}
