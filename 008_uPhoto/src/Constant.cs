/// <summary>Formats the program writes values in.</summary>
internal static class Constant
{
    internal static class GuidFormat
    {
        /// <summary>32 digits without hyphens (Guid format "N").</summary>
        internal const string None = "N";
    }
}
