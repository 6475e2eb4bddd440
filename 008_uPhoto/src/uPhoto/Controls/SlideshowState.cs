/*
 * Three slideshow states; None is zero, so unset fields read None.
 */
namespace uPhoto.Controls
{

    public enum SlideshowState
    {
        None,
        Running,
        Paused
    }

}
