/*
 * Commands that manage events: adding them to sets, rebuilding covers and dates, converting,
 * merging, splitting, and moving photos between events. Most constructors store event and file
 * ids, and Exec resolves them through the Event and Convert_IdTo helpers. Date recalculation and
 * thumbnail checks go to Executor, while set membership and parent links go through
 * Executor.Logic.
 */
using System.Collections.Generic;
using uCoreServices.Interfaces;
using uStorage.Data;

namespace uStorage.Command
{
    public class Event_AddToDefaultSet : BaseCommand
    {
        /// <summary>
        /// Passes the event to the base constructor as TargetObject, so no id is stored and Exec
        /// uses the original reference.
        /// </summary>
        public Event_AddToDefaultSet(Event target) : base(target) { }
        internal override void Exec()
        {
            Executor.Logic.EventSet_AddEvent(TargetObject as Event, Executor.EventsSet);
        }
    }

    public class Event_AddToSet : BaseCommand
    {
        public Event_AddToSet(Event target, EventSet set) : base(null)
        {
            InputParam = new List<object>() { target.ObjID, set.ObjID };
        }

        internal override void Exec()
        {

            Executor.Logic.EventSet_AddEvent((Event)Event(InputParam[0]), (EventSet)Executor.Obj((int)InputParam[1]));
        }
    }


    public class Event_CheckAndMakeThumbnail : CommandWithReturnValue<bool>
    {
        public Event_CheckAndMakeThumbnail(Event target) : base(null)
        {
            InputParam = new List<object>() { target.ObjID };
        }

        internal override void Exec()
        {
            // Returns whatever Thumbnails_EventCoverAndDates reports for the event;
            // Event_CheckAllCovers below discards that result for each event.
            returnValue = Executor.Thumbnails_EventCoverAndDates(Event(InputParam[0]));
        }
    }

    public class Event_CheckAllCovers : BaseCommand
    {
        public Event_CheckAllCovers() : base(null){ }

        internal override void Exec()
        {
            // Walks every event of the default set and rebuilds covers and dates one event at a
            // time.
            foreach (var e in Executor.EventSet_Events(Executor.EventsSet))
            {
                Executor.Thumbnails_EventCoverAndDates(e);
            }
        }
    }

    public class Event_ForceUpdateThumbnail : BaseCommand
    {
        public Event_ForceUpdateThumbnail(Event target) : base(null)
        { InputParam = new List<object>() { target.ObjID }; }

        internal override void Exec()
        {
            Executor.Thumbnails_EventUpdate(Event(InputParam[0]));
        }
    }

    public class Event_Convert : BaseCommand
    {
        public Event_Convert(Event source, Album targetAlbum) : base(null)
        { InputParam = new List<object> { source.ObjID, targetAlbum.objID }; }

        internal override void Exec()
        {
            // Both ids are resolved only now, so the event and the album must still exist when the
            // command runs.
            Executor.ConvertEvent(Event(InputParam[0]), Album(InputParam[1]));
        }
    }

    public class Event_Merge : BaseCommand
    {
        public Event_Merge(Event target, List<Event> sourceEvents) : base(null)
        {
            InputParam = new List<object>() { target.ObjID, Convert_ObjectsToId(sourceEvents) };
        }

        internal override void Exec()
        {
            Executor.MergeEvent(Event(InputParam[0]), Convert_IdToEvents((List<int>) InputParam[1]));
        }
    }

    public class Event_MovePhotosInto : BaseCommand
    {
        public Event_MovePhotosInto(Event target, List<PictureFile> photos) : base(null)
        {
            InputParam = new List<object>() { target.ObjID, Convert_ObjectsToId(photos) };
        }

        internal override void Exec()
        {
            // For each photo, every Event parent is unlinked and has its dates recalculated, the
            // file's tag is cleared, and the file is registered with the target event; parents
            // that are not events stay linked.
            foreach (PictureFile file in Convert_IdToPictureFile((List<int>)InputParam[1]))
            {
                var parents = Executor.PictureFile_GetParents(file);
                foreach (var e in parents)
                {
                    if (e is uStorage.Data.Event)
                    {
                        Executor.Logic.UnregisterParent(new List<PictureFile> { file }, (Event)e);
                        // Each source event is recalculated straight after losing the photo.
                        Executor.Event_RecalcDates((Event)e, null);
                    }
                }

                Executor.PictureFile_SetTag(file, false);


                Executor.Logic.RegisterParent(file, Event(InputParam[0]));
            }

            // The target's dates are recalculated once, after all photos are registered; an empty
            // photo list still triggers this recalculation.
            Executor.Event_RecalcDates(Event(InputParam[0]), null);
        }
    }

    public class Event_RecalcDates : BaseCommand
    {
        public Event_RecalcDates(Event target) : base(null)
        {
            InputParam = new List<object>() { target.ObjID };
        }

        internal override void Exec()
        {
            Executor.Event_RecalcDates(Event(InputParam[0]), null);
        }
    }

    public class Event_Split : CommandWithReturnValue<Event>
    {
        public Event_Split(List<PictureFile> files, string eventName) : base(null)
        {
            InputParam = new List<object>() { Convert_ObjectsToId(files), eventName };
        }

        internal override void Exec()
        {
            // Returns the event that SplitEvent produces for the given files and name.
            returnValue = Executor.SplitEvent(Convert_IdToPictureFile((List < int >) InputParam[0]), 
                InputParam[1] as string);
        }
    }
}
