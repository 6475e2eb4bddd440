/*
 * Declares a LiveAlbum subtype that adds no fields or behavior.
 */
namespace uStorage.Legacy.uStorage1
{
    public class CameraRollAlbum : LiveAlbum
    {
        public CameraRollAlbum()
        {

        }
    }
}
