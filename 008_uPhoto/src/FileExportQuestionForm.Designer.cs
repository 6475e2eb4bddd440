partial class FileExportQuestionForm
{
	/**
	 <summary>FileExportQuestionForm class constructor.</summary>
	 <param name="message">The message text.</param>
	*/
	public FileExportQuestionForm(string message)
	{
		InitializeComponent();

		messageLabel.Text = message;
	}

	/**
	 <summary>Overrides the FormTR.Translate() method.</summary>
	*/
	public override void Translate()
	{
		Text = uPhoto.TR.frmFileExportQuestion.Export_Photos;
		fileExistsLabel.Text = uPhoto.TR.frmFileExportQuestion.There_is_the_file;
		replaceButton.Text = uPhoto.TR.frmFileExportQuestion.Copy_And_Replace;
		skipButton.Text = uPhoto.TR.frmFileExportQuestion.Skip;
		applyToOthersCheckBox.Text = uPhoto.TR.frmFileExportQuestion.Apply_To_Others;
		cancelExportButton.Text = uPhoto.TR.frmFileExportQuestion.Cancel_Export;
		keepBothButton.Text = uPhoto.TR.frmFileExportQuestion.Keep_Both;
	}
}
