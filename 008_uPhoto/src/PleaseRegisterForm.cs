/*
 * Dialog asking the user to register, with a message label, a link label and a close button. The
 * link text is read once in the constructor. Translate applies that text, the title and the close
 * caption, and shows customMessage when it is set, otherwise the translated default text.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Calretec.BusinessLogic;
using Calretec.UI;
using Calretec.UI.Properties;
using uStorage;

internal sealed partial class PleaseRegisterForm : FormTR, ITranslate
{
    private string customMessage;

    private string registerLinkText;

    private IContainer components;

    private Button closeButton;

    private Label messageLabel;

    private LinkLabel registerLinkLabel;

    public PleaseRegisterForm()
    {
        InitializeComponent();
        // Read only here and not in Translate, so re-translating keeps this text unless the field
        // is reassigned.
        registerLinkText = global::uPhoto.TR.frmPleaseRegister.Register_Calretec;
    }

    public override void Translate()
    {
        Text = global::uPhoto.TR.frmPleaseRegister.Please_register;
        ((Control)registerLinkLabel).Text = registerLinkText;
        ((Control)closeButton).Text = global::uPhoto.TR.Buttons.Close;
        ((Control)messageLabel).Text = ((!string.IsNullOrEmpty(customMessage)) ? customMessage : global::uPhoto.TR.frmPleaseRegister.Text);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
