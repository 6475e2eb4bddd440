/*
 * Notification carrying the Album that was updated, derived from NotificationBase.
 */
using uStorage.Data;

namespace Calretec.BusinessLogic.Notifications
{
    public class Notification_AlbumUpdated : NotificationBase
    {
        public Album Album;
    }
}
