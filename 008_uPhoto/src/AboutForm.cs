/*
 * Shows the about box: Translate sets the window caption and the licence label from the
 * translation tables, and loading the form fills the version label from the running assembly.
 * Dispose releases the designer's component container before the base form.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Calretec.UI;
using uPhoto;

internal sealed partial class AboutForm : FormTR
{
    #region Private Properties

    private IContainer components;
    private Label      lblVersion;
    private Label      lblEndUserLicense;
    #endregion Private Properties

    #region Public Constructors

    public AboutForm() => InitializeComponent();
    #endregion Public Constructors

    #region Public Methods

    public override void Translate()
    {
        Text                   = BasicConstant.ProductName;
        lblEndUserLicense.Text = TR.frmAbout.End_User_License_Agreement;
    }
    #endregion Public Methods

    #region Protected Methods

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        // Skipped while the form is open in the designer, so only the running app writes the
        // version.
        if (!DesignMode)
        {
            // Version.ToString gives all four parts here, such as 2.5.0.0.
            var version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            lblVersion.Text = version;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components is not null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }
    #endregion Protected Methods
}
