/*
 * Dialog that reports a finished import. The constructor builds the controls and hides the
 * skipped-files caption. Translate then puts localized text on the title, that caption and the
 * close button.
 */
using System.Windows.Forms;
using Calretec.UI;
using uCoreServices.FAL;

[global::WinRT.WinRTRuntimeClassName("Windows.Foundation.IClosable")]
internal sealed partial class ImportResultForm : FormTR
{
    private global::System.ComponentModel.IContainer components;
    private Label messageLabel;
    private Button closeButton;
    private Label skippedFilesLabel;
    private TextBox skippedFilesTextBox;
    public ImportResultForm()
    {
        InitializeComponent();
        // The caption starts hidden, and nothing in this class makes it visible again.
        skippedFilesLabel.Visible = false;
    }
    public override void Translate()
    {
        Text = uPhoto.TR.Import.Import_is_completed;
        skippedFilesLabel.Text = uPhoto.TR.Import.List_of_skipped_files;
        closeButton.Text = uPhoto.TR.Buttons.Close;
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }
}
