/*
 * Opens the Windows share UI for a desktop window by passing the window handle to
 * DataTransferManagerInterop.ShowShareUIForWindow. A COM interop interface and its interface id
 * are also declared here. Its GetForWindow takes a window handle and an interface id by reference
 * and returns the DataTransferManager tied to that window.
 */
using System;
using System.Runtime.InteropServices;
using Windows.ApplicationModel.DataTransfer;
namespace Calretec.Platform.Windows
{
    public static class DataTransferManagerHelper
    {
        /// <summary>
        /// Interface id that a caller passes by reference as riid to GetForWindow to request the
        /// DataTransferManager interface.
        /// </summary>
        static readonly Guid IID_IDataTransferManager = new Guid(0xa5caee9b, 0x8708, 0x49d1, 0x8d, 0x36, 0x67, 0xd2, 0x5a, 0x8d, 0xa0, 0x0c);

        /// <summary>
        /// Must be implemented to enable DataTransferManager when an app is hosted in a desktop window.
        /// </summary>
        [ComImport]
        [Guid("3A3DCD6C-3EAB-43DC-BCDE-45671CE800C8")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        interface IDataTransferManagerInterOp
        {
            /// <summary>
            /// With InterfaceIsIUnknown, methods are bound by their declared order in the vtable,
            /// so GetForWindow must stay first and ShowShareUIForWindow second.
            /// </summary>
            DataTransferManager GetForWindow([In] IntPtr appWindow, [In] ref Guid riid);

            void ShowShareUIForWindow(IntPtr appWindow);
        }

        public static void ShowShareUIForWindow(IntPtr hwnd)
        {
            DataTransferManagerInterop.ShowShareUIForWindow(hwnd);
        }
    }
}
