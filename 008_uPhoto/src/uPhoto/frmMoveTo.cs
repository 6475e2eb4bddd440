/*
 * A modal picker that lets the user choose an event or album from a list narrowed by typed text.
 * The caller calls Init to load the candidates, shows the form, and then reads SelectedTarget and
 * TargetName after it closes. The list is owner-drawn, and item thumbnails are cached in a static
 * dictionary that every instance shares. Finit must run before the dialog closes: it captures the
 * typed text, disposes the cached bitmaps and sets a flag so later repaints draw only text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using uStorage.Data;

namespace uPhoto {
    public class frmMoveTo : Calretec.UI.FormTR, uPhoto.Controls.ITranslate {
        /// <summary>
        /// Result of the dialog, kept in step with the list selection and cleared when the filter
        /// matches nothing.
        /// </summary>
        public PictureFileParent SelectedTarget;

        /// <summary>
        /// Set from the text box in Finit, so it holds whatever was typed when the dialog closed,
        /// whichever button closed it.
        /// </summary>
        public string TargetName;

        /// <summary>
        /// Full candidate set keyed by ObjID, which txtName_TextChanged filters to refill the
        /// visible list.
        /// </summary>
        private Dictionary<int, PictureFileParent> _targets;

        /// <summary>
        /// Once true, DrawItem stops creating or drawing thumbnails, because Finit has disposed
        /// them.
        /// </summary>
        private bool _finalized;

        /// <summary>
        /// In album mode the title text changes, Move stays enabled without a selection, and Enter
        /// accepts typed text alone.
        /// </summary>
        private bool _albums;

        private System.ComponentModel.IContainer components;

        private Button btnMove;

        private Button btnCancel;

        private Label lblTitle;

        private Panel pnlList;

        private ListBox lstTargets;

        private Label lblName;

        private TextBox txtName;

        public frmMoveTo() {
            InitializeComponent();
            lstTargets.Font = new Font(uPhoto.Controls.FontFamilies.SegoeUISemibold, 10f, FontStyle.Regular);
        }

        /// <summary>
        /// Static, so thumbnails persist across dialog instances until some instance's Finit clears
        /// them.
        /// </summary>
        private static Dictionary<object, Bitmap> _thumbnails = new Dictionary<object, Bitmap>();

        public override void Translate() {
            Text = TR.frmMoveTo.Move_Photos;
            btnCancel.Text = TR.Buttons.Cancel;
            btnMove.Text = TR.frmMoveTo.Move_Photos;
            // The title depends on _albums, so it shows the right mode only if Translate runs
            // after Init.
            lblTitle.Text = _albums ? TR.frmMoveTo.Select_an_Album_where : TR.frmMoveTo.Select_an_Event_where;
            lblName.Text = TR.frmSafeProperty.Name;
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            Graphics graphics = CreateGraphics();
            SizeF size = graphics.MeasureString(TR.frmMoveTo.Move_Photos, btnMove.Font);
            // Width is the measured caption plus 32 scaled units, with a floor of 120 scaled
            // units. For example, a 70 px caption at scale 1 gives 102, which is raised to 120.
            float moveWidth = size.Width + uPhoto.Controls.FontManager.ScaleInteger(32);
            moveWidth = Math.Max(moveWidth, (float)uPhoto.Controls.FontManager.ScaleInteger(120));
            size = graphics.MeasureString(TR.Buttons.Cancel, btnCancel.Font);
            float cancelWidth = size.Width + uPhoto.Controls.FontManager.ScaleInteger(32);
            cancelWidth = Math.Max(cancelWidth, (float)uPhoto.Controls.FontManager.ScaleInteger(120));
            btnMove.Width = Convert.ToInt32(moveWidth);
            btnCancel.Width = Convert.ToInt32(cancelWidth);
            // Right-aligns Cancel with the list panel after its width changes.
            btnCancel.Left = pnlList.Right - btnCancel.Width;
            graphics.Dispose();
        }

        public void Init(List<PictureFileParent> events, bool albums) {
            _albums = albums;
            lstTargets.DrawMode = DrawMode.OwnerDrawVariable;
            // ToDictionary throws on duplicate ObjID values.
            _targets = events.ToDictionary(target => target.ObjID, target => target);
            lstTargets.Items.Clear();
            _targets.ForEach(pair => lstTargets.Items.Add(pair.Value));
            UpdateMoveButton();
        }

        private void UpdateMoveButton() {
            // The Move button needs a selected item unless the dialog is in album mode.
            btnMove.Enabled = (lstTargets.Items.Count > 0 && lstTargets.SelectedItem != null) || _albums;
            Refresh();
        }

        public void Finit() {
            TargetName = txtName.Text;
            _finalized = true;
            // Disposes every cached bitmap, including those added by other instances.
            _thumbnails.ForEach(pair => pair.Value.Dispose());
            _thumbnails.Clear();
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            Finit();
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnMove_Click(object sender, EventArgs e) {
            Finit();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void lstTargets_MeasureItem(object sender, MeasureItemEventArgs e) {
            e.ItemWidth = lstTargets.Width;
            // Fixed row height matching the 64-unit image column used in DrawItem.
            e.ItemHeight = uPhoto.Controls.FontManager.ScaleInteger(64);
        }

        private void lstTargets_DrawItem(object sender, DrawItemEventArgs e) {
            e.DrawBackground();
            ListBox listBox = sender as ListBox;
            // Index is -1 when the list is empty, so nothing beyond the background is drawn.
            if (e.Index < 0 || e.Index >= listBox.Items.Count)
                return;
            PictureFileParent target = (PictureFileParent)listBox.Items[e.Index];
            if (!_finalized) {
                if (!_thumbnails.ContainsKey(target)) {
                    Bitmap source = global::dg.GetTargetImage(target, uPhoto.Controls.FontManager.ScaleInteger(48));
                    // Copies the source onto a transparent 32bpp ARGB bitmap, which is then
                    // cached.
                    Bitmap thumbnail = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb);
                    using (Graphics graphics = Graphics.FromImage(thumbnail)) {
                        graphics.Clear(Color.Transparent);
                        graphics.DrawImage(source, 0, 0);
                        global::mo.SetScreenResolution(thumbnail);
                        _thumbnails.Add(target, thumbnail);
                    }
                }
            }
            int padding = uPhoto.Controls.FontManager.ScaleInteger(8);
            int imageWidth = uPhoto.Controls.FontManager.ScaleInteger(64);
            if (!_finalized)
                e.Graphics.DrawImage(_thumbnails[target], e.Bounds.Left + padding, e.Bounds.Top);
            using (StringFormat format = new StringFormat()) {
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisPath;
                // Text starts after the image column plus padding. At scale 1 with a 324 px row,
                // that is x = 72 and width = 260.
                RectangleF textBounds = new RectangleF(e.Bounds.Left + imageWidth + padding, e.Bounds.Top, e.Bounds.Width - imageWidth, e.Bounds.Height);
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                    e.Graphics.DrawString(target.Name, listBox.Font, SystemBrushes.HighlightText, textBounds, format);
                else {
                    using (SolidBrush brush = new SolidBrush(e.ForeColor)) {
                        e.Graphics.DrawString(target.Name, listBox.Font, brush, textBounds, format);
                    }
                }
                e.DrawFocusRectangle();
            }
        }

        private void txtName_TextChanged(object sender, EventArgs e) {
            lstTargets.SuspendLayout();
            lstTargets.Items.Clear();
            // An empty filter matches every target. Setting SelectedIndex to 0 raises
            // SelectedIndexChanged, which updates SelectedTarget.
            _targets.Where(MatchesFilter).ForEach(pair => lstTargets.Items.Add(pair.Value));
            if (lstTargets.Items.Count > 0)
                lstTargets.SelectedIndex = 0;
            else
                SelectedTarget = null;
            lstTargets.ResumeLayout();
            UpdateMoveButton();
        }

        private void txtName_KeyUp(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Down) {
                lstTargets.Focus();
                // Down moves focus into the list and advances one row, clamped to the last row.
                // With no selection it goes to row 0; with an empty list Min gives -1, so nothing
                // is selected.
                lstTargets.SelectedIndex = Math.Min(lstTargets.Items.Count - 1, lstTargets.SelectedIndex + 1);
            }
            // Enter accepts the selected item. Failing that, in album mode, it accepts non-empty
            // typed text with SelectedTarget left as is.
            if (e.KeyCode == Keys.Enter)
                if (lstTargets.Items.Count > 0 && lstTargets.SelectedItem != null) {
                    SelectedTarget = (PictureFileParent)lstTargets.SelectedItem;
                    btnMove_Click(null, null);
                }
                else if (!string.IsNullOrEmpty(txtName.Text) && _albums) {
                    TargetName = txtName.Text;
                    btnMove_Click(null, null);
                }
        }

        private void lstTargets_KeyPress(object sender, KeyPressEventArgs e) {
            // '\r' is how Enter arrives in KeyPress.
            if (e.KeyChar == '\r' && lstTargets.Items.Count > 0 && lstTargets.SelectedItem != null) {
                SelectedTarget = (PictureFileParent)lstTargets.SelectedItem;
                btnMove_Click(null, null);
            }
        }

        private void frmMoveTo_KeyPress(object sender, KeyPressEventArgs e) {
            // KeyPreview lets the form see Escape before the focused control, and Handled stops
            // further processing.
            if (e.KeyChar == (char)Keys.Escape) {
                e.Handled = true;
                btnCancel_Click(null, null);
            }
        }

        private void txtName_Enter(object sender, EventArgs e) {
            // Selecting all on focus makes typing replace the previous filter.
            txtName.SelectAll();
        }

        private void lstTargets_SelectedIndexChanged(object sender, EventArgs e) {
            // The type check keeps a null or foreign item from overwriting SelectedTarget.
            if (lstTargets.SelectedItem is PictureFileParent)
                SelectedTarget = lstTargets.SelectedItem as PictureFileParent;
            UpdateMoveButton();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style layout that wires every event handler above. KeyPreview is set here so
        /// the form-level Escape handler works.
        /// </summary>
        private void InitializeComponent() {
            btnMove = new Button();
            btnCancel = new Button();
            lblTitle = new Label();
            pnlList = new Panel();
            lstTargets = new ListBox();
            lblName = new Label();
            txtName = new TextBox();
            pnlList.SuspendLayout();
            SuspendLayout();
            btnMove.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnMove.Font = new Font(global::jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            btnMove.Location = new Point(29, 380);
            btnMove.Name = global::jx.byw(-1980257104);
            btnMove.Size = new Size(120, 30);
            btnMove.TabIndex = 3;
            btnMove.Text = global::jx.byw(-1980259191);
            btnMove.UseVisualStyleBackColor = true;
            btnMove.Click += new EventHandler(btnMove_Click);
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Font = new Font(global::jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            btnCancel.Location = new Point(234, 380);
            btnCancel.Name = global::jx.byw(-1980282107);
            btnCancel.Size = new Size(120, 30);
            btnCancel.TabIndex = 4;
            btnCancel.Text = global::jx.byw(-1980282091);
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            lblTitle.Dock = DockStyle.Top;
            lblTitle.Font = new Font(global::jx.byw(-1980278877), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
            lblTitle.Location = new Point(0, 0);
            lblTitle.Name = global::jx.byw(-1980294783);
            lblTitle.Size = new Size(379, 39);
            lblTitle.TabIndex = 10;
            lblTitle.Text = global::jx.byw(-1980259169);
            lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            pnlList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pnlList.BackColor = Color.FromArgb(204, 204, 204);
            pnlList.Controls.Add(lstTargets);
            pnlList.Location = new Point(28, 98);
            pnlList.Name = global::jx.byw(-1980273746);
            pnlList.Padding = new Padding(1);
            pnlList.Size = new Size(326, 268);
            pnlList.TabIndex = 11;
            lstTargets.BackColor = Color.FromArgb(254, 254, 254);
            lstTargets.BorderStyle = BorderStyle.None;
            lstTargets.Dock = DockStyle.Fill;
            lstTargets.DrawMode = DrawMode.OwnerDrawVariable;
            lstTargets.FormattingEnabled = true;
            lstTargets.Location = new Point(1, 1);
            lstTargets.Name = global::jx.byw(-1980261553);
            lstTargets.Size = new Size(324, 266);
            lstTargets.TabIndex = 2;
            lstTargets.DrawItem += new DrawItemEventHandler(lstTargets_DrawItem);
            lstTargets.MeasureItem += new MeasureItemEventHandler(lstTargets_MeasureItem);
            lstTargets.SelectedIndexChanged += new EventHandler(lstTargets_SelectedIndexChanged);
            lstTargets.KeyPress += new KeyPressEventHandler(lstTargets_KeyPress);
            lblName.AutoSize = true;
            lblName.Font = new Font(global::jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
            lblName.Location = new Point(26, 50);
            lblName.Name = global::jx.byw(-1980254951);
            lblName.Size = new Size(46, 17);
            lblName.TabIndex = 12;
            lblName.Text = global::jx.byw(-1980254933);
            txtName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtName.BackColor = Color.FromArgb(254, 254, 254);
            txtName.Font = new Font(global::jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
            txtName.Location = new Point(28, 72);
            txtName.Name = global::jx.byw(-1980261538);
            txtName.Size = new Size(326, 25);
            txtName.TabIndex = 1;
            txtName.TextChanged += new EventHandler(txtName_TextChanged);
            txtName.Enter += new EventHandler(txtName_Enter);
            txtName.KeyUp += new KeyEventHandler(txtName_KeyUp);
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(236, 236, 236);
            ClientSize = new Size(379, 422);
            Controls.Add(txtName);
            Controls.Add(lblName);
            Controls.Add(pnlList);
            Controls.Add(lblTitle);
            Controls.Add(btnCancel);
            Controls.Add(btnMove);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = global::jx.byw(-1980261521);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = global::jx.byw(-1980259191);
            KeyPress += new KeyPressEventHandler(frmMoveTo_KeyPress);
            pnlList.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        private bool MatchesFilter(KeyValuePair<int, PictureFileParent> pair) {
            // Case-insensitive substring match of the target name against the typed text.
            return pair.Value.Name.ToLower().Contains(txtName.Text.ToLower());
        }
    }
}
