/*
 * Dialog about storing images from removable drives in a local photos store, with OK,
 * change-folder and cancel buttons. Translate fills every caption from the translation tables. The
 * form also keeps an add-library handler and a library path, and Dispose frees the designer
 * container before the base form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Calretec.UI;
using uPhoto;

internal sealed partial class LibraryManagerForm : FormTR
{
    #region Private Propeties

    private EventHandler     _addLibraryHandler;
    private string           _libraryPath;
    private IContainer       components;
    private Button           btnYes;
    private Button           btnRelink;
    private Label            lblTitle;
    private Label            lblNote;
    private Button           btnCancel;
    private Label            lblDescription;
    #endregion Private Propeties

    #region Public Constructors

    public LibraryManagerForm() => InitializeComponent();
    #endregion Public Constructors

    #region Public Methods

    /// <summary>
    /// Sets the title, both labels and all three buttons, so calling it again after a language
    /// change updates every caption.
    /// </summary>
    public override void Translate()
    {
        Text                 = TR.frmLibraryManage.Local_photos_store;
        lblTitle.Text        = TR.frmLibraryManage.Images_from_removable_drives;
        lblDescription.Text  = TR.frmLibraryManage.You_can_change_this_behavior_in_Settings;
        btnRelink.Text       = TR.frmLibraryManage.Change_folder;
        btnCancel.Text       = TR.Buttons.Cancel;
        btnYes.Text          = TR.Buttons.Ok;
    }
    #endregion Public Methods

    #region Protected Methods

    protected override void Dispose(bool disposing)
    {
        // Only on explicit disposal; the finalizer path must not touch other managed objects.
        if (disposing && (components is not null))
            components.Dispose();

        base.Dispose(disposing);
    }
    #endregion Protected Methods
}
