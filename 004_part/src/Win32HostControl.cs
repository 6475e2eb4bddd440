#pragma warning disable 1591

using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.Graphics.Gdi;
using Windows.Win32.UI.WindowsAndMessaging;

/// <summary>
/// Hosts a <see cref="global::Microsoft.UI.Xaml.Hosting.DesktopWindowXamlSource"/> inside a WPF tree by creating a child Win32 HWND
/// and attaching a WinUI 3 desktop island to it.
/// </summary>
public sealed partial class Win32HostControl : global::System.Windows.Interop.HwndHost
{
    private const int WM_PAINT = 0x000F;
    private const int WM_ERASEBKGND = 0x0014;

    private global::Microsoft.UI.Xaml.Hosting.DesktopWindowXamlSource source;

    [global::System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "FillRect")]
    private static extern int FillRect(global::System.IntPtr hdc, ref RECT rc, global::System.IntPtr hbr);

    [global::System.Runtime.InteropServices.DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
    private static extern bool DeleteObject(global::System.IntPtr obj);
    private nint hwndChild = nint.Zero;

    public Win32HostControl()
    {
    }

    /// <summary>
    /// The color used to fill the host window when it paints, stored as a BGR COLORREF.
    /// </summary>

    internal static uint backgroundColor = (uint)(0x00 | 0xFF << 8 | 0xFF << 16);

    protected override unsafe global::System.Runtime.InteropServices.HandleRef BuildWindowCore(global::System.Runtime.InteropServices.HandleRef parent)
    {
        // Create the Win32 child that will host the WinUI 3 island, parented to the incoming WPF HWND.
        hwndChild = (nint)PInvoke.CreateWindowEx(0, @"Static", string.Empty, WINDOW_STYLE.WS_VISIBLE | WINDOW_STYLE.WS_CHILD, 0, 0, 100, 100, new HWND(parent.Handle), null, PInvoke.GetModuleHandle((string)null), null);

        source = new global::Microsoft.UI.Xaml.Hosting.DesktopWindowXamlSource();
        source.Initialize(global::Microsoft.UI.Win32Interop.GetWindowIdFromWindow(hwndChild));

        FireResizeMessages(hwndChild, null);
        return new global::System.Runtime.InteropServices.HandleRef(this, hwndChild);
    }

    protected override void DestroyWindowCore(global::System.Runtime.InteropServices.HandleRef hwnd)
    {
        source?.Dispose();
        source = null;

        if (hwndChild != nint.Zero)
        {
            PInvoke.DestroyWindow(new HWND(hwndChild));
            hwndChild = nint.Zero;
        }
    }

    protected override nint WndProc(nint hwnd, int msg, nint wParam, nint lParam, ref bool handled)
    {
        if (msg == WM_ERASEBKGND)
        {
            FireResizeMessages(hwnd, new HDC(wParam));
            handled = true;
            return 1;
        }

        if (msg == WM_PAINT)
        {
            HDC hdc = PInvoke.BeginPaint(new HWND(hwnd), out PAINTSTRUCT paint);

            if (hdc != HDC.Null)
            {
                RECT updateRect = paint.rcPaint;
                HBRUSH brush = PInvoke.CreateSolidBrush(new COLORREF(backgroundColor));
                FillRect((nint)hdc, ref updateRect, (nint)brush);
                PInvoke.DeleteObject((HGDIOBJ)brush);
            }

            PInvoke.EndPaint(new HWND(hwnd), in paint);
        }

        return base.WndProc(hwnd, msg, wParam, lParam, ref handled);
    }
}
