using uCoreServices.Enumerations;
using uPhoto;

// Read by ShellActions.Action_SmugmugImages: the formats the program shows are those
// BasicConstant.SupportedFormats lists.
internal static class BinaryFormatExtensions
{
    extension(BinaryFormat format)
    {
        internal bool IsSupportedByGUI => BasicConstant.SupportedFormats.ContainsKey(format);
    }
}
