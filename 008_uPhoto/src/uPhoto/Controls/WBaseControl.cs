/*
 * Base for self-painted controls: its styles make all painting happen in user code,
 * double-buffered and opaque. It accepts drag-drop and tab focus, and exposes moState read-only
 * through State.
 */
using System.Windows.Forms;
namespace uPhoto.Controls;

public class WBaseControl : Control
{
    protected WButtonState moState;

    protected bool mbHovered;

    public WButtonState State => moState;

    public WBaseControl()
    {
        SetStyle(ControlStyles.UserPaint, true);
        SetStyle(ControlStyles.DoubleBuffer, true);
        SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        SetStyle(ControlStyles.ResizeRedraw, true);
        SetStyle(ControlStyles.Opaque, true);
        SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        UpdateStyles();
        base.AllowDrop = true;
        TabStop = true;
    }
}
