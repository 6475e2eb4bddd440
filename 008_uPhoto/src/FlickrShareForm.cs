/*
 * Form for publishing photos to Flickr, with an account, a set name, who can view the photos and a
 * photo size. Translate sets the captions in the current UI language and rebuilds the photo-size
 * choices, so it can run again after the language changes.
 */
using System.Windows.Forms;
using Calretec.UI;
using uPhoto;

internal sealed partial class FlickrShareForm : FormTR, ITranslate
{
	private uStorage.Data.TaskFlickrShare shareTask;

	private bool loaded;

	private System.ComponentModel.IContainer components;

	private Label accountLabel;

	private Label viewableByLabel;

	private Button publishButton;

	private Button cancelButton;

	private Label photoSizeLabel;

	private Label accountNameLabel;

	private ComboBox viewableByComboBox;

	private ComboBox photoSizeComboBox;

	private Button changeAccountsButton;

	private Label setNameLabel;

	private TextBox setNameTextBox;

	private Label infoLabel;

	private Label rawWarningLabel;

	public FlickrShareForm()
	{
		InitializeComponent();
	}

	public override void Translate()
	{
		setNameLabel.Text = TR.SharePhotos.Set_name;
		viewableByLabel.Text = TR.SharePhotos.Photos_viewable_by;
		photoSizeLabel.Text = TR.SharePhotos.Photo_size;
		rawWarningLabel.Text = TR.SharePhotos.Flickr_does_not_support_upload_of_RAW;
		cancelButton.Text = TR.Buttons.Cancel;
		changeAccountsButton.Text = TR.Buttons.Change_Accounts;
		publishButton.Text = TR.Buttons.Publish;
		Text = TR.SharePhotos.Upload_to_Flickr;
		// Clearing first stops a repeated Translate from adding a second set of sizes. Positions
		// 0, 1 and 2 then hold web, optimized and actual size, in that order.
		photoSizeComboBox.Items.Clear();
		photoSizeComboBox.Items.Add(TR.SharePhotos.Web_faster);
		photoSizeComboBox.Items.Add(TR.SharePhotos.Optimized_faster);
		photoSizeComboBox.Items.Add(TR.SharePhotos.Actual_Size);
	}

	/// <summary>
	/// Disposes the designer container only on a managed dispose, then lets the base form release
	/// the rest.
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
