/*
 * Thumbnail grid layout: default, square cells or line flow.
 */
namespace uCoreServices
{
    public enum ThumbnailLayoutMode
    {
        Default,
        Squared,
        LineFlow
    }
}
