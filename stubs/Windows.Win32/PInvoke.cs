// Stand-in for the Windows.Win32 declarations that Microsoft.Windows.CsWin32 generates (source-generator
// output, not in the tree): the user32/gdi32/kernel32 calls and types that 004_part/src/Win32HostControl.cs
// (Win32HostControl) uses, declared by hand in the generator's shapes.
using System;
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;
using Windows.Win32.Graphics.Gdi;
using Windows.Win32.UI.WindowsAndMessaging;

namespace Windows.Win32.Foundation
{
    public readonly struct HWND : IEquatable<HWND>
    {
        public readonly IntPtr Value;
        public HWND(IntPtr value) => Value = value;
        public static HWND Null => default;
        public bool IsNull => Value == IntPtr.Zero;
        public static implicit operator IntPtr(HWND value) => value.Value;
        public static explicit operator HWND(IntPtr value) => new HWND(value);
        public static bool operator ==(HWND left, HWND right) => left.Value == right.Value;
        public static bool operator !=(HWND left, HWND right) => !(left == right);
        public bool Equals(HWND other) => Value == other.Value;
        public override bool Equals(object obj) => obj is HWND other && Equals(other);
        public override int GetHashCode() => Value.GetHashCode();
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    public readonly struct COLORREF
    {
        public readonly uint Value;
        public COLORREF(uint value) => Value = value;
    }
}

namespace Windows.Win32.Graphics.Gdi
{
    public readonly struct HDC : IEquatable<HDC>
    {
        public readonly IntPtr Value;
        public HDC(IntPtr value) => Value = value;
        public static HDC Null => default;
        public static implicit operator IntPtr(HDC value) => value.Value;
        public static explicit operator HDC(IntPtr value) => new HDC(value);
        public static bool operator ==(HDC left, HDC right) => left.Value == right.Value;
        public static bool operator !=(HDC left, HDC right) => !(left == right);
        public bool Equals(HDC other) => Value == other.Value;
        public override bool Equals(object obj) => obj is HDC other && Equals(other);
        public override int GetHashCode() => Value.GetHashCode();
    }

    public readonly struct HBRUSH
    {
        public readonly IntPtr Value;
        public HBRUSH(IntPtr value) => Value = value;
        public static implicit operator IntPtr(HBRUSH value) => value.Value;
        public static explicit operator HBRUSH(IntPtr value) => new HBRUSH(value);
        public static implicit operator HGDIOBJ(HBRUSH value) => new HGDIOBJ(value.Value);
    }

    public readonly struct HGDIOBJ
    {
        public readonly IntPtr Value;
        public HGDIOBJ(IntPtr value) => Value = value;
        public static implicit operator IntPtr(HGDIOBJ value) => value.Value;
        public static explicit operator HGDIOBJ(IntPtr value) => new HGDIOBJ(value);
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct PAINTSTRUCT
    {
        public HDC hdc;
        public int fErase;
        public RECT rcPaint;
        public int fRestore;
        public int fIncUpdate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] rgbReserved;
    }
}

namespace Windows.Win32.UI.WindowsAndMessaging
{
    /// <summary>
    /// Only WS_CHILD and WS_VISIBLE are declared, while the CsWin32 enum lists every WS_ window
    /// style.
    /// </summary>
    [Flags]
    public enum WINDOW_STYLE : uint
    {
        WS_CHILD = 0x40000000,
        WS_VISIBLE = 0x10000000,
    }

    /// <summary>
    /// No members are declared, so only 0 or a cast value can be passed, while the CsWin32 enum
    /// carries the WS_EX_ extended styles.
    /// </summary>
    [Flags]
    public enum WINDOW_EX_STYLE : uint
    {
    }
}

namespace Windows.Win32
{
    public static class PInvoke
    {
        [DllImport("user32.dll", EntryPoint = "CreateWindowExW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern unsafe IntPtr CreateWindowExNative(WINDOW_EX_STYLE dwExStyle, string lpClassName, string lpWindowName, WINDOW_STYLE dwStyle, int X, int Y, int nWidth, int nHeight, IntPtr hWndParent, IntPtr hMenu, IntPtr hInstance, void* lpParam);

        public static unsafe HWND CreateWindowEx(WINDOW_EX_STYLE dwExStyle, string lpClassName, string lpWindowName, WINDOW_STYLE dwStyle, int X, int Y, int nWidth, int nHeight, HWND hWndParent, SafeHandle hMenu, SafeHandle hInstance, void* lpParam)
        {
            IntPtr menu = hMenu?.DangerousGetHandle() ?? IntPtr.Zero;
            IntPtr instance = hInstance?.DangerousGetHandle() ?? IntPtr.Zero;
            return new HWND(CreateWindowExNative(dwExStyle, lpClassName, lpWindowName, dwStyle, X, Y, nWidth, nHeight, hWndParent.Value, menu, instance, lpParam));
        }

        [DllImport("kernel32.dll", EntryPoint = "GetModuleHandleW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr GetModuleHandleNative(string lpModuleName);

        public static SafeHandle GetModuleHandle(string lpModuleName) => new ModuleHandle(GetModuleHandleNative(lpModuleName));

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool DestroyWindow(IntPtr hWnd);

        public static bool DestroyWindow(HWND hWnd) => DestroyWindow(hWnd.Value);

        [DllImport("user32.dll", EntryPoint = "BeginPaint")]
        private static extern IntPtr BeginPaintNative(IntPtr hWnd, out PAINTSTRUCT lpPaint);

        public static HDC BeginPaint(HWND hWnd, out PAINTSTRUCT lpPaint) => new HDC(BeginPaintNative(hWnd.Value, out lpPaint));

        [DllImport("user32.dll", EntryPoint = "EndPaint")]
        private static extern bool EndPaintNative(IntPtr hWnd, in PAINTSTRUCT lpPaint);

        public static bool EndPaint(HWND hWnd, in PAINTSTRUCT lpPaint) => EndPaintNative(hWnd.Value, in lpPaint);

        [DllImport("gdi32.dll", EntryPoint = "CreateSolidBrush")]
        private static extern IntPtr CreateSolidBrushNative(uint color);

        public static HBRUSH CreateSolidBrush(COLORREF color) => new HBRUSH(CreateSolidBrushNative(color.Value));

        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        private static extern bool DeleteObjectNative(IntPtr ho);

        public static bool DeleteObject(HGDIOBJ ho) => DeleteObjectNative(ho.Value);

        [DllImport("user32.dll", EntryPoint = "GetClientRect", SetLastError = true)]
        private static extern bool GetClientRectNative(IntPtr hWnd, out RECT lpRect);

        public static bool GetClientRect(HWND hWnd, out RECT lpRect) => GetClientRectNative(hWnd.Value, out lpRect);

        private sealed class ModuleHandle : SafeHandle
        {
            public ModuleHandle(IntPtr handle) : base(IntPtr.Zero, false) => SetHandle(handle);

            public override bool IsInvalid => handle == IntPtr.Zero;

            protected override bool ReleaseHandle() => true;
        }
    }
}
