/*
 * Draws one person row entirely in OnPaint, double-buffered and opaque, with an empty
 * OnPaintBackground so no separate background pass runs. With no model it only clears to the back
 * colour. A selected model also gets the divider image and the selected back image. The person's
 * name is drawn in white next to an optional scaled face chip.
 */
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Drawing;
using System.Windows.Forms;
using Calretec.UI.UIBlocks;

namespace uPhoto.Controls.UserControls;

public class ucFaceItem : UserControl
{
    /// <summary>
    /// This is the backing field for Model; setting it does not invalidate, so the owner must
    /// refresh to repaint.
    /// </summary>
    private PersonItemModel Face;

    private Image DivImage;

    private Image BackImage;

    private Image SelectedBackImage;

    private IContainer components;

    public virtual PersonItemModel Model
    {
        get
        {
            return Face;
        }
        set
        {
            Face = value;
        }
    }

    public ucFaceItem()
    {
        DivImage = global::Calretec.UI.Properties.Resources.FaceItemsBarDividerImage;
        BackImage = global::Calretec.UI.Properties.Resources.FaceItemBackImage;
        SelectedBackImage = global::Calretec.UI.Properties.Resources.FaceItemSelectedBackImage;
        InitializeComponent();
        SetStyle(ControlStyles.UserPaint, true);
        SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        SetStyle(ControlStyles.ResizeRedraw, true);
        // Opaque together with the empty OnPaintBackground means OnPaint must cover every pixel
        // itself.
        SetStyle(ControlStyles.Opaque, true);
        SetStyle(ControlStyles.DoubleBuffer, true);
        SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        DoubleBuffered = true;
        UpdateStyles();
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        // Clearing first is needed because nothing else paints the background; without it stale
        // pixels from earlier frames would remain.
        e.Graphics.Clear(BackColor);
        e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
        if (Model != null)
        {
            if (Model.Selected)
            {
                e.Graphics.DrawImage(DivImage, ClientRectangle);
            }
            if (Model.FaceChip != null)
            {
                // The chip target sits at (13, 6) and is 24 by 24 before FontManager scaling; the
                // whole source image is stretched into it.
                var rc = new Rectangle(0, 0, 24, 24);
                rc.Offset(13, 6);
                e.Graphics.DrawImage(Model.FaceChip,
                    new Rectangle(rc.Location, FontManager.ScaleSize(rc.Size)),
                    new Rectangle(0, 0, Model.FaceChip.Width, Model.FaceChip.Height),
                    GraphicsUnit.Pixel);
            }
            // The back image is drawn after the chip at a fixed, unscaled (11, 4), so it lands on
            // top of the chip.
            e.Graphics.DrawImage(Model.Selected ? SelectedBackImage : BackImage, 11, 4);
            // The name offsets are scaled, unlike the image positions above.
            e.Graphics.DrawString(Model.Person.Name, Font, Brushes.White, FontManager.ScaleInteger(46), FontManager.ScaleInteger(6));
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        SuspendLayout();
        AutoScaleMode = AutoScaleMode.None;
        BackgroundImageLayout = ImageLayout.Stretch;
        Font = new System.Drawing.Font(BaseSettings.UiFontName, 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
        Name = "ucFaceItem";
        Size = new Size(192, 34);
        ResumeLayout(false);
    }
}
