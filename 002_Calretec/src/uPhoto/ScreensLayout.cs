/*
 * Enums for info panel type, screen layout and window layout, each numbered implicitly from 0.
 */
namespace uPhoto
{
    public enum InfoPanelType : int
    {
        None, Info
    } 

    public enum ScreensLayout : int
    {
        Thumbnails, Import, Calendar, Duplicates, Protected, Wellcome, Store, MemoryCard, Faces, FacesSelector, Places, Family, Other, Within, Keywords
    }

    public enum WindowLayout : int
    {
        Normal, Maximized, Fullscreen
    } 
}
