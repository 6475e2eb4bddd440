using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

[System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.250+ed8d12c13e.RR")]
internal sealed class SafeNativeHandle2 : SafeHandle
{
    internal SafeNativeHandle2(nint handle, bool ownsHandle = true) : base(INVALID_HANDLE_VALUE, ownsHandle)
    {
        SetHandle(handle);
    }
    private static readonly nint INVALID_HANDLE_VALUE = new nint(-1);
    public override bool IsInvalid => handle.ToInt64() == -1 || handle.ToInt64() == 0;
    protected override bool ReleaseHandle() => (bool)NativeMethods.DeleteObject((NativeHandle2)handle);
}
