/*
 * Notifications raised during background event import: one for an added picture with its target
 * album and event, and one each for an updated or added Event.
 */
using uCoreServices;
using uStorage.Data;

namespace Calretec.BusinessLogic.Notifications
{
    public class Notification_BackgroundEventsImport_PictureAdded : NotificationBase
    {
        public Album TargetAlbum;
        public Event TargetEvent;
        public PictureFile File;
    }

    public class Notification_BackgroundEventsImport_EventUpdated : NotificationBase
    {
        public Event Event;
    }

    public class  Notification_BackgroundEventsImport_EventAdded: NotificationBase
    {
        public Event Event;
    }

    
}
