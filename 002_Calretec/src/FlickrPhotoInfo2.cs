/*
 * Adapts a FlickrNet Photo to IPhotoInfo by reading PhotoId from the wrapped Photo.
 */
using FlickrNet;
using Calretec.BusinessLogic.FlickrAPI;

internal sealed class FlickrPhotoInfo2 : IPhotoInfo
{
    public Photo Photo;

    public string PhotoId => Photo.PhotoId;
}
