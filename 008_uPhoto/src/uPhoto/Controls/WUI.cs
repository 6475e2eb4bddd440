/*
 * Three owner-drawn WinForms controls. WButton paints each frame into an offscreen bitmap and then
 * copies it to the screen. What it paints depends on its state (moState), the hover flag
 * (mbHovered) and Enabled. A static table keyed by GroupIndex lets buttons with a non-zero index
 * act as radio or toggle buttons. WHScrollBar turns its value, view size and total size into a
 * knob position and length with CalcBasicValues, builds the track and knob from shared skin
 * images, and turns mouse drags and clicks back into values. WSplitter clears its surface,
 * optionally tiles an image across it and draws its text.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace uPhoto.Controls
{
  public class WButton : WBaseControl
  {
    /// <summary>
    /// Offscreen surface that PaintButton draws into before copying it to the screen. It is created
    /// lazily and replaced on every resize.
    /// </summary>
    internal Bitmap buffer;

    /// <summary>
    /// Zero means a plain push button. Any other value puts the button into the matching list in
    /// groups, which changes how clicks are handled.
    /// </summary>
    private int groupIndex;

    private Color backColorDown;

    private Color backColorHover;

    private Padding labelPadding;

    private Padding imagePadding;

    private Color colorFrom;

    private Color colorTo;

    private bool gradientBackground;

    private Image buttonImage;

    private Image backgroundImagePressed;

    private Image backgroundImageHovered;

    private Image backgroundImageDown;

    private Image backgroundImageDisabled;

    private Image backImage;

    private EventHandler stateChanged;

    private ContentAlignment imageAlign = ContentAlignment.MiddleCenter;

    private ContentAlignment textAlign = ContentAlignment.MiddleCenter;

    private SolidBrush textBrush;

    public WButton()
    {
      // Text is drawn with this cached brush, so it must be rebuilt whenever ForeColor changes.
      textBrush = new SolidBrush(ForeColor);
    }

    /// <summary>
    /// Shared by every WButton in the process. Maps a group index to the buttons currently using
    /// it.
    /// </summary>
    private static Dictionary<int, List<WButton>> groups = new Dictionary<int, List<WButton>>();

    public virtual int GroupIndex
    {
      get
      {
        return groupIndex;
      }
      set
      {
        SetGroupIndex(value);
      }
    }

    public virtual Color BackColorDown
    {
      get
      {
        return backColorDown;
      }
      set
      {
        backColorDown = value;
      }
    }

    public virtual Color BackColorHover
    {
      get
      {
        return backColorHover;
      }
      set
      {
        backColorHover = value;
      }
    }

    public Padding LabelPadding
    {
      get
      {
        return labelPadding;
      }
      set
      {
        labelPadding = value;
      }
    }

    public Padding ImagePadding
    {
      get
      {
        return imagePadding;
      }
      set
      {
        imagePadding = value;
      }
    }

    public virtual Color ColorFrom
    {
      get
      {
        return colorFrom;
      }
      set
      {
        colorFrom = value;
      }
    }

    public virtual Color ColorTo
    {
      get
      {
        return colorTo;
      }
      set
      {
        colorTo = value;
      }
    }

    public virtual bool GradientBackground
    {
      get
      {
        return gradientBackground;
      }
      set
      {
        gradientBackground = value;
      }
    }

    public Image Image
    {
      get
      {
        return buttonImage;
      }
      set
      {
        buttonImage = value;
      }
    }

    public virtual Image BackgroundImagePressed
    {
      get
      {
        return backgroundImagePressed;
      }
      set
      {
        backgroundImagePressed = value;
      }
    }

    public virtual Image BackgroundImageHovered
    {
      get
      {
        return backgroundImageHovered;
      }
      set
      {
        backgroundImageHovered = value;
      }
    }

    public virtual Image BackgroundImageDown
    {
      get
      {
        return backgroundImageDown;
      }
      set
      {
        backgroundImageDown = value;
      }
    }

    public virtual Image BackgroundImageDisabled
    {
      get
      {
        return backgroundImageDisabled;
      }
      set
      {
        backgroundImageDisabled = value;
      }
    }

    public virtual Image BackImage
    {
      get
      {
        return backImage;
      }
      set
      {
        backImage = value;
      }
    }

    public event EventHandler OnStateChanged
    {
      add
      {
        // Lock-free subscribe: combine with the current delegate, then swap it in only if the
        // field still holds the value that was read; otherwise retry with the newer value.
        EventHandler eventHandler = stateChanged;
        EventHandler eventHandler2;
        do
        {
          eventHandler2 = eventHandler;
          EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
          eventHandler = System.Threading.Interlocked.CompareExchange(ref stateChanged, value2, eventHandler2);
        }
        while (eventHandler != eventHandler2);
      }
      remove
      {
        // Same compare-exchange retry loop as add, using Delegate.Remove.
        EventHandler eventHandler = stateChanged;
        EventHandler eventHandler2;
        do
        {
          eventHandler2 = eventHandler;
          EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
          eventHandler = System.Threading.Interlocked.CompareExchange(ref stateChanged, value2, eventHandler2);
        }
        while (eventHandler != eventHandler2);
      }
    }

    [DefaultValue(ContentAlignment.MiddleCenter)]
    public virtual ContentAlignment ImageAlign
    {
      get
      {
        return imageAlign;
      }
      set
      {
        imageAlign = value;
      }
    }

    [DefaultValue(ContentAlignment.MiddleCenter)]
    public virtual ContentAlignment TextAlign
    {
      get
      {
        return textAlign;
      }
      set
      {
        textAlign = value;
      }
    }

    protected override void OnHandleCreated(EventArgs e)
    {
      base.OnHandleCreated(e);
    }

    /// <summary>
    /// Moves the button out of its old group list and into the new one, creating the list when
    /// needed, so each button is only ever in the list for its current index. The group table is
    /// static, so a button is taken out of it when disposed.
    /// </summary>
    private void SetGroupIndex(int e)
    {
      // Setting the index a button already has removes it and adds it back, so it still appears
      // only once in that list.
      if (groups.ContainsKey(groupIndex))
      {
        groups[groupIndex].Remove(this);
      }
      if (!groups.ContainsKey(e))
      {
        groups.Add(e, new List<WButton>());
      }
      groups[e].Add(this);
      groupIndex = e;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && groups.ContainsKey(groupIndex))
      {
        groups[groupIndex].Remove(this);
      }
      base.Dispose(disposing);
    }

    private void RaiseStateChanged()
    {
      // Copying the field to a local first means a handler removed after the null check can't
      // leave a null delegate to invoke.
      EventHandler eventHandler = stateChanged;
      if (eventHandler == null)
      {
        return;
      }
      eventHandler(this, EventArgs.Empty);
    }

    private void SetState(WButtonState e)
    {
      // Repaints and raises the event only on a real change, so resetting a group notifies just
      // the buttons that leave another state.
      if (moState != e)
      {
        moState = e;
        Refresh();
        RaiseStateChanged();
      }
    }

    private static void ResetGroup(int e)
    {
      if (!groups.ContainsKey(e))
      {
        return;
      }
      foreach (WButton item in groups[e])
      {
        item.SetState(WButtonState.None);
      }
    }

    protected override void OnPaint(PaintEventArgs pevent)
    {
      PaintButton(pevent);
    }

    internal virtual void PaintButton(PaintEventArgs e)
    {
      Image image = default(Image);
      if (buffer == null)
      {
        buffer = new Bitmap(base.ClientSize.Width, base.ClientSize.Height);
      }
      // At a DPI scale of 2 or more every image is drawn at double size, so a 16x16 image covers
      // 32x32 pixels.
      int num = ((FontManager.DPIScaleFactor >= 2f) ? 2 : 1);
      using Graphics graphics = Graphics.FromImage(buffer);
      graphics.Clear(BackColor);
      graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
      if (BackImage != null)
      {
        graphics.DrawImage(BackImage, 0, 0);
      }
      // Pressed and Down swap in their own images when set, otherwise BackgroundImage. Down also
      // paints BackColorDown, and hovering paints BackColorHover only when no hover image exists.
      switch (moState)
      {
        case WButtonState.Pressed:
          image = ((BackgroundImagePressed != null) ? BackgroundImagePressed : BackgroundImage);
          break;
        case WButtonState.Down:
          {
            image = ((BackgroundImageDown != null) ? BackgroundImageDown : BackgroundImage);
            using (SolidBrush brush2 = new SolidBrush(BackColorDown))
            {
              graphics.FillRectangle(brush2, e.ClipRectangle);
              break;
            }
          }
        default:
          {
            image = BackgroundImage;
            if (mbHovered)
            {
              if (BackgroundImageHovered != null)
              {
                image = BackgroundImageHovered;
                break;
              }
              using SolidBrush brush3 = new SolidBrush(BackColorHover);
              graphics.FillRectangle(brush3, e.ClipRectangle);
            }
            break;
          }
      }
      // A disabled image overrides whichever image the state chose.
      if (!base.Enabled && BackgroundImageDisabled != null)
      {
        image = BackgroundImageDisabled;
      }
      if (image != null)
      {
        if (GradientBackground)
        {
          Rectangle clipRectangle = e.ClipRectangle;
          using LinearGradientBrush brush4 = new LinearGradientBrush(base.ClientRectangle, ColorFrom, ColorTo, LinearGradientMode.Vertical);
          graphics.FillRectangle(brush4, clipRectangle);
        }
        // The default spot is horizontally centred at Padding.Top. With Width 100 and a 40-pixel
        // image at scale 1, x is (100-40)/2 = 30.
        int x = (base.Width - image.Width * num) / 2;
        Point destPoint = new Point(x, base.Padding.Top);
        if (ImageAlign == ContentAlignment.MiddleLeft)
        {
          destPoint = new Point(0, (base.Height - image.Height * num) / 2);
        }
        if (ImageAlign == ContentAlignment.MiddleCenter)
        {
          destPoint = new Point((base.Width - image.Width * num) / 2, (base.Height - image.Height * num) / 2);
        }
        graphics.DrawImage(image, new Rectangle(destPoint, new Size(image.Width * num, image.Height * num)), new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
      }
      else
      {
        Rectangle clipRectangle = e.ClipRectangle;
        using LinearGradientBrush brush5 = new LinearGradientBrush(clipRectangle, Color.FromArgb(252, 252, 252), Color.FromArgb(179, 179, 179), 90f);
        graphics.FillRectangle(brush5, clipRectangle);
        // Shrinking by one keeps the right and bottom edges of the border inside the area, because
        // DrawRectangle covers width+1 by height+1 pixels.
        clipRectangle.Width--;
        clipRectangle.Height--;
        graphics.DrawRectangle(new Pen(Color.FromArgb(55, 55, 55)), clipRectangle);
      }
      if (Image != null)
      {
        // The foreground image is centred on the control and then shifted by ImagePadding.
        Point point = new Point((base.Width - Image.Width * num) / 2 + ImagePadding.Left, (base.Height - Image.Height * num) / 2 + ImagePadding.Top);
        graphics.DrawImage(Image, new Rectangle(point, new Size(Image.Size.Width * num, Image.Height * num)), new Rectangle(0, 0, Image.Width, Image.Height), GraphicsUnit.Pixel);
      }
      using (Font font = FontManager.GetFont(this, FontScale.NoScale))
      {
        SizeF sizeF = graphics.MeasureString(Text, font);
        graphics.TextContrast = 1;
        graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
        // Text is centred by its measured width unless aligned MiddleLeft. Its top is
        // LabelPadding.Top times the DPI factor, or, for BottomCenter, Height minus the text
        // height.
        int x = Convert.ToInt32((float)(base.Width - sizeF.Width) / 2f);
        if (TextAlign == ContentAlignment.MiddleLeft)
        {
          x = LabelPadding.Left;
        }
        int num2 = LabelPadding.Top * num;
        if (TextAlign == ContentAlignment.BottomCenter)
        {
          num2 = Convert.ToInt32((float)base.Height - sizeF.Height);
        }
        graphics.DrawString(Text, font, textBrush, x, num2);
      }
      // With no disabled image, a half-transparent (alpha 128) Gainsboro layer over the whole
      // control shows the disabled state.
      if (!base.Enabled && BackgroundImageDisabled == null)
      {
        using SolidBrush brush6 = new SolidBrush(Color.FromArgb(128, Color.Gainsboro));
        graphics.FillRectangle(brush6, new Rectangle(0, 0, base.Width, base.Height));
      }
      // The finished buffer is copied in one call, which keeps the partly drawn frame off the
      // screen.
      e.Graphics.DrawImage(buffer, 0, 0);
    }

    protected override void OnForeColorChanged(EventArgs e)
    {
      base.OnForeColorChanged(e);
      textBrush = new SolidBrush(ForeColor);
    }

    /// <summary>
    /// Left empty because PaintButton fills the whole control from its buffer.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs pevent)
    {
    }

    protected override void OnResize(EventArgs e)
    {
      if (buffer != null)
      {
        buffer.Dispose();
      }
      // Bitmap cannot be built with a zero width or height, so a collapsed control gets no buffer
      // here.
      buffer = (base.Width > 0 && base.Height > 0) ? new Bitmap(base.Width, base.Height) : null;
      base.OnResize(e);
      Refresh();
    }

    protected override void OnMouseDown(MouseEventArgs mevent)
    {
      // Only ungrouped buttons show the Pressed look while held; grouped buttons change state on
      // click.
      if (groupIndex == 0)
      {
        moState = WButtonState.Pressed;
      }
      base.OnMouseDown(mevent);
      Refresh();
    }

    /// <summary>
    /// Ungrouped buttons return to None. In a group of two or more the click clears every member
    /// and leaves this one Down, so clicking the already-down button keeps it Down and raises the
    /// event twice. A button alone in its group toggles between Down and None.
    /// </summary>
    protected override void OnMouseClick(MouseEventArgs e)
    {
      if (groupIndex == 0)
      {
        moState = WButtonState.None;
      }
      else if (groups[groupIndex].Count > 1)
      {
        ResetGroup(groupIndex);
        moState = WButtonState.Down;
        mbHovered = false;
        RaiseStateChanged();
      }
      else if (moState == WButtonState.Down)
      {
        ReleaseButton();
      }
      else
      {
        PushButton();
      }
      Refresh();
      base.OnMouseClick(e);
    }

    /// <summary>
    /// Selects the button from code: clears its group, marks it Down, repaints and notifies. It can
    /// be called whatever the group index is.
    /// </summary>
    public void PushButton()
    {
      ResetGroup(groupIndex);
      moState = WButtonState.Down;
      mbHovered = false;
      Refresh();
      RaiseStateChanged();
    }

    /// <summary>
    /// Clears Down and hover without touching other group members, then repaints and notifies.
    /// </summary>
    public void ReleaseButton()
    {
      moState = WButtonState.None;
      mbHovered = false;
      Refresh();
      RaiseStateChanged();
    }

    protected override void OnMouseLeave(EventArgs e)
    {
      mbHovered = false;
      // A Down button stays Down after the mouse leaves; Pressed or hovered looks are dropped.
      if (moState != WButtonState.Down)
      {
        moState = WButtonState.None;
      }
      base.OnMouseLeave(e);
      Refresh();
    }

    protected override void OnMouseHover(EventArgs e)
    {
      if (moState != WButtonState.Down)
      {
        mbHovered = true;
      }
      base.OnMouseHover(e);
      Refresh();
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);
      // Hover highlighting is skipped while the button is Down or being held.
      if (moState != WButtonState.Down && moState != WButtonState.Pressed)
      {
        mbHovered = true;
        Refresh();
      }
    }
  }
  public class WHScrollBar : uScrollBarBase
  {
    public WHScrollBar()
    {
      // The width of the end cap, in pixels, that the track leaves free on the left.
      miCapDepth = 7;
    }

    protected override Bitmap RenderKnob(int KnobWidth, int CapDepth)
    {
      // The knob is never narrower than 25 pixels, matching the minimum in CalcBasicValues.
      int width = (KnobWidth < 25) ? 25 : KnobWidth;
      Bitmap result = new Bitmap(width, (Skin.KnobImage != null) ? Skin.KnobImage.Height : base.Height);
      using Graphics graphics = Graphics.FromImage(result);
      int num = ((Skin.KnobLeft != null) ? Skin.KnobLeft.Width : 0);
      int num2 = ((Skin.KnobRight != null) ? Skin.KnobRight.Width : 0);
      graphics.FillRectangle(Brushes.Transparent, num, 0, ((Image)result).Width - num2, ((Image)result).Height);
      if (Skin.KnobImage != null)
      {
        // The middle of the knob, between the two end images, is tiled with the knob texture.
        graphics.FillRectangle(Skin.KnobBrush, num, 0, ((Image)result).Width - num2 - num, ((Image)result).Height);
      }
      if (Skin.KnobLeft != null)
      {
        graphics.DrawImageUnscaled(Skin.KnobLeft, 0, 0);
      }
      if (Skin.KnobRight != null)
      {
        // The right end image is drawn flush with the knob's right edge.
        graphics.DrawImageUnscaled(Skin.KnobRight, width - Skin.KnobRight.Width, 0);
      }
      return result;
    }

    /// <summary>
    /// Maps the value onto pixels. With Width 207 and cap 7, EffectiveWidth is 200. With view 250
    /// of total 1000, KnobLength is 50. Value 375 is half of the 750 range, giving 0.5*(200-50-7)+7
    /// = 78.5, which Convert.ToInt32 rounds to the even number 78.
    /// </summary>
    protected override void CalcBasicValues(out int EffectiveWidth, out int KnobLength, out int KnobPos)
    {
      EffectiveWidth = base.Width - miCapDepth;
      KnobLength = Math.Max(25, Convert.ToInt32((double)miViewSize / (double)miTotalSize * EffectiveWidth));
      KnobPos = Convert.ToInt32((double)miValue / (double)(miTotalSize - miViewSize) * (EffectiveWidth - KnobLength - miCapDepth) + miCapDepth);
    }

    protected override Bitmap RenderControl()
    {
      Bitmap result = new Bitmap(base.Width, base.Height);
      CalcBasicValues(out var _, out var KnobLength, out var KnobPos);
      // The knob bitmap exists only for this frame and is disposed once drawn; the returned
      // control bitmap belongs to the caller.
      Bitmap image = RenderKnob(KnobLength, miCapDepth);
      using (Graphics graphics = Graphics.FromImage(result))
      {
        graphics.Clear(BackColor);
        if (Skin.TrackImage != null)
        {
          graphics.FillRectangle(Skin.TrackBrush, 0, 0, base.Width, base.Height);
        }
        if (Skin.LeftCap != null)
        {
          graphics.DrawImageUnscaled(Skin.LeftCap, 0, 0);
        }
        if (Skin.RightCap != null)
        {
          graphics.DrawImageUnscaled(Skin.RightCap, base.Width - Skin.RightCap.Width, 0);
        }
        graphics.DrawImageUnscaled(image, KnobPos, 0);
        ((Image)image).Dispose();
      }
      return result;
    }

    protected override void OnMouseDown(MouseEventArgs mevent)
    {
      moState = WButtonState.Pressed;
      // The start point and start value are kept so that OnMouseMove can compute drags relative to
      // them.
      moMouse_DownPoint = mevent.Location;
      miValue_DownPoint = miValue;
      base.OnMouseDown(mevent);
      CalcBasicValues(out var _, out var KnobLength, out var KnobPos);
      // When pressing outside the knob the move handler runs with zero offset, so the value stays
      // the same but a value-changed event is still raised. The actual jump happens in OnMouseUp.
      if (mevent.X < KnobPos || mevent.X > KnobPos + KnobLength)
      {
        OnMouseMove(mevent);
      }
      Invalidate();
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);
      if (moState == WButtonState.Pressed)
      {
        CalcBasicValues(out var EffectiveWidth, out var KnobLength, out var _);
        Point location = e.Location;
        int num = location.X - moMouse_DownPoint.X;
        // The pixel offset is scaled from knob travel to value range. With EffectiveWidth 200,
        // KnobLength 50 and range 750, dragging 30 pixels adds 30/150*750 = 150.
        int value = Convert.ToInt32((double)miValue_DownPoint + (double)num / ((double)EffectiveWidth - (double)KnobLength) * (double)(miTotalSize - miViewSize));
        SetValue(value);
        RaiseValueChangedEvent();
      }
    }

    protected override void OnMouseUp(MouseEventArgs mevent)
    {
      base.OnMouseUp(mevent);
      CalcBasicValues(out var EffectiveWidth, out var KnobLength, out var KnobPos);
      // Only a click that didn't move and landed outside the knob jumps the value.
      if (mevent.Location == moMouse_DownPoint && (mevent.X < KnobPos || mevent.X > KnobPos + KnobLength))
      {
        // Picks the value whose knob would be centred on the click. At x 100 with a 50-pixel knob,
        // (100-25)/150*750 gives 375.
        int value = Convert.ToInt32((double)(moMouse_DownPoint.X - KnobLength / 2) / ((double)EffectiveWidth - (double)KnobLength) * (double)(miTotalSize - miViewSize));
        SetValue(value);
        RaiseValueChangedEvent();
      }
    }

    /// <summary>
    /// Skin images and their tiling brushes are static, so they are loaded once and shared by every
    /// scroll bar.
    /// </summary>
    private sealed class Skin
    {
      internal static Image TrackImage = global::jg.ilt();

      internal static Image LeftCap = global::jg.buj();

      internal static Image LeftCapPressed = global::jg.buk();

      internal static Image RightCap = global::jg.bul();

      internal static Image RightCapPressed = global::jg.bum();

      internal static Image KnobImage = global::jg.buo();

      internal static Image KnobLeft = global::jg.bun();

      internal static Image KnobRight = global::jg.bup();

      internal static TextureBrush KnobBrush = new TextureBrush(KnobImage, WrapMode.Tile);

      internal static TextureBrush TrackBrush = new TextureBrush(TrackImage, WrapMode.Tile);
    }
  }
  public class WSplitter : Splitter
  {
    private Image image;

    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Defaults to 9-point Arial through FontManager with ScaleDown.
    /// </summary>
    private Font font = FontManager.GetFont(FontFamilies.Arial, 9f, FontStyle.Regular, FontScale.ScaleDown);

    public WSplitter()
    {
    }

    public Image Image
    {
      get
      {
        return image;
      }
      set
      {
        image = value;
      }
    }

    public Font Font
    {
      get
      {
        return font;
      }
      set
      {
        font = value;
      }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      e.Graphics.Clear(BackColor);
      // The image is tiled only when docked Top, Bottom, Fill or None.
      if ((base.Dock == DockStyle.Top || base.Dock == DockStyle.Bottom || base.Dock == DockStyle.Fill || base.Dock == DockStyle.None) && Image != null)
      {
        // One extra tile covers the remainder: Width 100 with a 30-pixel image draws 4 tiles
        // covering 120 pixels. Each tile is stretched to the full control height.
        for (int i = 0; i < base.Width / Image.Width + 1; i++)
        {
          e.Graphics.DrawImage(Image, new Rectangle(i * Image.Width, 0, Image.Width, base.Height), new Rectangle(0, 0, Image.Width - 1, Image.Height), GraphicsUnit.Pixel);
        }
      }
      e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
      e.Graphics.TextContrast = 0;
      // Text is drawn in black at the padding offset, whatever ForeColor is.
      e.Graphics.DrawString(Text, font, Brushes.Black, base.Padding.Left, base.Padding.Top);
    }

    protected override void OnSizeChanged(EventArgs e)
    {
      // Double buffering and a full invalidation keep the splitter from flickering or showing old
      // tiles after a resize.
      DoubleBuffered = true;
      base.OnSizeChanged(e);
      Invalidate();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
    }
  }
}
