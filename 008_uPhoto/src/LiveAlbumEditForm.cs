/*
 * Form for editing a LiveAlbum. It keeps the album's list of LiveAlbumCondition items and one
 * LiveAlbumForm per condition, with a name box, a conditions panel and an ErrorProvider. Translate
 * sets the three label texts, and Dispose frees the designer components before the base form.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Calretec.UI;
using uPhoto;
using uStorage.Data;

internal sealed partial class LiveAlbumEditForm : FormTR, ITranslate
{
	private LiveAlbum liveAlbum;

	private List<LiveAlbumCondition> conditions;

	/// <summary>
	/// Keyed by condition, so each key maps to at most one LiveAlbumForm.
	/// </summary>
	private Dictionary<LiveAlbumCondition, LiveAlbumForm> conditionForms;

	private IContainer components;

	private Label labelName;

	private TextBox textName;

	private Panel panelConditions;

	private Label labelPopulated;

	private Label labelTrackFolders;

	private ErrorProvider errorProvider;

	internal LiveAlbumEditForm()
	{
		InitializeComponent();
	}

	public override void Translate()
	{
		this.labelName.Text = TR.ucView_LiveAlbum.Live_Album_name;
		this.labelTrackFolders.Text = TR.ucView_LiveAlbum.Track_the_next_folders;
		this.labelPopulated.Text = TR.ucView_LiveAlbum.Live_Album_is_populated;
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
