/*
 * Gives each way of splitting imported photos into events its own class. Each class pairs one
 * SplitImportProperty value, set in its constructor, with the translated text that ToString
 * returns for lists to display.
 */
using uPhoto;
using static uCoreServices.ImportProperty;

namespace uCoreServices.SelectionItems
{
    /// <summary>
    /// The choices of how imported photos are split into events, as the settings page and the
    /// import options list them; each shows its translated name.
    /// </summary>
    public class EventSplit_Base
    {
        /// <summary>
        /// Only the subclass constructors set this field, so a plain EventSplit_Base keeps the
        /// enum's default value.
        /// </summary>
        public SplitImportProperty EventSplitType;
    }

    public class EventSplit_Day : EventSplit_Base
    {
        public EventSplit_Day()
        {
            EventSplitType = SplitImportProperty.Day;
        }

        public override string ToString()
        {
            // The text is read from TR on each call, so a list showing the item follows the
            // current language.
            return TR.Import.One_event_per_day;
        }
    }

    public class EventSplit_Week : EventSplit_Base
    {
        public EventSplit_Week()
        {
            EventSplitType = SplitImportProperty.Week;
        }

        public override string ToString()
        {
            return TR.Import.One_event_per_week;
        }
    }

    public class EventSplit_Gap_2 : EventSplit_Base
    {
        public EventSplit_Gap_2()
        {
            EventSplitType = SplitImportProperty.Gap_2;
        }

        public override string ToString()
        {
            return TR.Import.Two__hour_gaps;
        }
    }

    public class EventSplit_Gap_8 : EventSplit_Base
    {
        public EventSplit_Gap_8()
        {
            EventSplitType = SplitImportProperty.Gap_8;
        }

        public override string ToString()
        {
            return TR.Import.Eight__hour_gaps;
        }
    }

    public class EventSplit_Folder : EventSplit_Base
    {
        public EventSplit_Folder()
        {
            EventSplitType = SplitImportProperty.Folder;
        }

        public override string ToString()
        {
            return TR.Import.One_event_per_folder;
        }
    }

    public class EventSplit_NoEvents : EventSplit_Base
    {
        public EventSplit_NoEvents()
        {
            EventSplitType = SplitImportProperty.NoEvents;
        }

        public override string ToString()
        {
            return TR.Import.No_events;
        }
    }
}
