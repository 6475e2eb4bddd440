using uPhoto.Controls;

/// <summary>
/// Font family names by use; each points at the family of the same font in FontFamilies.
/// Partial: other uses add their names in pieces beside this one.
/// </summary>
internal static partial class FontNames
{
	// Icon fonts of the collection icons (IconCatalog).
	internal static string btr => FontFamilies.PhotosFluentIcons;

	internal static string bts => FontFamilies.SegoeFluentIcons;

	internal static string btw => FontFamilies.PaintFluentIcons;

	internal static string btk => FontFamilies.XboxFluentIcons;
}
