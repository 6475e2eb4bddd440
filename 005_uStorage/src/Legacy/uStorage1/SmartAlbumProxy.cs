/*
 * Places a SmartAlbum under PictureFileParent through its Album field.
 */
namespace uStorage.Legacy.uStorage1
{
    public class SmartAlbumProxy : PictureFileParent
    {
        public SmartAlbum Album;
    }
}
