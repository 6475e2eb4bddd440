/*
 * A migration dialog with a header, message, learn-more link and two buttons. Translate fills
 * every caption from translated strings.
 */
#nullable disable
using System.ComponentModel;
using System.Windows.Forms;
using Calretec.UI;

internal sealed partial class MigrationForm : FormTR
{
	/// <summary>
	/// When true, Translate labels the dismiss button Cancel instead of the no-start text.
	/// </summary>
	private bool letIt = false;
	private IContainer components;
	private Label lblMsgHdr;
	private Label lblMsg;
	private LinkLabel lblLink;
	private Button btnMigrateAction;
	private Button btnDismissAction;

	public MigrationForm()
	{
		InitializeComponent();
		// The icon is set after InitializeComponent, so it replaces any icon the designer code
		// assigns.
		this.Icon = AppIcons.idb();
	}

	public override void Translate()
	{
		base.Translate();
		this.Text = uPhoto.TR.frmMigration.Migration_from;
		lblMsgHdr.Text = uPhoto.TR.frmMigration.Welcome;
		lblMsg.Text = uPhoto.TR.frmMigration.You_have;
		lblLink.Text = uPhoto.TR.frmMigration.Learn_more;
		btnMigrateAction.Text = uPhoto.TR.frmMigration.Migration_from;
		btnDismissAction.Text = uPhoto.TR.frmMigration.No_start;
		if (letIt)
		{
			btnDismissAction.Text = uPhoto.TR.Buttons.Cancel;
		}
	}

	protected override void Dispose(bool e)
	{
		// Designer components are released only on explicit disposal (e true), not from a
		// finalizer.
		if (e && components != null)
		{
			components.Dispose();
		}
		base.Dispose(e);
	}
}
