/*
 * Thumbnail state: None is zero, followed by Hovered, Selected and Exact.
 */
namespace uCoreServices.Enumerations
{
    public enum ThumbState
    {
        None,
        Hovered,
        Selected,
        Exact,
    }
}
