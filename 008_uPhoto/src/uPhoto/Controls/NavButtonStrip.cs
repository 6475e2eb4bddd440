/*
 * Two enums whose zero, default member in each is None.
 */
namespace uPhoto.Controls
{
    public enum ButtonEdge
    {
        None,
        Left,
        Right,
        Both
    }

    public enum ScrollBarClick
    {
        None,
        Begin,
        End
    }
}
