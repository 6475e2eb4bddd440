/*
 * User control with a text box, left and right grouped buttons and a handler field for a boolean
 * state change; Dispose frees the designer container before the base control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

internal sealed partial class TextInputControl : UserControl
{
    #region Private Properties

    private EventHandler<bool> _stateChanged;
    private IContainer         components;
    private TextBox            txtInput;
    private GroupedButton      btnLeft;
    private GroupedButton      btnRight;
    #endregion Private Properties

    #region Public Constructors

    public TextInputControl() => InitializeComponent();
    #endregion Public Constructors

    #region Protected Methods

    protected override void Dispose(bool disposing)
    {
        // Only on explicit disposal; the finalizer path must not touch other managed objects.
        if (disposing && (components is not null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }
    #endregion Protected Methods
}
