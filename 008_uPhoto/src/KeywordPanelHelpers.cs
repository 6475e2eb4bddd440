using System;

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
	internal static void InitKeywordPanel()
	{
		if (KeywordPanel == null)
		{
			KeywordPanel = new Calretec.WinUI.Keywords.KeywordPanelView();
			Calretec.BusinessLogic.Messages.Instance.Observe<Calretec.BusinessLogic.KeywordAddKeywords>().Subscribe(message => AddKeywords(message.text));
		}
		KeywordPanel.SetKeywords(uStorage.DB.DBInstance.Executor.GetKeywords());
		KeywordPanel.Visibility = uCoreServices.Settings.ProjectSettings.MainWindow.KeywordsPanel ? Microsoft.UI.Xaml.Visibility.Visible : Microsoft.UI.Xaml.Visibility.Collapsed;
		Calretec.Models.ApplicationModel.CurrentModel.MainShell.SetKeywordsPanel(KeywordPanel);
	}

	/// <summary>
	/// A keyword added in the panel (KeywordAddKeywords) goes onto the selected photos and is
	/// written into their files, as captions are (Action_SetCaptions).
	/// </summary>
	internal static void AddKeywords(string text)
	{
		var pictures = ActionHandlers.ConvertToPictureFileList(uCoreServices.DataContext.Instance.Selection, false);
		if (pictures.Count == 0)
			return;
		foreach (var picture in pictures)
			uStorage.DB.DBInstance.ExecCommand(new uStorage.Command.AddKeywordsToPictureFile(picture, text));
		uCoreServices.Jobs.JobManager.Instance.Start(new PictureGroupingJob(uPhoto.TR.Jobs.Adding_keyword, pictures, GraphicProcessor.MetadataFields.Keywords, pictures.Count > 1));
		KeywordPanel.SetKeywords(uStorage.DB.DBInstance.Executor.GetKeywords());
	}
}
