namespace GraphicProcessor
{
    using System;
    using System.Runtime.InteropServices;
    using MS.WindowsAPICodePack.Internal;

    /// <summary>
    /// The shell's IShellItem, as far as the copy command uses it: BindToHandler is its first
    /// method, so the vtable slot matches.
    /// </summary>
    [ComImport]
    [Guid("43826d1e-e718-42ee-bc55-a1e261c37bfe")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IShellItemEx
    {
        [PreserveSig]
        HResult BindToHandler(IntPtr pbc, ref Guid bhid, ref Guid riid, ref IntPtr ppv);
    }
}
