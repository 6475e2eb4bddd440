/*
 * Dialog with a warning label, a question label and overwrite, switch and cancel buttons.
 * Translate titles it with the product name and sets the three button captions from the
 * translation tables, but does not set text on either label.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Calretec.UI;
using Calretec.UI.Properties;

internal sealed partial class MoveDatabaseDialog : FormTR
{
    private IContainer components;

    private Label warningLabel;

    private Label questionLabel;

    private Button overwriteButton;

    private Button switchButton;

    private Button cancelButton;

    public MoveDatabaseDialog()
    {
        InitializeComponent();
    }

    public override void Translate()
    {
        Text = global::uPhoto.BasicConstant.ProductName;
        ((Control)overwriteButton).Text = global::uPhoto.TR.frmMoveDatabaseWarning.Overwite_library;
        ((Control)switchButton).Text = global::uPhoto.TR.frmMoveDatabaseWarning.Switch_to_library;
        ((Control)cancelButton).Text = global::uPhoto.TR.Buttons.Cancel;
    }

    /// <summary>
    /// Frees the designer's container when disposing explicitly, then lets the base form release
    /// its own resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
