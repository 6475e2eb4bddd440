partial class FeedbackForm
{
	/**
	 <summary>FeedbackForm class constructor.</summary>
	*/
	public FeedbackForm()
	{
		InitializeComponent();
	}

	/**
	 <summary>Overrides the FormTR.Translate() method.</summary>
	*/
	public override void Translate()
	{
		Text = uPhoto.TR.frmFeedback.Feedback;
		sendButton.Text = uPhoto.TR.frmFeedback.Send_feedback;
		emailLabel.Text = uPhoto.TR.frmFeedback.Your_email;
		closeButton.Text = uPhoto.TR.Buttons.Close;
	}
}
