using uPhoto.Controls;

// The application font GroupedButton swaps on displays scaled above 100% (AppFont -> AppFontWarp),
// as FontFamilies.SegoeUISemibold does: the real semibold at 100%, Segoe UI at any other scale;
// and the text fonts of ThumbviewSortControl.
internal static partial class FontNames
{
	internal static string AppFont => FontFamilies.SegoeUISemiboldReal;

	internal static string AppFontWarp => FontFamilies.SegoeUI;

	internal static string Regular => FontFamilies.SegoeUI;

	internal static string Bold => FontFamilies.SegoeUIBold;
}
