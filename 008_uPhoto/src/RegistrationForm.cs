/*
 * Registration reminder dialog. The constructor sets the link caption to a localized default.
 * Translate applies that caption along with the title, the button captions and the message text.
 */
using System.Windows.Forms;
using Calretec.UI;

[global::WinRT.WinRTRuntimeClassName("Windows.Foundation.IClosable")]
internal sealed partial class RegistrationForm : FormTR, ITranslate
{
    /// <summary>
    /// When this is null or empty, Translate shows the localized default message instead.
    /// </summary>
    private string customMessage;
    private string linkText;
    private global::System.ComponentModel.IContainer components;
    private Button closeButton;
    private Label messageLabel;
    private LinkLabel registerLink;
    private Button undoButton;
    public RegistrationForm()
    {
        InitializeComponent();
        // Translate copies this field into registerLink, so it holds the default caption from
        // construction on.
        linkText = uPhoto.TR.frmPleaseRegister.Register_Calretec;
    }
    public override void Translate()
    {
        Text = uPhoto.TR.frmPleaseRegister.Please_register;
        registerLink.Text = linkText;
        closeButton.Text = uPhoto.TR.Buttons.Close;
        undoButton.Text = uPhoto.TR.frmPleaseRegister.Undo_changes;
        // An empty string counts the same as null here, so it also falls back to the default text.
        messageLabel.Text = string.IsNullOrEmpty(customMessage) ? uPhoto.TR.frmPleaseRegister.Text : customMessage;
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }
}
