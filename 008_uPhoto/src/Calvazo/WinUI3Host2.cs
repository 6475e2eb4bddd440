using System;
using System.Windows.Interop;
using System.Runtime.InteropServices;

using Microsoft.UI.Xaml.Hosting;

namespace Calvazo;

public class WinUI3Host2 : HwndHost
{
	private const uint WS_CHILD = 0x40000000;

	private const uint WS_VISIBLE = 0x10000000;

	// Hosts WinUI3 XAML content inside a WPF element.
	private DesktopWindowXamlSource? _xamlSource = null;

	private IntPtr m_hwnd = (IntPtr)IntPtr.Zero;

	// Gets the desktop window XAML source.
	public DesktopWindowXamlSource? XamlSource => @_xamlSource;

	protected override HandleRef BuildWindowCore(HandleRef hwndParent)
	{
		// Create a child window to host the WinUI3 XAML content.
		m_hwnd = CreateWindowEx(
			0,
			"STATIC",
			string.Empty,
			WS_CHILD | WS_VISIBLE,
			0,
			0,
			100,
			100,
			hwndParent.Handle,
			IntPtr.Zero,
			GetModuleHandle(null),
			IntPtr.Zero
		);

		// Initialize the DesktopWindowXamlSource
		_xamlSource = new DesktopWindowXamlSource();
		// The XAML source is tied to the Win32 child window by its WindowId, so the window must
		// exist before Initialize is called.
		var windowId = Microsoft.UI.Win32Interop.GetWindowIdFromWindow(m_hwnd);
		_xamlSource.Initialize(windowId);

		return new HandleRef(this, m_hwnd);
	}

	protected override void DestroyWindowCore(HandleRef hwnd)
	{
		// The XAML source is disposed and its reference dropped before the child window it was bound
		// to is destroyed.
		_xamlSource?.Dispose();
		_xamlSource = null;
		if (m_hwnd != IntPtr.Zero)
		{
			DestroyWindow(m_hwnd);
			m_hwnd = IntPtr.Zero;
		}
	}

	[DllImport("user32.dll", EntryPoint = "CreateWindowExW", CharSet = CharSet.Unicode, SetLastError = true)]
	private static extern IntPtr CreateWindowEx(uint dwExStyle, string lpClassName, string lpWindowName, uint dwStyle, int x, int y, int nWidth, int nHeight, IntPtr hWndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lpParam);

	[DllImport("kernel32.dll", EntryPoint = "GetModuleHandleW", CharSet = CharSet.Unicode, SetLastError = true)]
	private static extern IntPtr GetModuleHandle(string? lpModuleName);

	[DllImport("user32.dll", SetLastError = true)]
	[return: MarshalAs(UnmanagedType.Bool)]
	private static extern bool DestroyWindow(IntPtr hWnd);
}
