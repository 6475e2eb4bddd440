/*
 * Window listing EXIF tag descriptions and values for a file. Translate sets its title, button,
 * label and column captions from the TR tables. Closing the window only hides it, so the same
 * instance stays usable after the user closes it.
 */
using System.ComponentModel;
using System.Windows.Forms;
using uPhoto;
using uPhoto.Controls;
using GraphicProcessor.Exif;
using Calretec.UI;
using uCoreServices;
using uStorage;
using uStorage.Data;
using static uStorage.DB;
using GraphicProcessor.Commands;

internal sealed partial class ExifPropertiesForm : FormTR
{
	GraphicProcessor.Exif.ExifTagCollection tags;
	private System.ComponentModel.IContainer components;
	private Panel panel1;
	private Panel panel2;
	private Panel panel3;
	private ListView listView;
	private ColumnHeader columnHeader1;
	private ColumnHeader columnHeader2;
	private Label lbFileValue;
	private Label label4;
	private Button btnClose;

	public ExifPropertiesForm()
	{
		this.InitializeComponent();
	}

	public override void Translate()
	{
		this.Text = TR.frmMain.Exif_properties;
		this.btnClose.Text = TR.Buttons.Close;
		this.label4.Text = TR.General.Filename;
		this.columnHeader1.Text = TR.General.Description;
		this.columnHeader2.Text = TR.General.Value;
	}
	protected override void OnClosing(CancelEventArgs e)
	{
		base.OnClosing(e);
		// Cancelling the close keeps the form and its handle alive, and Hide takes it off screen,
		// so the close button and the window frame both just hide it.
		e.Cancel = true;
		this.Hide();
	}
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
}
