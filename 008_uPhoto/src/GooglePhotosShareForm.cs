sealed partial class GooglePhotosShareForm : Calretec.UI.FormTR, uPhoto.Controls.ITranslate
{
	/// <summary>
	/// The upload task this form works with. It stays null until assigned.
	/// </summary>
	private uStorage.Data.TaskGoogleShare shareTask;
	/// <summary>
	/// Defaults to false until code sets it.
	/// </summary>
	private bool publishRequested;
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Label headerLabel;
	private System.Windows.Forms.Button publishButton;
	private System.Windows.Forms.Button cancelButton;
	private System.Windows.Forms.Label photoSizeLabel;
	private System.Windows.Forms.Label accountLabel;
	private System.Windows.Forms.ComboBox photoSizeComboBox;
	private System.Windows.Forms.Button changeAccountsButton;
	private System.Windows.Forms.Label albumTitleLabel;
	private System.Windows.Forms.TextBox albumTitleTextBox;
	private System.Windows.Forms.Label formatsLabel;
	private System.Windows.Forms.Label infoLabel;
	private System.Windows.Forms.Label storageLabel;
	private System.Windows.Forms.Label noteLabel;

	/// <summary>
	/// The container is disposed only when disposing is true and the designer created one. The base
	/// call then disposes the form and its child controls.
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
