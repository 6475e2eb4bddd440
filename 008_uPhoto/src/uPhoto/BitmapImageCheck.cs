using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace uPhoto
{
	/// <summary>
	/// Lists the image decoders (WIC codecs) installed on this computer besides the ones Windows
	/// brings itself, e.g. camera RAW or HEIF codecs (developer windows bibaDebug and Form1).
	/// </summary>
	public class BitmapImageCheck
	{
		/// <summary>One installed decoder.</summary>
		public class DecoderInfo
		{
			public string Clsid;

			public string FriendlyName;

			public string Author;

			public string FileExtensions;

			public override string ToString()
			{
				return FriendlyName;
			}
		}

		/// <summary>The WIC category of bitmap decoders (CATID_WICBitmapDecoders).</summary>
		private const string DecodersCategory = "{7ED96837-96F0-4812-B211-F13C24117ED3}";

		/// <summary>The vendor id WIC gives Microsoft's own codecs (GUID_VendorMicrosoft).</summary>
		private const string VendorMicrosoft = "{F0E749CA-EDEF-4589-A73A-EE0E626A2A2B}";

		/// <summary>
		/// The decoders registered under the decoder category whose vendor isn't Microsoft.
		/// </summary>
		public IEnumerable<DecoderInfo> GetAdditionalDecoders()
		{
			foreach (WICCodecKey codec in GetDecoderKeys())
			{
				using (codec.key)
				{
					string vendor = codec.key.GetValue("Vendor") as string;
					if (string.Equals(vendor, VendorMicrosoft, StringComparison.OrdinalIgnoreCase))
					{
						continue;
					}
					yield return new DecoderInfo
					{
						Clsid = codec.guid,
						FriendlyName = codec.key.GetValue("FriendlyName") as string,
						Author = codec.key.GetValue("Author") as string,
						FileExtensions = codec.key.GetValue("FileExtensions") as string
					};
				}
			}
		}

		/// <summary>The CLSID key of each registered decoder.</summary>
		private static List<WICCodecKey> GetDecoderKeys()
		{
			List<WICCodecKey> keys = new List<WICCodecKey>();
			using (RegistryKey instances = Registry.ClassesRoot.OpenSubKey("CLSID\\" + DecodersCategory + "\\Instance"))
			{
				if (instances == null)
				{
					return keys;
				}
				foreach (string name in instances.GetSubKeyNames())
				{
					RegistryKey key = Registry.ClassesRoot.OpenSubKey("CLSID\\" + name);
					if (key != null)
					{
						keys.Add(new WICCodecKey { guid = name, key = key });
					}
				}
			}
			return keys;
		}
	}
}
