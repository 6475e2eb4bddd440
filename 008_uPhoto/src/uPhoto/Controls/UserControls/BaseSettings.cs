namespace uPhoto.Controls.UserControls;

/// <summary>
/// Font settings the designer halves of these user controls read.
/// </summary>
internal static class BaseSettings
{
	/// <summary>The interface font, the same family the other dialogs set (Segoe UI).</summary>
	public static string UiFontName => FontFamilies.SegoeUI;
}
