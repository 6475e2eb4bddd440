/*
 * Dialog with a caption check box and text box and a description check box and text box. The
 * constructor creates the controls and then localizes the title, both buttons, both check boxes
 * and both text boxes.
 */
using Calretec.UI;
using System.ComponentModel;
using System.Windows.Forms;
using uPhoto.Controls;

#nullable enable

internal sealed partial class CaptionEditDialog : FormTR, ITranslate
{
    private IContainer? components;
    private Button okButton;
    private Button cancelButton;
    private CheckBox changeCaptionCheckBox;
    private TextBox captionTextBox;
    private TextBox descriptionTextBox;
    private CheckBox changeDescriptionCheckBox;

    public CaptionEditDialog()
    {
        InitializeComponent();
        // Translate writes to the control fields, so it has to run after InitializeComponent.
        Translate();
    }

    public override void Translate()
    {
        Text = uPhoto.TR.frmEditCaptions.Change_caption_or_description;
        cancelButton.Text = uPhoto.TR.Buttons.Cancel;
        okButton.Text = uPhoto.TR.Buttons.Ok;
        changeCaptionCheckBox.Text = uPhoto.TR.frmEditCaptions.Change_Caption;
        changeDescriptionCheckBox.Text = uPhoto.TR.frmEditCaptions.Change_Description;
        // The text boxes get prompt strings as their text, so calling Translate again replaces
        // anything typed in them.
        captionTextBox.Text = uPhoto.TR.frmEditCaptions.Enter_a_Caption;
        descriptionTextBox.Text = uPhoto.TR.frmEditCaptions.Enter_a_Description;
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
