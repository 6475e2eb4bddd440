/*
 * Integer width and height, used for a drag image's size.
 */
namespace Calretec.Platform.DragDrop
{
    public struct Win32Size
    {
        public int cx;
        public int cy;
    }
}
