/*
 * Adapts a FlickrNet client to IUploaderAPI for one WebAccountFlickr, signing calls with that
 * account's OAuth token and secret. Each method forwards to the client or to FlickrTaskPerformer
 * helpers, then wraps results in FlickrPhotoAdapter or FlickrPhotoInfo2, so FlickrUpdater sees
 * only IRemotePhoto and IPhotoInfo.
 */
using FlickrNet;
using uStorage.Data;
using Calretec.BusinessLogic.TaskScheduler.FlickrTaskPerformer;
using System.Collections.Generic;
using System.Linq;
namespace Calretec.BusinessLogic.FlickrAPI;

public class FlickrAPI : IUploaderAPI
{
    /// <summary>
    /// There is one client per account, so every call below runs as the account passed to the
    /// constructor.
    /// </summary>
    private Flickr flickr;
    private WebAccountFlickr account;

    public FlickrAPI(WebAccountFlickr account)
    {
        this.account = account;
        flickr = new Flickr(LookupKeys.LookupKey1, LookupKeys.LookupKey2);
        flickr.OAuthAccessToken = account.Token;
        flickr.OAuthAccessTokenSecret = account.TokenSecret;
    }

    public object GetPhotoSetInfo(string photoset_id)
    {
        var result = flickr.PhotosetsGetInfo(photoset_id);    
        return result;
    }

    public IEnumerable<IPhotoInfo> GetPhotoSetPhotos(string photoset_id)
    {
        // Select is deferred, so each enumeration by the caller builds fresh FlickrPhotoInfo2
        // wrappers over this copied list.
        var result = flickr.PhotosetsGetPhotos(photoset_id).ToList();
        return result.Select(p => new FlickrPhotoInfo2 { Photo = p });
    }

    public IRemotePhoto PhotosGetInfo(string photo_id)
    {
        var result = new FlickrPhotoAdapter();
        result.Info = flickr.PhotosGetInfo(photo_id);
        return result;
    }

    public bool DownloadPhoto(string path, string photo_id)
    {
        // Downloading, deleting and uploading go through FlickrTaskPerformer with this
        // authenticated client.
        return FlickrTaskPerformer.DownloadPhoto(path, photo_id, flickr);
    }

    public bool RemovePhoto(string photo_id)
    {
        return FlickrTaskPerformer.DeletePhoto(photo_id, flickr);
    }

    public IRemotePhoto UploadPhoto(PictureFile file, FlickrUploadPrivacy privacy, FlickrUploadResize resize, string photo_id, string album_id = null)
    {
        var result = new FlickrPhotoAdapter();
        result.Info = FlickrTaskPerformer.UploadPicture(file, privacy, resize, flickr, photo_id);
        return result;
    }

    public void PhotosetsAddPhoto(string photo_id, string album_id)
    {
        // FlickrNet takes the set id first, the reverse of this method's parameter order.
        flickr.PhotosetsAddPhoto(album_id, photo_id);
    }
}
