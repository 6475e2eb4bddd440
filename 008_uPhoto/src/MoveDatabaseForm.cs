sealed partial class MoveDatabaseForm : Calretec.UI.FormTR
{
	private delegate void ProgressHandler(int value);
	/// <summary>
	/// The constructor assigns this static field, so it points to the most recently created form
	/// and outlives that form unless it is cleared.
	/// </summary>
	public static MoveDatabaseForm Instance;
	private int progressValue;
	/// <summary>
	/// Declared beside progressValue, and both start at zero.
	/// </summary>
	private int progressMaximum;
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Label messageLabel;
	private System.Windows.Forms.Label locationLabel;
	private System.Windows.Forms.ProgressBar progressBar;

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}

		base.Dispose(disposing);
	}
}
