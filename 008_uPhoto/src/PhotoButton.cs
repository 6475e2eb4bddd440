/*
 * Draws and drives a state-based button that latches when it belongs to a group. A static table
 * maps each group id to its member buttons; group id 0 means ungrouped, where a press shows
 * Pressed and a click returns to None. In a group with one member, a click toggles Down on and
 * off. In a larger group, a click releases the whole group and then latches this button Down, like
 * a radio button. Mouse handlers update state and call Refresh, and painting goes through
 * DrawButton.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using uPhoto;
using uPhoto.Controls;

internal sealed partial class PhotoButton : StatefulButtonBase
{
    /// <summary>
    /// Recreated at the control's size on every resize.
    /// </summary>
    internal Bitmap Buffer;
    private int groupId;
    private Color normalColor;
    private Color hoverColor;
    private Padding imagePadding;
    private Padding textPadding;
    private Color pressedColor;
    private Color borderColor;
    private bool drawBorder;
    private Image normalImage;
    private Image hoverImage;
    private Image pressedImage;
    private Image downImage;
    private Image disabledImage;
    private Image downHoverImage;
    private EventHandler stateChanged;
    private ContentAlignment imageAlign;
    private ContentAlignment textAlign;
    private SolidBrush foreBrush;

    public PhotoButton()
    {
        this.foreBrush = new SolidBrush(base.ForeColor);
    }

    /// <summary>
    /// Static, so it is shared by every PhotoButton and keyed by group id.
    /// </summary>
    private static Dictionary<int, List<PhotoButton>> groups;

    static PhotoButton()
    {
        PhotoButton.groups = new Dictionary<int, List<PhotoButton>>();
    }

    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        this.DrawButton(e);
    }

    protected override void OnForeColorChanged(EventArgs e)
    {
        base.OnForeColorChanged(e);
        this.foreBrush = new SolidBrush(base.ForeColor);
    }

    /// <summary>
    /// Left empty so no background is erased before DrawButton paints.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
    }

    protected override void OnResize(EventArgs e)
    {
        if (this.Buffer != null)
        {
            this.Buffer.Dispose();
        }
        this.Buffer = new Bitmap(base.Width, base.Height);
        base.OnResize(e);
        base.Refresh();
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        // Only ungrouped buttons show the Pressed look on mouse down; grouped buttons change only
        // on click.
        if (this.groupId == 0)
        {
            this.ButtonState = WButtonState.Pressed;
        }
        base.OnMouseDown(e);
        base.Refresh();
    }

    protected override void OnMouseClick(MouseEventArgs e)
    {
        if (this.groupId == 0)
        {
            this.ButtonState = WButtonState.None;
        }
        else
        {
            if (PhotoButton.groups[this.groupId].Count <= 1)
            {
                if (this.ButtonState == WButtonState.Down)
                {
                    this.ReleaseButton();
                }
                else
                {
                    this.PressButton();
                }
            }
            else
            {
                // Releasing the group first clears any other member's Down state, so only this one
                // stays latched.
                this.ReleaseGroup(this.groupId);
                this.ButtonState = WButtonState.Down;
                // IsPressed works as a pointer-over flag here: hover and move set it, and leave
                // and a grouped click clear it.
                this.IsPressed = false;
                this.RaiseStateChanged();
            }
        }
        base.Refresh();
        base.OnMouseClick(e);
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        this.IsPressed = false;
        // A latched Down state survives the pointer leaving; any other state resets to None.
        if (this.ButtonState != WButtonState.Down)
        {
            this.ButtonState = WButtonState.None;
        }
        base.OnMouseLeave(e);
        base.Refresh();
    }

    protected override void OnMouseHover(EventArgs e)
    {
        if (this.ButtonState != WButtonState.Down)
        {
            this.IsPressed = true;
        }
        base.OnMouseHover(e);
        base.Refresh();
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);
        // While Down or Pressed, moving the pointer neither sets the flag nor repaints.
        if (this.ButtonState != WButtonState.Down && this.ButtonState != WButtonState.Pressed)
        {
            this.IsPressed = true;
            base.Refresh();
        }
    }
}
