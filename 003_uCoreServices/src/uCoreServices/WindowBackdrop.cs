/*
 * Window background material: Acrylic, Mica or a solid fill.
 */
namespace uCoreServices
{
    public enum WindowBackdrop
    {
        Acrylic,
        Mica,
        Solid
    }
}
