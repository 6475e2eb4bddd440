/*
 * COM binding to the shell drag-image helper, which sets the image shown while the given data
 * object is dragged, either from a bitmap or from a window.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Calretec.Platform.DragDrop
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("DE5BF786-477A-11D2-839D-00C04FD918D0")]
    [ComVisible(true)]
    public interface IDragSourceHelper
    {
        void InitializeFromBitmap([In] [MarshalAs(UnmanagedType.Struct)] ref ShDragImage dragImage, [In] [MarshalAs(UnmanagedType.Interface)] IDataObject dataObject);

        void InitializeFromWindow([In] IntPtr hwnd, [In] ref Win32Point pt, [In] [MarshalAs(UnmanagedType.Interface)] IDataObject dataObject);
    }
}
