/*
 * A safe that can report whether it is opened and whether it is visible.
 */
namespace uCoreServices.Interfaces
{
    public interface ISafe
    {
        bool IsOpened();
        bool IsVisible();
    }
}
