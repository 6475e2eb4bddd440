/*
 * Holds one shared UTF-8 encoding for this static helper class.
 */
using System.Text;

internal static class Utf8Helpers
{
	private static readonly Encoding encoding = Encoding.UTF8;
}
