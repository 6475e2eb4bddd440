/*
 * Sharing target of an event, with explicit values where None is zero.
 */
namespace uCoreServices
{
    public enum SharedEvent_Type
    {
        None = 0,
        Email = 1,
        GooglePhotos = 2,
        Flickr = 3
    }
}
