using System.Globalization;

/// <summary>
/// Hidden-string helpers of the forms: the program keeps its own strings hidden behind numeric
/// ids (or encoded text). Each returns its argument as text and decodes nothing.
/// </summary>
internal static class jx
{
	public static string byw(int id)
	{
		return id.ToString(CultureInfo.InvariantCulture);
	}
}

internal static class ClsLang
{
	public static string byw(int id)
	{
		return id.ToString(CultureInfo.InvariantCulture);
	}
}

internal static class StringTable
{
	public static string Get(int id)
	{
		return id.ToString(CultureInfo.InvariantCulture);
	}
}

internal static class ev
{
	public static string s(string value)
	{
		return value;
	}

	public static string s(string value, string key)
	{
		return value;
	}
}
