/*
 * Troubleshooting dialog with OpenGL hardware info, a diagnostic-log switch, a locate-log label
 * and a remove-faces button. Translate sets the captions from the TR tables, and Dispose frees the
 * designer container before the base form.
 */
using System;
using System.Windows.Forms;
using Calretec.UI;
using uPhoto;

internal sealed partial class TroubleshootingForm : FormTR
{
	/// <summary>
	/// These handlers are open to other code in the assembly, unlike locateLogRequested, which
	/// stays private.
	/// </summary>
	internal EventHandler WriteLogRequested;
	internal EventHandler RemoveFacesRequested;
	private EventHandler locateLogRequested;
	private System.ComponentModel.IContainer components;
	private Button btnClose;
	private Label lblOpenGLInfo;
	private TextBox txtOpenGLInfo;
	private Label lblLocateLog;
	private CheckBox chkWriteLog;
	private Button btnRemoveFaces;

	public TroubleshootingForm()
	{
		this.InitializeComponent();
	}

	public override void Translate()
	{
		this.Text = TR.frmTroubleshooting.Troubleshooting;
		this.lblOpenGLInfo.Text = TR.frmTroubleshooting.OpenGL_hardware_info;
		this.chkWriteLog.Text = TR.frmTroubleshooting.Write_to_diagnostic_log;
		this.lblLocateLog.Text = TR.frmTroubleshooting.Locate_the_log_file;
		this.btnRemoveFaces.Text = TR.frmTroubleshooting.Remove_faces;
		this.btnClose.Text = TR.Buttons.Close;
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
