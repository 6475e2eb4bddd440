/*
 * Notifications about a LiveAlbum: a general update, an added picture with its
 * ImportTaskMiniProgress counts, and removal of a list of pictures, each carrying the album.
 */
using System;
using System.Collections.Generic;
using uCoreServices;
using uStorage.Data;
using Calretec.BusinessLogic.FileImporter;

namespace Calretec.BusinessLogic.Notifications
{
    public class Notification_LiveAlbumUpdated : NotificationBase
    {
        public LiveAlbum Album;

    }

    public class Notification_LiveAlbum_PictureAdded: NotificationBase
    {
        public LiveAlbum Album;
        public ImportTaskMiniProgress Progress;
    }

    public class Notification_LiveAlbum_PicturesRemoved : NotificationBase
    {
        public LiveAlbum Album;
        public List<PictureFile> Pictures;
    }

}
