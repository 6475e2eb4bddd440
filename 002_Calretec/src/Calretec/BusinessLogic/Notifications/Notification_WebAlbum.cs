/*
 * Web album upload notifications: progress with Left and Total counts, a status text and a
 * Marqueue flag, and completion with NeedUIRefresh.
 */
using uCoreServices;
using uStorage.Data;

namespace Calretec.BusinessLogic.Notifications
{
    public class Notification_WebAlbumUploading : NotificationBase
    {
        public int Left;
        public int Total;
        public string Status;
        public bool Marqueue;
        public WebAlbum Album;
    }

    public class Notification_WebAlbumUploadComplete : NotificationBase
    {
        public WebAlbum Album;
        public bool NeedUIRefresh;
    }
}
