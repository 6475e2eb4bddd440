/*
 * Holds one labelled rectangle shown over an image, together with its FaceViewModel and a set of
 * plain UI state flags for editing, visibility, change tracking, deletion, newness, renaming and
 * emphasis. Project turns the stored rectangle into pixel coordinates for a given image size.
 */
using System;
using System.Drawing;
using uStorage.ViewModel;

namespace Calretec.BusinessLogic;

public class GLRect
{
    public FaceViewModel ViewModel;
    public string Text;
    public RectangleF Rectangle;
    private bool _editable = false;
    public bool Editable
    {
        get => _editable;
        set => _editable = value;
    }

    private bool _visible = false;
    public bool Visible
    {
        get => _visible;
        set => _visible = value;
    }

    private bool _dirty = false;
    public bool Dirty
    {
        get => _dirty;
        set => _dirty = value;
    }

    private bool _deleted = false;
    public bool Deleted
    {
        get => _deleted;
        set => _deleted = value;
    }

    private bool _new = false;
    public bool New
    {
        get => _new;
        set => _new = value;
    }
    private bool _isrenaming = false;
    public bool IsRenaming
    {
        get => _isrenaming;
        set => _isrenaming = value;
    }

    public Size TagSize;

    private bool _accent = false;
    public bool Accent
    {
        get => _accent;
        set => _accent = value;
    }

    /// <summary>
    /// Multiplies each coordinate by the target size, so Rectangle holds fractions of the image.
    /// For example, (0.25, 0.1, 0.5, 0.2) on 800x600 gives (200, 60, 400, 120). Convert.ToInt32
    /// rounds halves to even, so 2.5 becomes 2.
    /// </summary>
    public Rectangle Project(Size size)
    {
        return new Rectangle(Convert.ToInt32(size.Width * this.Rectangle.X), Convert.ToInt32(size.Height * this.Rectangle.Y),
            Convert.ToInt32(size.Width * this.Rectangle.Width), Convert.ToInt32(size.Height * this.Rectangle.Height));
    }
}
