/*
 * Product information dialog whose Translate sets only the window title, to the product name. Its
 * labels and buttons keep the text InitializeComponent gives them.
 */
using System.Windows.Forms;
using Calretec.UI;

[global::WinRT.WinRTRuntimeClassName("Windows.Foundation.IClosable")]
internal sealed partial class ProductInfoForm : FormTR
{
    private bool shown;
    private global::System.ComponentModel.IContainer components;
    private Label titleLabel;
    private Label infoLabel;
    private Button okButton;
    private Button cancelButton;
    public ProductInfoForm()
    {
        InitializeComponent();
    }
    public override void Translate()
    {
        Text = uPhoto.BasicConstant.ProductName;
    }
    /// <summary>
    /// Releases designer-held components only on an explicit dispose, then lets the base form clean
    /// up.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }
}
