/*
 * Finds a pictures folder from the registry. It first reads the current user's My Pictures entry
 * under User Shell Folders. If that entry is missing or empty, it falls back to Common Pictures
 * under the machine-wide Shell Folders key. It returns null when either key is missing or the
 * fallback value is empty.
 */
using System;
using Microsoft.Win32;
using System.IO;
using System.Windows.Forms;


namespace uCoreServices
{
	public class CameraRoll
	{
		public CameraRoll() { }

		public static string GetLocation()
		{
			// Basic 
			string cameraRollKeyHive = String.Format("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\User Shell Folders");

			RegistryKey cameraRollKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(cameraRollKeyHive, false);
			if (cameraRollKey == null) return null;

			string cameraRollPath = (string)cameraRollKey.GetValue("My Pictures", String.Empty);
			cameraRollKey.Close();
			
			if (!String.IsNullOrEmpty(cameraRollPath))
				return cameraRollPath;

			// XP 
			cameraRollKeyHive = String.Format("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders");
			cameraRollKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(cameraRollKeyHive, false);
			if (cameraRollKey == null) return null;

			string CommonPictures = (string)cameraRollKey.GetValue("Common Pictures", String.Empty);
			if (String.IsNullOrEmpty(CommonPictures))
				return null;

			// Path.Combine returns CommonPictures unchanged when it is an absolute path. Only a
			// relative value ends up under the user's My Pictures folder.
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), CommonPictures);
		}
	}
}
