/*
 * Dialog for emailing photos, with fields for subject, recipient, image size and optional message
 * text, a RAW-conversion check box, and several mail-client buttons. The constructor builds the
 * designer controls and then scales the header background to fit the header panel. Translate
 * copies the current TR captions onto the controls. The mail app, the JPEG resize options and the
 * RAW flag are public fields; the picture list is private.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GraphicProcessor.JpegProcessor;
using Calretec.UI;
using Calretec.UI.Services.MailIntegration;
using uPhoto;

internal sealed partial class EmailImagesForm : FormTR, ITranslate
{
    public EmailImagesForm()
    {
        this.InitializeComponent();
        // Maps the source image's height onto the header's height and scales the width by the same
        // factor, so the aspect ratio is kept. For example, a 50-pixel header and an image 400
        // wide and 200 high give 0.25 and a 100×50 bitmap. The header must already be sized by
        // InitializeComponent, because a zero height gives a zero-sized Bitmap, which throws.
        float num = (float)this.headerPanel.Height / (float)ImageProvider.cwr().Height;
        this.backgroundBitmap = new Bitmap(ImageProvider.cwr(), new Size(Convert.ToInt32(num * ImageProvider.cwr().Width), this.headerPanel.Height));
        this.headerPanel.BackgroundImage = this.backgroundBitmap;
    }

    public override void Translate()
    {
        // Needs the controls that InitializeComponent creates; each call writes the TR values as
        // they are at that moment.
        this.Text = TR.frmEmailImages.Email_photos;
        this.subjectLabel.Text = TR.frmEmailImages.Subject;
        this.toLabel.Text = TR.frmEmailImages.To;
        this.imageSizeLabel.Text = TR.frmEmailImages.Images_size;
        this.messageTextLabel.Text = TR.frmEmailImages.Message_text;
        this.addMessageLinkLabel.Text = TR.frmEmailImages.Add_Message_Text;
        this.hideMessageLinkLabel.Text = TR.Buttons.Hide;
        this.defaultMailButton.Text = TR.frmEmailImages.Default_Mail;
        this.windowsMailButton.Text = TR.frmEmailImages.Windows_10_Mail;
        this.convertRawCheckBox.Text = TR.frmEmailImages.Convert_RAW;
        this.cancelButton.Text = TR.Buttons.Cancel;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    public MailApp MailApp;

    public JpegResizeOptions ResizeOptions;

    private Bitmap backgroundBitmap;

    public bool ConvertRawEnabled;

    private List<uStorage.Data.PictureFile> pictures;

    private IContainer components;

    private Label headerLabel;

    private Button cancelButton;

    private Label subjectLabel;

    private TextBox subjectTextBox;

    private Button windowsMailButton;

    private Button outlookButton;

    private Button defaultMailButton;

    private TextBox toTextBox;

    private Label toLabel;

    private Label imageSizeLabel;

    private ComboBox imageSizeComboBox;

    private Panel buttonsPanel;

    private Button sendButton;

    private Label messageTextLabel;

    private LinkLabel addMessageLinkLabel;

    private TextBox messageTextBox;

    private LinkLabel hideMessageLinkLabel;

    private Panel headerPanel;

    private Label infoLabel;

    private Label countLabel;

    private Panel messagePanel;

    private CheckBox convertRawCheckBox;
}
