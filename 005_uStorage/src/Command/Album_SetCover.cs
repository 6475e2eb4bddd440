/*
 * Stores an album and a cover picture by their object IDs and, on Exec, passes both to the
 * executor's thumbnail parent update.
 */
using uStorage.Data;
using System.Collections.Generic;
using System;

namespace uStorage.Command
{
    [Serializable]
    public class Album_SetCover : BaseCommand
    {
        #region Constructor 
        public Album_SetCover(Album target, PictureFile cover) : base(null)
        {
            // The list order is fixed: Exec reads index 0 as the album and index 1 as the cover.
            InputParam = new List<Object> {target.ObjID, cover.ObjID};
        }
        #endregion

        internal override void Exec()
        {
            Executor.Thumbnails_PictureFileParentUpdateWithFile(Album(InputParam[0]),
                                            PictureFile(InputParam[1])
                                            );
        }
    }
}
