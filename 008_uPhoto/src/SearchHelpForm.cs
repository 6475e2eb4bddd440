/*
 * Shows search help in a read-only rich text box and hooks SearchHelpForm_Deactivate to the form's
 * Deactivate event; Translate sets only the caption.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Calretec.UI;
using uPhoto;

internal sealed partial class SearchHelpForm : FormTR
{
	private IContainer components;
	private RichTextBox helpText;

	public SearchHelpForm()
	{
		InitializeComponent();
		// helpText exists only after InitializeComponent, so this must follow it.
		this.helpText.ReadOnly = true;
		base.Deactivate += this.SearchHelpForm_Deactivate;
	}

	public override void Translate()
	{
		this.Text = TR.General.Search_help;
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
