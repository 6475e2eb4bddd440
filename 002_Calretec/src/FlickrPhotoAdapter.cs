using System;
using FlickrNet;
using Calretec.BusinessLogic.FlickrAPI;
using uCoreServices;

/// <summary>
/// Provides base functionality for a photo that is remotely stored. This class cannot be inherited.
/// </summary>
internal sealed class FlickrPhotoAdapter : IRemotePhoto
{
	/// <summary>
	/// Must be set before any member below is read, since they all read through it.
	/// </summary>
	public PhotoInfo Info;
	public string PhotoId => Info.PhotoId;
	public string Title => Info.Title;
	public DateTime DateLastUpdated => Info.DateLastUpdated;
	public DateTime DateUploaded => Info.DateUploaded;
	/// <summary>
	/// Takes the text after the last '/', e.g. ".../a/b.jpg" gives "b.jpg". With no '/', the whole
	/// URL is returned.
	/// </summary>
	public string Filename => Info.OriginalUrl.Substring(Info.OriginalUrl.LastIndexOf('/') + 1, Info.OriginalUrl.Length - Info.OriginalUrl.LastIndexOf('/') - 1);
	public long Size => throw new NotImplementedException();
}
