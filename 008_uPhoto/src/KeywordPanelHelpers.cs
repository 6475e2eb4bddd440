sealed class KeywordPanelHelpers
{
	/// <summary>
	/// Static, so a single panel reference is shared across the app; it is null until assigned.
	/// </summary>
	internal static Calretec.WinUI.Keywords.KeywordPanelView KeywordPanel;

	/// <summary>
	/// Builds the keywords panel once, filled with the library's keywords and shown as the
	/// settings say.
	/// </summary>
	internal static void hvv()
	{
		KeywordPanel ??= new Calretec.WinUI.Keywords.KeywordPanelView();
		KeywordPanel.SetKeywords(uStorage.DB.DBInstance.Executor.GetKeywords());
		KeywordPanel.Visibility = uCoreServices.Settings.ProjectSettings.MainWindow.KeywordsPanel ? Microsoft.UI.Xaml.Visibility.Visible : Microsoft.UI.Xaml.Visibility.Collapsed;
		Calretec.Models.ApplicationModel.CurrentModel.MainShell?.SetKeywordsPanel(KeywordPanel);
	}
}
