/*
 * On first use it records whether the OS is NT 6.0 or later and whether a feature is supported.
 * The feature flag stays false when it can't be detected or the detection throws.
 */
using System;
using System.Windows.Forms;
using uCoreServices;
using uCoreServices.Logger;
using uStorage;

internal static partial class OsCapabilities
{
	private static readonly bool isVistaOrLater;

	private static readonly bool isFeatureSupported;

	static OsCapabilities()
	{
		OperatingSystem oSVersion = Environment.OSVersion;
		isVistaOrLater = oSVersion.Platform == PlatformID.Win32NT && oSVersion.Version >= new Version(6, 0);
		if (CanDetectFeature())
		{
			try
			{
				bool flag = DetectFeature(oSVersion);
				isFeatureSupported = flag;
			}
			catch
			{
				isFeatureSupported = false;
			}
		}
	}
}
