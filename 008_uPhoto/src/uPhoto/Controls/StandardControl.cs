/*
 * Button states and move directions; defaults are None and Forward.
 */
namespace uPhoto.Controls
{
    public enum WButtonState
    {
        None,
        Pressed,
        Down
    }

    public enum MoveToPosition
    {
        Forward,
        Backward,
        Home,
        End
    }
}
