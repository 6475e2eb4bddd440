/*
 * Adapts a FlickrNet Photo to IPhotoInfo by forwarding its PhotoId, so photo must be assigned
 * before PhotoId is read.
 */
using FlickrNet;
namespace Calretec.BusinessLogic.FlickrAPI
{
    public class FlickrPhotoProxy : IPhotoInfo
    {
        public Photo photo;

        public string PhotoId => photo.PhotoId;
    }
}
