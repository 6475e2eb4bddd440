using System;
using System.Runtime.InteropServices;

namespace Calretec.Platform.Win
{
	/// <summary>
	/// Screen metrics read through GDI.
	/// </summary>
	public static class GDI
	{
		private const int LOGPIXELSX = 88;

		[DllImport("user32.dll")]
		private static extern IntPtr GetDC(IntPtr hWnd);

		[DllImport("user32.dll")]
		private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		[DllImport("gdi32.dll")]
		private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

		/// <summary>
		/// The horizontal DPI of the screen (96 at 100 %).
		/// </summary>
		public static float GetDPI()
		{
			IntPtr hdc = GetDC(IntPtr.Zero);
			try
			{
				return GetDeviceCaps(hdc, LOGPIXELSX);
			}
			finally
			{
				ReleaseDC(IntPtr.Zero, hdc);
			}
		}
	}
}
