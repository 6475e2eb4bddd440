/*
 * Upload dialog holding a TaskSmugMugShare and an isBusy flag, with album title, photo size and
 * account controls plus publish and cancel buttons. Translate localizes the caption, labels and
 * buttons and rebuilds the size list. Dispose frees the designer components before the base form.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Calretec.UI;
using uPhoto;
using uStorage.Data;

internal sealed partial class SmugMugUploadForm : FormTR, ITranslate
{
	private TaskSmugMugShare shareTask;
	private bool isBusy;
	private IContainer components;
	private Label labelInfo;
	private Button buttonPublish;
	private Button buttonCancel;
	private Label labelPhotoSize;
	private Label labelAccount;
	private ComboBox comboPhotoSize;
	private Button buttonChangeAccounts;
	private Label labelAlbumTitle;
	private TextBox textAlbumTitle;

	public SmugMugUploadForm()
	{
		InitializeComponent();
	}

	public override void Translate()
	{
		this.Text = TR.SharePhotos.Upload_to_SmugMug;
		this.labelAlbumTitle.Text = TR.SharePhotos.Album_title;
		this.labelPhotoSize.Text = TR.SharePhotos.Photo_size;
		this.buttonCancel.Text = TR.Buttons.Cancel;
		this.buttonChangeAccounts.Text = TR.Buttons.Change_Accounts;
		this.buttonPublish.Text = TR.Buttons.Publish;
		// Clearing first stops repeated Translate calls from duplicating the three entries; every
		// call also resets the choice to the first size.
		this.comboPhotoSize.Items.Clear();
		this.comboPhotoSize.Items.Add(TR.SharePhotos.Web_faster);
		this.comboPhotoSize.Items.Add(TR.SharePhotos.Optimized_faster);
		this.comboPhotoSize.Items.Add(TR.SharePhotos.Actual_Size);
		this.comboPhotoSize.SelectedIndex = 0;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}
}
