/*
 * Adapts a Smugger ImageUpload to IRemotePhoto. PhotoId is the upload's ImageUri, and the other
 * members return fixed values: empty strings, zero size and DateTime.MaxValue dates.
 */
using System;
using Calretec.BusinessLogic.FlickrAPI;
using Smugger;

internal sealed class SmugglerRemotePhoto : IRemotePhoto
{
    public ImageUpload Upload;

    public string PhotoId => Upload.ImageUri;

    public string Title => string.Empty;

    public DateTime DateLastUpdated => DateTime.MaxValue;

    public DateTime DateUploaded => DateTime.MaxValue;

    public string Filename => string.Empty;

    public long Size => 0L;
}
