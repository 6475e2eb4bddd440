/*
 * Custom-painted WinForms button that fills a rounded path with a vertical gradient and draws an
 * optional border, shadowed text and an image, repainting as hover and press state change with
 * mouse events. Instances are linked through a static dictionary keyed by GroupIndex. In a group
 * of two or more, a click releases every member and latches the clicked one Down. A lone button in
 * a nonzero group toggles, and a group-0 button shows Pressed only from mouse down until the
 * click. PushButton, ReleaseButton and group clicks raise OnStateChanged. Mouse entry runs a short
 * background loop that varies the hover shading amount and posts repaints through the
 * SynchronizationContext captured in the constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace uPhoto.Controls
{
    public class ButtonIOS : Control
    {
        #region private fields

        /// <summary>
        /// Built with a color matrix in the constructor, but paint code passes either null or the
        /// static _disabledImageAttributes, never this instance.
        /// </summary>
        private  ImageAttributes _imageAttributes;

        /// <summary>
        /// Top and bottom colors of the vertical gradient; their order swaps while the button is
        /// Down or Pressed.
        /// </summary>
        private Color _colorFrom;
        private Color _colorTo;

        private Color _colorBorder;

        private bool _hasBorder;

        /// <summary>
        /// When true, the image is drawn at Padding.Left and the text area starts to the right of
        /// it, overriding ImagePosition.
        /// </summary>
        private bool _imageToLeft;

        private bool _flatText;

        /// <summary>
        /// Used only when ImageToLeft is false and the image fits the control height: Right aligns
        /// the image to the right edge, any other value centers it.
        /// </summary>
        private HorizontalAlignment _imagePosition;

        /// <summary>
        /// Zero means the button acts alone on click; any other value makes the click follow the
        /// shared group rules in OnMouseClick.
        /// </summary>
        private int _groupIndex;

        private Image _image;

        /// <summary>
        /// True while the pointer is over the button and it is not latched Down; paint then darkens
        /// both gradient colors.
        /// </summary>
        protected bool _hover;

        protected WButtonState moState;

        private ButtonEdge _edge;
        /// <summary>
        /// Stored and exposed, but not read by the paint code.
        /// </summary>
        private bool _blueHighlight;

        private bool _dontScaleUpImage;

        /// <summary>
        /// Captured once at construction so background work can post repaints back to the creating
        /// thread.
        /// </summary>
        private readonly SynchronizationContext _uiContext;

        /// <summary>
        /// When set, mouse entry skips the background shading animation and refreshes at once.
        /// </summary>
        internal bool SkipHoverAnimation;

        /// <summary>
        /// When set, PaintToGraphics ignores _hover and keeps the gradient colors unchanged.
        /// </summary>
        internal bool NoHoverShading;

        /// <summary>
        /// Centered on both axes by the constructor; used for text in this class and in
        /// ButtonPointer, and exposed through Format so callers can change it.
        /// </summary>
        protected StringFormat _format = new StringFormat();

        /// <summary>
        /// Amount passed to Lerp toward black when hover shading applies; starts at 0.2, and
        /// AnimateHover overwrites it with 0, 0.05, 0.1 and 0.15 in turn, so after the first
        /// animation it stays at 0.15.
        /// </summary>
        private float _disabledBrightness = 0.2f;

        /// <summary>
        /// Corner radius handed to GetPath for both axes; hidden from the designer so it is never
        /// serialized into form code.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int RoundRadius = 2;

        /// <summary>
        /// Buttons sharing a GroupIndex act as one toggle group. The list is keyed by index and
        /// shared across all instances, so a button stays referenced here until it moves to another
        /// group or is disposed.
        /// </summary>
        private static Dictionary<int, List<ButtonIOS>> _groups = new Dictionary<int, List<ButtonIOS>>();

        #endregion

        #region public properties

        /// <summary>
        /// Sets user painting with double buffering so OnPaint does all drawing, and resize
        /// triggers a full repaint.
        /// </summary>
        public ButtonIOS()
        {
            _format.Alignment = StringAlignment.Center;
            _format.LineAlignment = StringAlignment.Center;

            SetStyle(ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.ResizeRedraw |
                     ControlStyles.SupportsTransparentBackColor |
                     ControlStyles.UserPaint,
                     true);

            DoubleBuffered = true;
            UpdateStyles();
            // Null when the control is created on a thread without a SynchronizationContext, in
            // which case UpdateUI has nothing to post to.
            _uiContext = SynchronizationContext.Current;

            _imageAttributes = new ImageAttributes();

            // In a ColorMatrix the fifth row adds fixed offsets to red, green and blue; the
            // identity rows keep the source channels.
            _imageAttributes.SetColorMatrix(new ColorMatrix(new float[][] { new float[] {1, 0, 0, 0, 0}, 
                                                                            new float[] {0, 1, 0, 0, 0}, 
                                                                            new float[] {0, 0, 1, 0, 0}, 
                                                                            new float[] {0, 0, 0, 1, 0}, 
                                                                            new float[] {0.0235f, 0.35f, 0.88f, 0, 1}  }), 
                                            ColorMatrixFlag.Default, 
                                            ColorAdjustType.Bitmap    );

            // Fills the shared static instance used for disabled images: every instance overwrites
            // it with the same matrix, which keeps color and multiplies alpha by 0.4, so an opaque
            // pixel (255) is drawn at alpha 102.
            _disabledImageAttributes.SetColorMatrix(new ColorMatrix(new float[][] { new float[] {1, 0, 0, 0, 0}, 
                                                                            new float[] {0, 1, 0, 0, 0}, 
                                                                            new float[] {0, 0, 1, 0, 0}, 
                                                                            new float[] {0, 0, 0, 0.4f, 0}, 
                                                                            new float[] {0, 0, 0, 0, 1}  }), 
                                            ColorMatrixFlag.Default, 
                                            ColorAdjustType.Bitmap    );
        }

        public virtual Color ColorFrom
        {
            get { return _colorFrom; }
            set { _colorFrom = value; }
        }

        public virtual Color ColorTo
        {
            get { return _colorTo; }
            set { _colorTo = value; }
        }

        public virtual Color ColorBorder
        {
            get { return _colorBorder; }
            set { _colorBorder = value; }
        }

        public virtual bool HasBorder
        {
            get { return _hasBorder; }
            set { _hasBorder = value; }
        }

        public virtual bool ImageToLeft
        {
            get { return _imageToLeft; }
            set { _imageToLeft = value; }
        }

        public virtual bool FlatText
        {
            get { return _flatText; }
            set { _flatText = value; }
        }

        public virtual HorizontalAlignment ImagePosition
        {
            get { return _imagePosition; }
            set { _imagePosition = value; }
        }

        /// <summary>
        /// Assigning goes through SetGroupIndex, so a button joins the _groups registry only once
        /// this setter runs, even for index 0.
        /// </summary>
        public virtual int GroupIndex
        {
            get { return _groupIndex; }
            set { SetGroupIndex(value);}
        }

        public virtual Image Image
        {
            get { return _image; }
            set { _image = value; }
        }

        /// <summary>
        /// Read-only; state changes only through mouse handlers, PushButton, ReleaseButton and
        /// ReleaseGroup.
        /// </summary>
        public WButtonState State
        {
            get { return moState; }
        }
        
        /// <summary>
        /// Used by ReleaseGroup; repaints before raising OnStateChanged so handlers see the updated
        /// control.
        /// </summary>
        private void SetState(WButtonState state)
        {
                moState = state;
                Refresh();
                OnButtonStateChanged();
        }

        /// <summary>
        /// Moves this button from the list of its current index to the list of the new one,
        /// creating that list on first use. Setting the same index again removes and re-adds it, so
        /// no duplicate entry appears.
        /// </summary>
        private void SetGroupIndex(int index)
        {
            if (_groups.ContainsKey(_groupIndex)){
                _groups[_groupIndex].Remove(this);
            }
            if ( !_groups.ContainsKey(index)){
                _groups.Add(index, new List<ButtonIOS>());
            }
            _groups[index].Add(this);
            _groupIndex = index;
        }

        /// <summary>
        /// Puts every member of the group back to None, raising OnStateChanged once per member,
        /// including the button that is about to latch.
        /// </summary>
        private static void ReleaseGroup(int index)
        {
            if (_groups.ContainsKey(index))
            {
                foreach (ButtonIOS b in _groups[index])
                {
                    b.SetState(WButtonState.None);
                }
            }
        }

        public virtual ButtonEdge Edge
        {
            get { return _edge; }
            set { _edge = value; }
        }

        /// <summary>
        /// Stored and exposed, but not read by the paint code.
        /// </summary>
        [DefaultValue(typeof(bool), "false")]
        public virtual bool BlueHighlight
        {
            get { return _blueHighlight; }
            set { _blueHighlight = value; }
        }

        public virtual bool DontScaleUpImage
        {
            get { return _dontScaleUpImage; }
            set { _dontScaleUpImage = value; }
        }

        /// <summary>
        /// Returns the live instance, so changes to it alter how later paints lay out text.
        /// </summary>
        public StringFormat Format
        {
            get { return _format; }
        }

        #endregion

        #region paint

        protected override void OnPaint(PaintEventArgs e)
        {
            PaintToGraphics(e, this.BackColor);
        }

        /// <summary>
        /// Paints in this order: gradient fill, border, shadow text, main text, then the image.
        /// Each later layer covers the earlier one. A Transparent backColor skips the clear, so
        /// whatever is already on the Graphics shows through.
        /// </summary>
        public void PaintToGraphics(PaintEventArgs e, Color backColor)
        {
            if (backColor != Color.Transparent) e.Graphics.Clear(backColor);


            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            Color c_colorFrom = this.ColorFrom;
            Color c_colorTo = this.ColorTo;

            // The shading uses the current _disabledBrightness, which AnimateHover changes while
            // the pointer enters.
            if (_hover && !NoHoverShading)
            {
                c_colorFrom = c_colorFrom.Lerp(Color.Black, _disabledBrightness);
                c_colorTo = c_colorTo.Lerp(Color.Black, _disabledBrightness);
            }

            // Swapping the colors while Down or Pressed inverts the gradient so the button looks
            // pushed in.
            LinearGradientBrush br = (moState == WButtonState.Down || moState == WButtonState.Pressed) ? new LinearGradientBrush(ClientRectangle, c_colorTo, c_colorFrom, LinearGradientMode.Vertical) : new LinearGradientBrush(ClientRectangle, c_colorFrom, c_colorTo, LinearGradientMode.Vertical);

            // Edge Left or Both squares the two left corners, and Right or Both squares the two
            // right corners; None rounds all four.
            bool roundTopLeft     = (this.Edge != ButtonEdge.Left   && this.Edge != ButtonEdge.Both);
            bool roundBottomLeft  = (this.Edge != ButtonEdge.Left   && this.Edge != ButtonEdge.Both);
            bool roundTopRight    = (this.Edge != ButtonEdge.Right  && this.Edge != ButtonEdge.Both);
            bool roundBottomRight = (this.Edge != ButtonEdge.Right  && this.Edge != ButtonEdge.Both);

            // The rectangle is one pixel smaller than the control so the one-pixel border stroke
            // on the right and bottom edges stays inside the client area.
            GraphicsPath b = GetPath(new RectangleF(0, 0, Width - 1, Height - 1), RoundRadius, RoundRadius,
                roundTopLeft, roundTopRight, roundBottomRight, roundBottomLeft);

            // The fill is skipped if either configured color is Transparent; the checks use the
            // property values, not the hover-shaded copies.
            if (this.ColorFrom != Color.Transparent)
            {
                if (this.ColorTo != Color.Transparent)
                {
                    e.Graphics.FillPath(br, b);
                }
            }

            if (this.HasBorder)
            {
                using (Pen pen = new Pen(this.ColorBorder))
                {
                    e.Graphics.DrawPath(pen, b);
                }
            }
            else
            {
                // Without a border, the outline is stroked with the fill brush, so the edge
                // matches the gradient instead of showing a separate line.
                using (Pen pen = new Pen(br))
                {
                    e.Graphics.DrawPath(pen, b);
                }
            }
            
            br.Dispose();
            b.Dispose();

            if (!string.IsNullOrEmpty(Text))
            {
                // Default text area is inset by twice the left padding: with Padding.Left 4 and
                // Width 100, it starts at X 8 and is 92 wide.
                Rectangle bounds = ClientRectangle;
                bounds.Width -= Padding.Left * 2;
                bounds.X = Padding.Left * 2;

                // With a left image the text area starts after padding plus the drawn image width.
                // For example, Padding.Left 4, a 16-pixel image and a DPI factor of 2 give an
                // offset of 4 + 32 = 36.
                if (Image!=null && ImageToLeft)
                {
                    int imageOffset = (Padding.Left*1) + (Image.Width * ((FontManager.DPIScaleFactor >= 2f && !DontScaleUpImage) ? 2 : 1));
                    bounds = ClientRectangle;
                    bounds.Width -= imageOffset;
                    bounds.X = imageOffset;
                }

                // Average of the text color channels picks the shadow: a light text color (above
                // 127) gets a dark shadow one pixel above, and a dark one gets a light shadow one
                // pixel below.
                int highLuminanceColorValue = (ForeColor.R + ForeColor.G + ForeColor.B)/3;

                Rectangle rectangleText = bounds;

                if (highLuminanceColorValue > 127)
                    rectangleText.Offset(0, -1);
                else
                    rectangleText.Offset(0, +1);

                Color colorForTextShadow = (highLuminanceColorValue > 127)
                                               ? Color.FromArgb(160, 0x20, 0x20, 0x20)
                                               : Color.FromArgb(160, 0xE6, 0xE6, 0xE6);

                // The chosen shadow color is blended by Lerp with the bottom gradient color so the
                // shadow tracks the button fill.
                colorForTextShadow = c_colorTo.Lerp(colorForTextShadow, 0.35f);

                // The shadow is drawn first so the main text drawn next covers it, leaving only
                // the one-pixel offset visible.
                if (!FlatText)
                {
                    using (SolidBrush brush = new SolidBrush(colorForTextShadow))
                    {
                        e.Graphics.DrawString(Text, Font, brush, rectangleText, _format);
                    }
                }

                using (SolidBrush brush = new SolidBrush(ForeColor))
                {
                    e.Graphics.DrawString(Text, Font, brush, bounds, _format);
                }
            }

            // Images are doubled only at a DPI scale factor of 2 or more, unless DontScaleUpImage
            // is set; a factor of 1.5 still draws them at native size.
            int scaleFactor = (FontManager.DPIScaleFactor >= 2f && !DontScaleUpImage) ? 2 : 1;

            if (Image!=null)
            {
                // The test uses the unscaled image height; taller images take the shrink-to-fit
                // path below.
                if (Image.Height <= Height)
                {
                    Size size = new Size(Image.Width*scaleFactor, Image.Height*scaleFactor);

                    // Nearest-neighbor keeps doubled pixel art sharp; the mode is reset to Default
                    // right after drawing.
                    e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                    int x = ImageToLeft ? Padding.Left : (ImagePosition==HorizontalAlignment.Right ? Width-size.Width: (Width - size.Width) / 2);

                    // Disabled buttons draw through _disabledImageAttributes to fade the image;
                    // enabled ones pass null and draw it unchanged.
                    e.Graphics.DrawImage(Image, new Rectangle(x, (Height - size.Height) / 2, size.Width, size.Height), 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, Enabled ? null : _disabledImageAttributes);
                    e.Graphics.InterpolationMode = InterpolationMode.Default;
                    return;
                }

                // Shrinks the image to two pixels less than the control height, keeping its aspect
                // ratio. For example, Height 30 and a 52x52 image give 26/52 = 0.5, so it is drawn
                // 26x26 and centered.
                double scaleAmount = (Height - 4)/(double)Image.Height;
                var newSize = new Size(Convert.ToInt32(Image.Width*scaleAmount), Convert.ToInt32(Image.Height*scaleAmount));
                // This path always centers the image horizontally, ignoring ImageToLeft and
                // ImagePosition, and moves it down one pixel while Pressed.
                e.Graphics.DrawImage(Image, new Rectangle((Width - newSize.Width)/2, (Height - newSize.Height)/2 + (moState==WButtonState.Pressed ? 1 : 0), newSize.Width, newSize.Height), 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, Enabled ? null : _disabledImageAttributes);
            }
        }
        
        /// <summary>
        /// Static and shared by all instances; each constructor reapplies its color matrix.
        /// </summary>
        internal static ImageAttributes _disabledImageAttributes = new ImageAttributes();

        /// <summary>
        /// Builds one closed figure clockwise from the top-left: for each corner with its flag set,
        /// a quarter arc inside a 2*radius box, otherwise a sharp corner, joined by straight edges.
        /// For example, with rect (0,0,99,29) and radius 2, the top-left arc lies in (0,0,4,4) and
        /// the top edge runs from (2,0) to (97,0). The caller owns and disposes the returned path.
        /// </summary>
        internal static GraphicsPath GetPath(RectangleF rect, float radiusx, float radiusy, bool roundTopLeft, 
                                             bool roundTopRight, bool roundBottomRight, bool roundBottomLeft)
        {
            PointF p1, p2;
            GraphicsPath path = new GraphicsPath();
            if (roundTopLeft)
            {
                RectangleF r = new RectangleF(rect.X, rect.Y, 2 * radiusx, 2 * radiusy);
                path.AddArc(r, 180, 90);
                p1 = new PointF(rect.X + radiusx, rect.Y);
            }
            else
                p1 = new PointF(rect.X, rect.Y);


            // The edge stops short of a rounded corner by the radius so it meets the start of that
            // corner's arc.
            if (roundTopRight)
                p2 = new PointF(rect.Right - radiusx, rect.Y);
            else
                p2 = new PointF(rect.Right, rect.Y);

            path.AddLine(p1, p2);

            if (roundTopRight)
            {
                RectangleF r = new RectangleF(rect.Right - 2 * radiusx, rect.Y, 2 * radiusx, 2 * radiusy);
                path.AddArc(r, 270, 90);
                p1 = new PointF(rect.Right, rect.Y + radiusy);
            }
            else
                p1 = new PointF(rect.Right, rect.Y);

            if (roundBottomRight)
                p2 = new PointF(rect.Right, rect.Bottom - radiusy);
            else
                p2 = new PointF(rect.Right, rect.Bottom);

            path.AddLine(p1, p2);

            if (roundBottomRight)
            {
                RectangleF r = new RectangleF(rect.Right - 2 * radiusx, rect.Bottom - 2 * radiusy, 2 * radiusx, 2 * radiusy);
                path.AddArc(r, 0, 90);
                p1 = new PointF(rect.Right - radiusx, rect.Bottom);
            }
            else
                p1 = new PointF(rect.Right, rect.Bottom);

            if (roundBottomLeft)
                p2 = new PointF(rect.X + radiusx, rect.Bottom);
            else
                p2 = new PointF(rect.X, rect.Bottom);

            path.AddLine(p1, p2);

            if (roundBottomLeft)
            {
                RectangleF r = new RectangleF(rect.X, rect.Bottom - 2 * radiusy, 2 * radiusx, 2 * radiusy);
                path.AddArc(r, 90, 90);
                p1 = new PointF(rect.X, rect.Bottom - radiusy);
            }
            else
                p1 = new PointF(rect.X, rect.Bottom);

            if (roundTopLeft)
                p2 = new PointF(rect.X, rect.Y + radiusy);
            else
                p2 = new PointF(rect.X, rect.Y);

            path.AddLine(p1, p2);

            // Closing the figure joins the last edge back to the first arc so FillPath and
            // DrawPath treat it as one shape.
            path.CloseFigure();
            return path;
        }

        #endregion

        #region mouse stuff


        /// <summary>
        /// Only ungrouped buttons show the transient Pressed look; grouped buttons change state
        /// only on click.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (GroupIndex==0){
                moState = WButtonState.Pressed;
            }
            Refresh();
            base.OnMouseDown(e);
        }

        /// <summary>
        /// For group 0 this ends the Pressed look; for other groups it applies radio or toggle
        /// behavior depending on group size.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (this.GroupIndex == 0)
            {
                moState = WButtonState.None;
            }
            else
            {
                // With several members, all are released first and then this one is set Down, so
                // exactly this button stays latched; clicking an already-Down member keeps it
                // Down.
                if (_groups[this.GroupIndex].Count > 1)
                {
                    ReleaseGroup(this.GroupIndex);
                    moState = WButtonState.Down;
                    _hover = false;
                    OnButtonStateChanged();
                }
                else
                {
                    // A single-member group toggles between Down and None on each click.
                    if (moState == WButtonState.Down)
                        ReleaseButton();
                    else
                        PushButton();
                }

            }
            Refresh();
            base.OnMouseClick(e);
        }

        /// <summary>
        /// A latched button never takes hover shading.
        /// </summary>
        protected override void OnMouseHover(EventArgs e)
        {
            if (moState != WButtonState.Down)
            {
                _hover = true;
            }
            Refresh();
            base.OnMouseHover(e);
        }

        /// <summary>
        /// Leaving clears a Pressed state that never reached a click, but keeps Down.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            _hover = false;
            Refresh();
            if (moState!=WButtonState.Down)
                moState=WButtonState.None;
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Declared async void so the UI thread stays free while AnimateHover runs on the thread
        /// pool; the final refresh and the base MouseEnter event follow only after the loop ends,
        /// about 200 ms later (four 50 ms sleeps).
        /// </summary>
        protected override async void OnMouseEnter(EventArgs e)
        {
            if (moState != WButtonState.Down)
            {
                _hover = true;
            }
            if ( !SkipHoverAnimation)
            {
                await Task.Run(()=>AnimateHover());
            }
            Refresh();
            BaseOnMouseEnter(e);
        }

        /// <summary>
        /// Safe to call from any thread: it posts a Refresh to the context captured at construction
        /// instead of painting directly.
        /// </summary>
        public void UpdateUI()
        {
            _uiContext.Post(RefreshCallback, 0);
        }

        /// <summary>
        /// Releases the whole group, including this button, before latching Down, so at most this
        /// one ends up Down.
        /// </summary>
        public void PushButton()
        {
            ReleaseGroup(this.GroupIndex);
            moState = WButtonState.Down;
            _hover = false;
            Refresh();
            OnButtonStateChanged();
        }

        public void ReleaseButton()
        {
            moState = WButtonState.None;
            _hover = false;
            Refresh();
            OnButtonStateChanged();
        }

        /// <summary>
        /// Raised after each programmatic state change and group click; not raised for the
        /// transient Pressed state.
        /// </summary>
        void OnButtonStateChanged()
        {
            if (OnStateChanged != null)
            {
                OnStateChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The base event runs first; then any state other than Down or Pressed turns on hover and
        /// repaints on every movement.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (moState!=WButtonState.Down && moState !=WButtonState.Pressed)
            {
                _hover = true;
                Refresh();
            }
        }

        public event EventHandler OnStateChanged;

        #endregion

        /// <summary>
        /// At DPI scale factors above 1, a font named FontFamilies.SegoeUISemibold is swapped for
        /// FontFamilies.SegoeUI at the same size and style. Reassigning Font reenters this handler,
        /// which stops because the name no longer matches.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            if (FontManager.DPIScaleFactor>1f)
            {
                if (Font.Name==FontFamilies.SegoeUISemibold)
                {
                    Font = new Font(FontFamilies.SegoeUI, Font.Size, Font.Style);
                }
            }
        }

        /// <summary>
        /// Runs off the UI thread; each step changes the shading amount and asks for a repaint via
        /// UpdateUI.
        /// </summary>
        private void AnimateHover()
        {
            for (int i = 0; i < 4; i++)
            {
                _disabledBrightness = 0.05f*i;
                UpdateUI();
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Wrapper that lets the async OnMouseEnter raise the base MouseEnter event after its
        /// await.
        /// </summary>
        private void BaseOnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
        }

        private void RefreshCallback(object state)
        {
            Refresh();
        }

        /// <summary>
        /// Removing the button from its group list on disposal stops later ReleaseGroup calls from
        /// reaching a disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _groups.ContainsKey(_groupIndex))
            {
                _groups[_groupIndex].Remove(this);
            }
            base.Dispose(disposing);
        }
    }
}
