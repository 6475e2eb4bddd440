using System.Globalization;

/// <summary>
/// Hidden-string helper: the program keeps its own strings hidden behind numeric ids. This
/// returns the id as text and decodes nothing.
/// </summary>
internal static class StringDecoder
{
    public static string abk(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }

    public static string Decode(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }
}

/// <summary>
/// Hidden-string helper for the shell commands: returns the id as text and decodes nothing.
/// </summary>
internal static class k
{
    public static string gi(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }
}

/// <summary>
/// Hidden-string helper for the analytics platform names: returns the id as text and decodes
/// nothing.
/// </summary>
internal static class PlatformNames
{
    public static string kj(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }
}
