/*
 * Password dialog for a Safe. It holds the target safe, a list of Safe objects, an isAuthorized
 * flag and a safes combo box, with labels for wrong and forgotten passwords and for leaving the
 * safe. Translate fills captions from TR.frmAuthorization, TR.frmSafeOpen, TR.frmProtectPhotos and
 * TR.Buttons. Dispose releases the designer components only when disposing explicitly, then
 * disposes the base form.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Calretec.UI;
using uPhoto;
using uStorage.Data;

internal sealed partial class SafeAuthorizationForm : FormTR, ITranslate
{
	private Safe safe;
	private List<Safe> safes;
	private bool isAuthorized;
	private IContainer components;
	private Label labelSafe;
	private TextBox textPassword;
	private Label labelPassword;
	private Button buttonCancel;
	private Button buttonOk;
	private ComboBox comboSafes;
	private Label labelLeaveSafe;
	private Label labelWrongPassword;
	private Label labelImage;
	private Label labelForgotPassword;

	public SafeAuthorizationForm()
	{
		InitializeComponent();
	}

	public override void Translate()
	{
		this.Text = TR.frmAuthorization._Authorization;
		this.labelForgotPassword.Text = TR.frmAuthorization.Forgot_password;
		this.labelLeaveSafe.Text = TR.frmSafeOpen.Leave_safe;
		this.labelPassword.Text = TR.frmAuthorization.Password;
		this.labelSafe.Text = TR.frmProtectPhotos.Safe;
		this.labelWrongPassword.Text = TR.frmAuthorization.wrong_password;
		this.buttonCancel.Text = TR.Buttons.Cancel;
		this.buttonOk.Text = TR.Buttons.Ok;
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
