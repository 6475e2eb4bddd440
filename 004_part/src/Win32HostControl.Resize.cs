#pragma warning disable 1591

using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.Graphics.Gdi;

public sealed partial class Win32HostControl
{
    /// <summary>
    /// Sizes the WinUI 3 island to the client area of the host window; when a device context is given
    /// (WM_ERASEBKGND), paints the background color into it first.
    /// </summary>
    private void FireResizeMessages(nint hwnd, HDC? hdc)
    {
        PInvoke.GetClientRect(new HWND(hwnd), out RECT rc);

        if (hdc.HasValue && hdc.Value != HDC.Null)
        {
            HBRUSH brush = PInvoke.CreateSolidBrush(new COLORREF(backgroundColor));
            FillRect((nint)hdc.Value, ref rc, (nint)brush);
            PInvoke.DeleteObject((HGDIOBJ)brush);
        }

        source?.SiteBridge?.MoveAndResize(new global::Windows.Graphics.RectInt32(0, 0, rc.right - rc.left, rc.bottom - rc.top));
    }
}
