/*
 * Pairs a string field named guid with a RegistryKey.
 */
using Microsoft.Win32;

namespace uPhoto
{
	public class WICCodecKey
	{
		public string guid;

		public RegistryKey key;
	}
}
