/*
 * Dialog for a safe's name, its password entered twice, and an invisible-safe option, with OK and
 * Cancel buttons. The constructor builds the designer controls, and Translate copies the current
 * TR captions onto them.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Calretec.UI;
using uPhoto;

internal sealed partial class SafePasswordForm : FormTR, ITranslate
{
    public SafePasswordForm()
    {
        this.InitializeComponent();
    }

    public override void Translate()
    {
        // The title and password captions come from the frmProtectPhotos table, the name caption
        // from frmSafeProperty, and the button captions from the shared Buttons table.
        this.Text = TR.frmProtectPhotos.Safe;
        this.nameLabel.Text = TR.frmSafeProperty.Name;
        this.passwordLabel.Text = TR.frmProtectPhotos.Password;
        this.repeatPasswordLabel.Text = TR.frmProtectPhotos.Repeat_password;
        this.invisibleCheckBox.Text = TR.frmProtectPhotos.Invisible_safe;
        this.cancelButton.Text = TR.Buttons.Cancel;
        this.okButton.Text = TR.Buttons.Ok;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    private uStorage.Data.Safe safe;

    private IContainer components;

    private Label nameLabel;

    private TextBox nameTextBox;

    private CheckBox invisibleCheckBox;

    private TextBox passwordTextBox;

    private Label passwordLabel;

    private TextBox repeatPasswordTextBox;

    private Label repeatPasswordLabel;

    private Button cancelButton;

    private Button okButton;
}
