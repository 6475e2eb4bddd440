/*
 * Records an event and a cover picture by ObjID; Exec turns them back into objects for the
 * executor's thumbnail parent update.
 */
using uStorage.Data;
using System;
using System.Collections.Generic;


namespace uStorage.Command
{
    [Serializable]
    public class Event_SetCover : BaseCommand
    {
        public Event_SetCover(Event target, PictureFile cover) : base(null)
        {
            InputParam = new List<Object> { target.ObjID, cover.ObjID };
        }

        internal override void Exec()
        {
            // InputParam[0] must be the event ID and [1] the picture ID, matching the constructor.
            Executor.Thumbnails_PictureFileParentUpdateWithFile(Event(InputParam[0]),
                                                    PictureFile(InputParam[1])
                                                    );
        }
    }
}
