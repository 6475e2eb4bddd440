/*
 * Dialog with a name label and text box. The constructor only calls InitializeComponent, and
 * Translate localizes only the label, so the window title and the typed name stay unchanged.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Calretec.UI;
using uStorage.Data;

#nullable enable

internal sealed partial class SafePropertyDialog : FormTR, ITranslate
{
    private Folder safeFolder;

    private IContainer? components;

    private TextBox nameTextBox;

    private Label nameLabel;

    internal SafePropertyDialog()
    {
        InitializeComponent();
    }

    public override void Translate()
    {
        nameLabel.Text = uPhoto.TR.frmSafeProperty.Name;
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
