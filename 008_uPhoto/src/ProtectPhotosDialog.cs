/*
 * Dialog with a safe name box, two password boxes, a choice between an existing and a new safe, an
 * invisible-safe check box and a list of safes. The constructor only calls InitializeComponent.
 * When Translate runs, it localizes the title, labels, check box, radio buttons and buttons.
 */
using Calretec.UI;
using System.ComponentModel;
using System.Windows.Forms;

internal sealed partial class ProtectPhotosDialog : FormTR, ITranslate
{
    private IContainer components;
    private Label safeLabel;
    private TextBox safeNameTextBox;
    private TextBox passwordTextBox;
    private Label passwordLabel;
    private TextBox repeatPasswordTextBox;
    private Label repeatPasswordLabel;
    private Button cancelButton;
    private Button okButton;
    private Label moveIntoLabel;
    private RadioButton existingSafeRadioButton;
    private RadioButton newSafeRadioButton;
    private GroupBox safeGroupBox;
    private CheckBox invisibleSafeCheckBox;
    private Label safesLocationLabel;
    private ListBox safesListBox;

    public ProtectPhotosDialog()
    {
        InitializeComponent();
    }

    public override void Translate()
    {
        // The base Translate is not called here. The text boxes, the list box and the group box
        // are left alone, so typed names and passwords and the listed safes survive a
        // re-translation.
        Text = uPhoto.TR.frmProtectPhotos.Protect_items;
        moveIntoLabel.Text = uPhoto.TR.frmProtectPhotos.Move_selected_items_into;
        passwordLabel.Text = uPhoto.TR.frmProtectPhotos.Password;
        repeatPasswordLabel.Text = uPhoto.TR.frmProtectPhotos.Repeat_password;
        safeLabel.Text = uPhoto.TR.frmProtectPhotos.Safe;
        safesLocationLabel.Text = uPhoto.TR.frmProtectPhotos.Safes_are_located;
        invisibleSafeCheckBox.Text = uPhoto.TR.frmProtectPhotos.Invisible_safe;
        existingSafeRadioButton.Text = uPhoto.TR.frmProtectPhotos.existing_safe;
        newSafeRadioButton.Text = uPhoto.TR.frmProtectPhotos.new_safe;
        cancelButton.Text = uPhoto.TR.Buttons.Cancel;
        okButton.Text = uPhoto.TR.Buttons.Ok;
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
