/*
 * Dialog that shows technical details in a text box, with a close button. Translate sets the
 * window title and the button caption.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Calretec.BusinessLogic;
using Calretec.UI;
using Calretec.UI.Properties;

internal sealed partial class TechnicalDetailsForm : FormTR
{
	private IContainer components;

	private Button closeButton;

	private TextBox detailsTextBox;

	public TechnicalDetailsForm()
	{
		InitializeComponent();
	}

	public override void Translate()
	{
		Text = global::uPhoto.TR.frmMain.View_technical_details;
		closeButton.Text = global::uPhoto.TR.Buttons.Close;
	}

	/// <summary>
	/// components stays null when the designer added none, so it is disposed only when it exists.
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
