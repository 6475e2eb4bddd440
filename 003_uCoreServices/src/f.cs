using System.Globalization;

/// <summary>
/// Hidden-string helper: the program keeps its own strings hidden behind numeric ids. This
/// returns the id as text and decodes nothing.
/// </summary>
internal static class f
{
    public static string bg(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }
}

/// <summary>
/// Hidden-string helper for the platform code: returns the id as text and decodes nothing.
/// </summary>
internal static class ResourceStrings
{
    public static string Get(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }
}
