/*
 * Shows the license agreement as RTF. The text is filled in the constructor from a template for
 * the current language, and the caption is translated.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Calretec.UI;
using static uPhoto.TR;
using static uPhoto.TR.frmAbout;

internal sealed partial class LicenseAgreementForm : FormTR
{
    private IContainer components;
    private RichTextBox licenseTextBox;
    private Button okButton;

    public LicenseAgreementForm()
    {
        InitializeComponent();
        // This must follow InitializeComponent, which creates licenseTextBox.
        licenseTextBox.Rtf = GetTemplate(CurrentLang, StringLookup.Get(1614667059));
    }

    public override void Translate()
    {
        Text = frmAbout.End_User_License_Agreement;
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
