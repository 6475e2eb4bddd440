/*
 * Abstractions over a remote photo service, working in string photo and set ids. IUploaderAPI
 * returns IRemotePhoto metadata from lookups and uploads, lists set members as IPhotoInfo ids, and
 * reports download and removal outcomes as a bool. UploadPhoto takes album_id as optional,
 * defaulting to null.
 */
using System;
using System.Collections.Generic;

namespace Calretec.BusinessLogic.FlickrAPI
{
    public interface IRemotePhoto
    {
        String Title { get; }
        DateTime DateLastUpdated { get; }
        string Filename { get; }
        string PhotoId { get; }
        DateTime DateUploaded { get; }
        Int64 Size{ get; }
    }

    public interface IUploaderAPI
    {
        object GetPhotoSetInfo(string photoset_id);
        IEnumerable<IPhotoInfo> GetPhotoSetPhotos(string photoset_id);
        IRemotePhoto PhotosGetInfo(string photo_id);
        bool DownloadPhoto(string path, string photo_id);
        bool RemovePhoto(string photo_id);
        IRemotePhoto UploadPhoto(uStorage.Data.PictureFile file, uStorage.Data.FlickrUploadPrivacy privacy, uStorage.Data.FlickrUploadResize resize, string photo_id, string album_id=null);
        void PhotosetsAddPhoto(string photo_id, string album_id);
    }

    public interface IPhotoInfo
    {
        string PhotoId { get; }

    }


}
