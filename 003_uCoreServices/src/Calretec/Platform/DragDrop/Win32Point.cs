/*
 * Integer point used by ShDragImage and IDragSourceHelper.InitializeFromWindow.
 */
namespace Calretec.Platform.DragDrop
{
    public struct Win32Point
    {
        public int x;
        public int y;
    }
}
