/*
 * COM declaration of the OLE drop-target interface, which gets DragEnter, repeated DragOver, then
 * either DragLeave or DragDrop while something is dragged over a window.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Calretec.Platform.Shell
{
    [ComImport]
    [Guid("00000122-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDropTarget
    {
        /// <summary>
        /// PreserveSig returns the HRESULT as the int result instead of throwing, and pdwEffect
        /// carries the allowed effects in and the chosen effect out.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int DragEnter(IntPtr pDataObj, ShellAPI.MK grfKeyState, ShellAPI.POINT pt, ref DragDropEffects pdwEffect);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int DragOver(ShellAPI.MK grfKeyState, ShellAPI.POINT pt, ref DragDropEffects pdwEffect);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int DragLeave();

        [MethodImpl(MethodImplOptions.PreserveSig)]
        int DragDrop(IntPtr pDataObj, ShellAPI.MK grfKeyState, ShellAPI.POINT pt, ref DragDropEffects pdwEffect);
    }
}
