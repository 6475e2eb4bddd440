/*
 * Declares the COM interface, by its IID, that returns a DataTransferManager tied to a native
 * window handle, and keeps a separate fixed GUID.
 */
using System;
using System.Runtime.InteropServices;
using Windows.ApplicationModel.DataTransfer;

internal static class DataTransferInterop
{
	private static readonly Guid dataTransferManagerIid = new Guid(0xA5CAEE9B, 0x8708, 0x49D1, 0x8D, 0x36, 0x67, 0xD2, 0x5A, 0x8D, 0xA0, 0x0C);

	[ComImport]
	[Guid("3A3DCD6C-3EAB-43DC-BCDE-45671CE800C8")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	private interface IDataTransferManagerInterop
	{
		/// <summary>
		/// Takes the window as a native handle; riid names the interface to return.
		/// </summary>
		DataTransferManager GetForWindow([In] nint appWindow, [In] ref Guid riid);
		void Attach(nint appWindow);
	}
}
