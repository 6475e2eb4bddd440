// Hidden-string helper. The program reaches its text through StringLookup.Get/.bu/.ect(int id);
// this helper returns the id as text (its digits) and decodes nothing.
using System.Globalization;

internal static class StringLookup
{
	public static string Get(int id)
	{
		return id.ToString(CultureInfo.InvariantCulture);
	}

	public static string bu(int id)
	{
		return id.ToString(CultureInfo.InvariantCulture);
	}

	public static string ect(int id)
	{
		return id.ToString(CultureInfo.InvariantCulture);
	}
}
