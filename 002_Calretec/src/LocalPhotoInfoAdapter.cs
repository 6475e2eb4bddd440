using System;
using Calretec.BusinessLogic.FlickrAPI;

/// <summary>
/// Exposes a locally known media item as a remote photo. This class cannot be inherited.
/// </summary>
internal sealed class LocalPhotoInfoAdapter : IRemotePhoto
{
	public MediaItem info;
	public string PhotoId => info.Id;
	public string Title => info.filename;
	/// <summary>
	/// Drops the millisecond part, then converts to UTC. For example, 12:00:05.250 becomes 12:00:05
	/// before conversion.
	/// </summary>
	public DateTime DateLastUpdated => info.LoadedAt.AddMilliseconds(-info.LoadedAt.Millisecond).ToUniversalTime();
	public DateTime DateUploaded => info.CachedAt.AddMilliseconds(-info.CachedAt.Millisecond).ToUniversalTime();
	/// <summary>
	/// Concatenating with "" gives an empty string when filename is null.
	/// </summary>
	public string Filename => info.filename + "";
	public long Size => 0L;
}
