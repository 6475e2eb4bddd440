/*
 * Describes a drag image: its bitmap, size, cursor offset and color key.
 */
using System;

namespace Calretec.Platform.DragDrop
{
    public struct ShDragImage
    {
        public Win32Size   sizeDragImage;
        public Win32Point  ptOffset;
        public IntPtr      hbmpDragImage;
        public int         crColorKey;
    }
}
