/*
 * Holds the export dialog's controls and state: Translate sets every caption, and closing the form
 * raises the stored setup-complete handler once the export has been marked complete. The export
 * itself is run by an ExportRequestHandler, which receives the destination, this form, the JPEG
 * resize options and whether RAW and HEIC files are converted.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using GraphicProcessor;
using Calretec.UI;
using uCoreServices;
using uPhoto;

internal sealed partial class ExportPhotosForm : FormTR
{
    #region Private Properties

    /// <summary>
    /// Handler that performs the export for the chosen destination and options.
    /// </summary>
    private          ExportRequestHandler _resizeCall;
    private          EventHandler         _setupComplete;
    private          long                 _total;
    private          int                  _totalExported;
    private          bool                 isFormComplete;
    private          string               resultMsg1;
    /// <summary>
    /// Public, so code that holds the form, such as an ExportRequestHandler given it as an
    /// argument, can read whether the export was stopped.
    /// </summary>
    public           bool                 isStopped;
    private          IContainer           components;
    private          Button               btnClose;
    private          Label                lblStatus;
    private          Label                lblProcessor;
    private          ProgressBar          progressExport;
    private          Button               btnCancel;
    private          Button               btnExport;
    private          Label                lblSize;
    private          Label                lblDestination;
    private          Button               btnBrowse;
    private          Label                lblTitle;
    private          ComboBox             cmbSize;
    private          CheckBox             rbtnConvert;
    #endregion Private Properties

    #region Public Constructors

    public ExportPhotosForm() => InitializeComponent();
    #endregion Public Constructors

    #region Public Methods

    public override void Translate()
    {
        lblDestination.Text  = TR.frmExportPhotos.Export_to;
        lblProcessor.Text    = TR.frmExportPhotos.Progress;
        lblTitle.Text        = TR.frmExportPhotos.Resize_and_convert_to_JPEG;
        rbtnConvert.Text     = TR.frmExportPhotos.Convert_RAW_and_HEIC_formats_to_JPEG;
        btnBrowse.Text       = TR.Buttons.Browse;
        btnClose.Text        = TR.Buttons.Close;
        btnExport.Text       = TR.Buttons.Export;
        btnCancel.Text       = TR.Buttons.Stop;
        Text                 = TR.frmExportPhotos.Export_photos;
    }
    #endregion Public Methods

    #region Protected Methods

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        // Base handling runs first; the completion handler then runs only when isFormComplete is
        // set, whether or not the close was cancelled.
        base.OnFormClosing(e);

        if (isFormComplete)
            this._setupComplete(this, EventArgs.Empty);
    }

    protected override void Dispose(bool disposing)
    {
        // Only on explicit disposal; the finalizer path must not touch other managed objects.
        if (disposing && (components is not null))
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }
    #endregion Protected Methods

    #region Nested Types

    /// <summary>
    /// Signature of the export call: the form argument gives the handler access to the dialog while
    /// it works, and convertFormats carries the RAW and HEIC conversion choice.
    /// </summary>
    public delegate void ExportRequestHandler(string destination, ExportPhotosForm form, GraphicProcessor.JpegProcessor.JpegResizeOptions options, bool convertFormats);
    #endregion Nested Types
}
