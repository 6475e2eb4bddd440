/*
 * Abstract AlbumBase subtype with a protected constructor; SmartAlbumProxy derives from it.
 */
namespace uStorage.Legacy.uStorage1
{
    public abstract class PictureFileParent : AlbumBase
    {
        protected PictureFileParent()
        { }
    }
}
