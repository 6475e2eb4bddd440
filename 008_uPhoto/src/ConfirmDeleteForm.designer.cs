#region Using directives

using System.ComponentModel;
using System.Windows.Forms;
using Calretec.UI;
using uPhoto;
using uPhoto.Controls;
using uStorage;
using uStorage.Data;

#endregion

internal sealed partial class ConfirmDeleteForm : FormTR
{
    public ConfirmDeleteForm()
    {
        this.InitializeComponent();
    }

    public override void Translate()
    {
        this.Text = uPhoto.TR.frmMain.Confirm_File_Delete;
        this.Cancel.Text = uPhoto.TR.Buttons.Cancel;
        this.Default.Text = uPhoto.TR.Buttons.Ok;
    }

    /// <summary>
    ///     Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    private IContainer components = null;
    private Panel panel1;
    private Label messageLabel;
    private Button Default;
    private Button Cancel;
}
