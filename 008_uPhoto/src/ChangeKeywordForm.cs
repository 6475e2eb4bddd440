/*
 * Dialog for changing a keyword: the constructor builds the designer controls, Translate fills the
 * title, label and button captions from the TR tables, and Dispose frees the designer container
 * before the base form.
 */
using System.Windows.Forms;
using Calretec.UI;
using uPhoto;

internal sealed partial class ChangeKeywordForm : FormTR, ITranslate
{
	private string keyword;
	private System.ComponentModel.IContainer components;
	private Label label1;
	private Label lblNewKeyword;
	private TextBox txtKeyword;
	private Button btnCancel;
	private Button btnOk;

	public ChangeKeywordForm()
	{
		this.InitializeComponent();
	}

	public override void Translate()
	{
		this.Text = TR.Keyword.ChangeKeyword;
		this.lblNewKeyword.Text = TR.Keyword.ToANewKeyword;
		this.btnCancel.Text = TR.Buttons.Cancel;
		this.btnOk.Text = TR.Buttons.Ok;
	}

	protected override void Dispose(bool disposing)
	{
		// The container is null when the designer added no components, so it is disposed only when
		// present and only on an explicit dispose.
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
}
