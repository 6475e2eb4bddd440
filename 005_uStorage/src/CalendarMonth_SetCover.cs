/*
 * Command that makes a chosen picture the cover of a calendar month album: the constructor records
 * both object ids, and Exec resolves the album, stores the picture id as its cover, flags it as
 * user-chosen and requests its thumbnail again.
 */
using System;
using System.Collections.Generic;

namespace uStorage
{
    public class CalendarMonth_SetCover : uStorage.Command.BaseCommand
    {
        public CalendarMonth_SetCover(Data.Albums.CalendarMonthQueryAlbum target, uStorage.Data.PictureFile cover) : base(null)
        {
            // Ids are stored rather than the objects; Exec resolves them again when it runs.
            InputParam = new List<Object> { target.ObjID, cover.ObjID };
        }

        internal override void Exec()
        {
            var alb = Executor.Obj((int)InputParam[0]);

            // If the id no longer resolves to a month album, nothing changes.
            if (alb is Data.Albums.CalendarMonthQueryAlbum)
            {
                (alb as Data.Albums.CalendarMonthQueryAlbum).thambPicturyFile = PictureFile(InputParam[1]).ObjID;
                (alb as Data.Albums.CalendarMonthQueryAlbum).UserCover = true;
                (alb as Data.Albums.CalendarMonthQueryAlbum).UpdateCoverBitmap = true;
                Executor.Thumbnails_CalendarGet(alb as Data.Albums.CalendarMonthQueryAlbum);
            }
        }

    }
}
