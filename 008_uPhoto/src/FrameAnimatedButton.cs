/*
 * Base for a button drawn from bitmaps that subclasses supply. OnPaint draws the bitmap from
 * GetCurrentFrameBitmap unscaled at the top-left, or only clears to the back colour once
 * currentFrame reaches frameCount - 1. Entering and leaving set isHovered and repaint. Releasing
 * resets ButtonState, replays the event as a move and repaints. Key events are marked unhandled,
 * and the button takes no tab stop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using uPhoto.Controls;

internal abstract class FrameAnimatedButton : StatefulButtonBase
{
    protected bool isHovered;

    protected Point mouseLocation;

    protected int hoverState;

    private EventHandler animationTick;

    protected int frameCount = 10;

    protected int currentFrame = 1;

    protected int frameStep = 0;

    protected int frameOffset;

    protected abstract Bitmap GetFrameBitmap(int uWidth, int uHeight);

    protected abstract void GetFrameDimensions(out int uSize, out int uhover, out int udown);

    protected abstract Bitmap GetCurrentFrameBitmap();

    public FrameAnimatedButton()
    {
        base.TabStop = false;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        // With frameCount 10, frames 9 and up only clear; frames below 9 are drawn.
        if (currentFrame >= frameCount - 1)
        {
            e.Graphics.Clear(base.BackColor);
            return;
        }
        Bitmap el = GetCurrentFrameBitmap();
        e.Graphics.DrawImageUnscaled(el, 0, 0);
        // OnPaint owns the returned bitmap and disposes it once it is drawn.
        el.Dispose();
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        ButtonState = WButtonState.None;
        base.OnMouseUp(e);
        OnMouseMove(e);
        Refresh();
    }

    protected override void OnMouseEnter(EventArgs e)
    {
        base.OnMouseEnter(e);
        isHovered = true;
        Refresh();
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);
        isHovered = false;
        Refresh();
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        e.Handled = false;
    }

    protected override void OnKeyPress(KeyPressEventArgs e)
    {
        e.Handled = false;
    }

    protected override void OnKeyUp(KeyEventArgs e)
    {
        e.Handled = false;
    }
}
