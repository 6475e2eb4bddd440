/*
 * SmugMug implementation of the uploader interface. UploadPhoto hands the file to the SmugMug task
 * performer, records each result under its image URI and wraps it in a remote photo. The other
 * members return fixed values, do nothing or throw.
 */
using System;
using System.Collections.Generic;
using Calretec.BusinessLogic.FlickrAPI;
using Smugger;
using uCoreServices;
using uStorage;
using uStorage.Data;

internal sealed partial class SmugMugUploadApi : IUploaderAPI
{
	private WebAccountSmugmug _account;
	private Dictionary<string, object> _uploads;
	private DateTime _expiryTime;
	private string _nodeToken;
	/// <summary>
	/// Initializes a new instance of the <see cref="SmugMugUploadApi" /> class.
	/// </summary>
	public SmugMugUploadApi(WebAccountSmugmug account)
	{
		_account = account;
		// Initialize runs before _uploads is created, so the dictionary is still null during that
		// call.
		Initialize();
		_uploads = new Dictionary<string, object>();
	}

	public object GetPhotoSetInfo(string photosetId)
	{
		throw new ArgumentException("Photoset ID " + photosetId + " not found.");
	}

	public IEnumerable<IPhotoInfo> GetPhotoSetPhotos(string photosetId)
	{
		return null;
	}

	public IRemotePhoto PhotosGetInfo(string photoId)
	{
		return null;
	}

	public bool RemovePhoto(string photoId)
	{
		return false;
	}

	public IRemotePhoto UploadPhoto(PictureFile file, FlickrUploadPrivacy privacy, FlickrUploadResize resize, string albumUriToken, string albumTitle = null)
	{
		// albumUriToken is not forwarded; null goes in its place and albumTitle is passed on.
		var imageUpload = Calretec.BusinessLogic.TaskScheduler.SmugMugTaskPerformer.UploadPictureToSmugMug(file, privacy, resize, null, albumTitle);
		if (imageUpload != null)
		{
			// The guard stops Add from throwing when the same image URI comes back twice; the
			// first entry is kept.
			if (!_uploads.ContainsKey(imageUpload.ImageUri))
				_uploads.Add(imageUpload.ImageUri, imageUpload);
			SmugglerRemotePhoto photo = new SmugglerRemotePhoto();
			photo.Upload = imageUpload;
			return photo;
		}
		// A null upload result still yields a photo object, just with no Upload set.
		return new SmugglerRemotePhoto();
	}

	public bool DownloadPhoto(string photoId, string localFile)
	{
		return false;
	}

	public void PhotosetsAddPhoto(string photosetId, string photoId)
	{
	}

}
