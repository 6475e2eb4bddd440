sealed partial class FeedbackForm : Calretec.UI.FormTR, uPhoto.Controls.ITranslate
{
	/// <summary>
	/// Any method that takes two strings and returns one can be stored in textCombiner.
	/// </summary>
	public delegate string TextCombiner(string first, string second);

	/// <summary>
	/// This field is null until assigned, and invoking it before then throws.
	/// </summary>
	private TextCombiner textCombiner;
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.TextBox feedbackTextBox;
	private System.Windows.Forms.Button sendButton;
	private System.Windows.Forms.Button closeButton;
	private System.Windows.Forms.Label emailLabel;
	private System.Windows.Forms.TextBox emailTextBox;

	protected override void OnLoad(System.EventArgs e)
	{
		// Call base
		base.OnLoad(e);
	}

	/// <summary>
	/// The designer container is freed only on explicit disposal and only when it was created. Base
	/// disposal follows in every case.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}

		base.Dispose(disposing);
	}
}
