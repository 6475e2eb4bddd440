partial class GooglePhotosShareForm
{
	/**
	 <summary>GooglePhotosShareForm class constructor.</summary>
	*/
	public GooglePhotosShareForm()
	{
		InitializeComponent();
	}

	/**
	 <summary>Overrides the FormTR.Translate() method.</summary>
	*/
	public override void Translate()
	{
		Text = uPhoto.TR.SharePhotos.Upload_to_Google_Photos;
		albumTitleLabel.Text = uPhoto.TR.SharePhotos.Album_title;
		photoSizeLabel.Text = uPhoto.TR.SharePhotos.Photo_size;
		storageLabel.Text = uPhoto.TR.SharePhotos.These_uploads_will_count_towards_storage;
		formatsLabel.Text = uPhoto.TR.SharePhotos.Google_Photos_supports_Jpeg_and_RAW;
		cancelButton.Text = uPhoto.TR.Buttons.Cancel;
		changeAccountsButton.Text = uPhoto.TR.Buttons.Change_Accounts;
		publishButton.Text = uPhoto.TR.Buttons.Publish;

		photoSizeComboBox.Items.Clear();
		photoSizeComboBox.Items.Add(uPhoto.TR.SharePhotos.Web_faster);
		photoSizeComboBox.Items.Add(uPhoto.TR.SharePhotos.Optimized_faster);
		photoSizeComboBox.Items.Add(uPhoto.TR.SharePhotos.Actual_Size);
	}
}
