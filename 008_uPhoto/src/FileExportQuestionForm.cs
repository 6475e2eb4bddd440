sealed partial class FileExportQuestionForm : Calretec.UI.FormTR
{
	/// <summary>
	/// This is a public field of the form, so the code that shows the dialog can read it
	/// afterwards.
	/// </summary>
	public FileExportChoice Choice;
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Button cancelExportButton;
	private System.Windows.Forms.Label fileExistsLabel;
	private System.Windows.Forms.Label messageLabel;
	private System.Windows.Forms.Button replaceButton;
	private System.Windows.Forms.Button skipButton;
	private System.Windows.Forms.CheckBox applyToOthersCheckBox;
	private System.Windows.Forms.Button keepBothButton;

	/// <summary>
	/// Only an explicit Dispose call with an existing container frees that container. Base disposal
	/// always follows.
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
