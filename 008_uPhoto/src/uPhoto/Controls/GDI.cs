using System;

namespace Calretec.Platform.Win
{
	/// <summary>
	/// Screen metrics, read through the monitor calls EnvironmentHelper declares.
	/// </summary>
	public static class GDI
	{
		/// <summary>
		/// The horizontal DPI of the primary screen (96 at 100 %); 0 when it can't be read.
		/// </summary>
		public static float GetDPI()
		{
			IntPtr monitor = EnvironmentHelper.MonitorFromWindow(IntPtr.Zero, EnvironmentHelper.MONITOR_DEFAULTTOPRIMARY);
			return EnvironmentHelper.GetDpiForMonitor(monitor, EnvironmentHelper.Monitor_DPI_Type.MDT_Effective_DPI, out uint dpiX, out _) == 0 ? dpiX : 0;
		}
	}
}
