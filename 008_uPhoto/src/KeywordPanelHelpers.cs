sealed class KeywordPanelHelpers
{
	/// <summary>
	/// Static, so a single panel reference is shared across the app; it is null until assigned.
	/// </summary>
	internal static Calretec.WinUI.Keywords.KeywordPanelView KeywordPanel;
}
