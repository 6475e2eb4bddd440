/*
 * A keyword panel with a themed header strip above a keyword view, which can show keywords in
 * either search mode or edit mode. The constructor applies theme colors and DPI-scaled sizes on
 * top of the designer defaults from InitializeComponent. DoLayout right-aligns the header controls
 * and runs again on each visibility change. InitToSearch and InitToEdit set the mode and load the
 * keywords. The mode button never switches the mode itself; it publishes a message asking for the
 * other mode.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::System.Drawing;
using global::System.Windows.Forms;
using Calretec.BusinessLogic;
using Calretec.UI;
using Calretec.UI.Keywords;
using Calretec.WinUI;

namespace uPhoto.Controls.Keywords
{
  public class ucKeywordPanel : UserControlTR
  {
    /// <summary>
    /// The mode is None until InitToSearch or InitToEdit runs, and modeButton_Click treats None
    /// like Edit.
    /// </summary>
    public enum ControlModes
    {
      None,
      Search,
      Edit
    }

    private ControlModes controlMode;

    private IContainer components;

    private ucKeywords keywordsView;

    private FPanel headerPanel;

    private FLabel titleLabel;

    private FLabel hintLabel;

    private FLabel editLabel;

    private FLabel searchLabel;

    private WButton modeButton;

    private FLabel statusLabel;

    public ControlModes ControlMode => controlMode;

    public ucKeywords KeywordsControl => keywordsView;

    /// <summary>
    /// Theme colors must be set after InitializeComponent, or its hard-coded designer colors would
    /// overwrite them; the header height is a fixed 28 scaled for DPI.
    /// </summary>
    public ucKeywordPanel()
    {
      InitializeComponent();
      headerPanel.BackColor = global::Calretec.WinUI.Theme.Current.SolidBackgroundFillColorBaseBrush.Color();
      keywordsView.BackColor = global::Calretec.WinUI.Theme.Current.SolidBackgroundFillColorSecondaryBrush.Color();
      Color textColor = global::Calretec.WinUI.Theme.Current.TextFillColorPrimaryBrush.Color();
      titleLabel.ForeColor = textColor;
      hintLabel.ForeColor = textColor;
      searchLabel.ForeColor = textColor;
      statusLabel.ForeColor = textColor;
      editLabel.ForeColor = textColor;
      Color buttonColor = global::Calretec.WinUI.Theme.Current.SolidBackgroundFillColorBaseBrush.Color();
      modeButton.ColorFrom = buttonColor;
      modeButton.ColorTo = buttonColor;
      modeButton.BackColor = buttonColor;
      keywordsView.UserPadding = new Padding(0, 10, 0, 4);
      titleLabel.Font = FontManager.GetFont(titleLabel, FontScale.NoScale);
      headerPanel.Height = FontManager.ScaleInteger(28);
      editLabel.Height = FontManager.ScaleInteger(editLabel.Height);
      searchLabel.Height = FontManager.ScaleInteger(searchLabel.Height);
      modeButton.Height = FontManager.ScaleInteger(modeButton.Height);
      headerPanel.Paint += headerPanel_Paint;
    }

    public override void Translate()
    {
      hintLabel.Text = TR.Keyword.Shift_click;
      searchLabel.Text = TR.Buttons.Search;
      editLabel.Text = TR.Buttons.Edit;
    }

    /// <summary>
    /// Both labels get one shared width, the wider measured text plus a scaled 16 of padding, so
    /// the button sits evenly between them. With Edit at 30 and Search at 44 at scale 1, both
    /// become 60. The controls are then placed right to left from the panel's right edge: edit,
    /// button with a 16 gap, search, then hint with a 32 gap.
    /// </summary>
    public override void DoLayout()
    {
      Graphics graphics = CreateGraphics();
      float num = graphics.MeasureString(TR.Buttons.Edit, titleLabel.Font).Width + (float)FontManager.ScaleInteger(16);
      SizeF sizeF = graphics.MeasureString(TR.Buttons.Search, titleLabel.Font);
      float num2 = sizeF.Width + (float)FontManager.ScaleInteger(16);
      editLabel.Width = (searchLabel.Width = Convert.ToInt32(Math.Max(num, num2)));
      graphics.Dispose();
      modeButton.Size = FontManager.ScaleSize(new Size(36, 16));
      editLabel.Left = base.Width - editLabel.Width;
      modeButton.Left = editLabel.Left - modeButton.Width - FontManager.ScaleInteger(16);
      searchLabel.Left = modeButton.Left - searchLabel.Width;
      hintLabel.Left = searchLabel.Left - hintLabel.Width - FontManager.ScaleInteger(32);
    }

    /// <summary>
    /// Width may change while the panel is hidden, so positions are recalculated whenever it
    /// becomes visible.
    /// </summary>
    protected override void OnVisibleChanged(EventArgs e)
    {
      base.OnVisibleChanged(e);
      DoLayout();
    }

    /// <summary>
    /// Null is passed for the second keyword list because only edit mode uses it.
    /// </summary>
    public void InitToSearch(List<KeywordInfo> keywords)
    {
      controlMode = ControlModes.Search;
      titleLabel.ForeColor = global::Calretec.WinUI.Theme.Current.TextFillColorPrimaryBrush.Color();
      keywordsView.SetKeywords(keywords, null);
      keywordsView.EditMode = false;
      keywordsView.Refresh();
      titleLabel.Text = TR.Keyword.Keywords__Search;
      hintLabel.Visible = true;
      statusLabel.Visible = false;
    }

    /// <summary>
    /// Unlike InitToSearch, this leaves the mode, title and label visibility as they are.
    /// </summary>
    public void UpdateSearchKeywords(List<KeywordInfo> keywords)
    {
      keywordsView.SetKeywords(keywords, null);
      keywordsView.EditMode = false;
      keywordsView.Refresh();
    }

    /// <summary>
    /// The total height is the height the keyword view needs at this width plus the fixed header
    /// height.
    /// </summary>
    public int EvaluateHeight(int width)
    {
      return keywordsView.EvaluateHeight(width) + headerPanel.Height;
    }

    public IEnumerable<KeywordInfo> GetByBadge(KeywordBadgeType type)
    {
      return keywordsView.GetByBadge(type);
    }

    public void InitToEdit(List<KeywordInfo> keywords_up, List<KeywordInfo> keywords_down)
    {
      controlMode = ControlModes.Edit;
      keywordsView.SetKeywords(keywords_up, keywords_down);
      keywordsView.EditMode = true;
      keywordsView.Refresh();
      titleLabel.Text = TR.Keyword.Keywords__Edit;
      hintLabel.Visible = false;
      statusLabel.Text = string.Empty;
      // statusLabel is AutoSize, so it is centered using the width of its now-empty text.
      statusLabel.Left = (base.Width - statusLabel.Width) / 2;
      statusLabel.Visible = true;
      titleLabel.ForeColor = global::Calretec.WinUI.Theme.Current.AccentTextFillColorTertiaryBrush.Color();
    }

    /// <summary>
    /// A click on the header moves keyboard focus to the keyword view.
    /// </summary>
    private void headerPanel_MouseClick(object sender, MouseEventArgs e)
    {
      keywordsView.Focus();
    }

    /// <summary>
    /// Whoever handles these messages must call InitToSearch or InitToEdit; controlMode stays
    /// unchanged here.
    /// </summary>
    private void modeButton_Click(object sender, EventArgs e)
    {
      if (controlMode != ControlModes.Search)
      {
        Messages.Instance.Publish(new KeywordSwitchToSearch());
      }
      else
      {
        Messages.Instance.Publish(new KeywordSwitchToEdit());
      }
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
      headerPanel = new FPanel();
      editLabel = new FLabel();
      searchLabel = new FLabel();
      modeButton = new WButton();
      statusLabel = new FLabel();
      hintLabel = new FLabel();
      titleLabel = new FLabel();
      keywordsView = new ucKeywords();
      headerPanel.SuspendLayout();
      SuspendLayout();
      headerPanel.BackColor = Color.White;
      headerPanel.Controls.Add(editLabel);
      headerPanel.Controls.Add(searchLabel);
      headerPanel.Controls.Add(modeButton);
      headerPanel.Controls.Add(statusLabel);
      headerPanel.Controls.Add(hintLabel);
      headerPanel.Controls.Add(titleLabel);
      headerPanel.Dock = DockStyle.Top;
      headerPanel.Location = new Point(0, 0);
      headerPanel.Name = global::jx.byw(-1980245389);
      headerPanel.Size = new Size(879, 28);
      headerPanel.TabIndex = 3;
      headerPanel.MouseClick += headerPanel_MouseClick;
      editLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      editLabel.BackColor = Color.Transparent;
      editLabel.Font = new Font(global::jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
      editLabel.ForeColor = Color.WhiteSmoke;
      editLabel.Location = new Point(296, 5);
      editLabel.Name = global::jx.byw(-1980245502);
      editLabel.Size = new Size(56, 18);
      editLabel.TabIndex = 9;
      editLabel.Text = global::jx.byw(-1980275153);
      searchLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      searchLabel.BackColor = Color.Transparent;
      searchLabel.Font = new Font(global::jx.byw(-1980278630), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
      searchLabel.ForeColor = Color.WhiteSmoke;
      searchLabel.Location = new Point(185, 5);
      searchLabel.Name = global::jx.byw(-1980245476);
      searchLabel.Size = new Size(56, 18);
      searchLabel.TabIndex = 8;
      searchLabel.Text = global::jx.byw(-1980280796);
      modeButton.AllowDrop = true;
      modeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      modeButton.BackColor = Color.FromArgb(64, 64, 64);
      modeButton.BackColorDown = Color.Empty;
      modeButton.BackColorHover = Color.Empty;
      modeButton.BackgroundImage = Shared.Resources.WESTERN_BUTTON;
      modeButton.BackgroundImageDisabled = null;
      modeButton.BackgroundImageDown = Shared.Resources.WESTERN_BUTTON_DOWN;
      modeButton.BackgroundImageHovered = null;
      modeButton.BackgroundImagePressed = null;
      modeButton.BackImage = null;
      modeButton.ColorFrom = Color.FromArgb(94, 94, 94);
      modeButton.ColorTo = Color.FromArgb(75, 75, 75);
      modeButton.GradientBackground = true;
      modeButton.GroupIndex = 259;
      modeButton.Image = null;
      modeButton.ImagePadding = new Padding(0);
      modeButton.LabelPadding = new Padding(0);
      modeButton.Location = new Point(247, 7);
      modeButton.Name = global::jx.byw(-1980300300);
      modeButton.Size = new Size(36, 16);
      modeButton.TabIndex = 7;
      modeButton.Click += modeButton_Click;
      statusLabel.Anchor = AnchorStyles.Top;
      statusLabel.AutoSize = true;
      statusLabel.BackColor = Color.Transparent;
      statusLabel.Font = new Font(global::jx.byw(-1980278630), 11.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
      statusLabel.ForeColor = Color.WhiteSmoke;
      statusLabel.Location = new Point(372, 4);
      statusLabel.Name = global::jx.byw(-1980245460);
      statusLabel.Size = new Size(134, 20);
      statusLabel.TabIndex = 6;
      statusLabel.Text = global::jx.byw(-1980245443);
      hintLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      hintLabel.AutoSize = true;
      hintLabel.BackColor = Color.Transparent;
      hintLabel.Font = new Font(global::jx.byw(-1980242272), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
      hintLabel.ForeColor = Color.FromArgb(224, 224, 224);
      hintLabel.Location = new Point(524, 5);
      hintLabel.Name = global::jx.byw(-1980245292);
      hintLabel.Size = new Size(196, 18);
      hintLabel.TabIndex = 5;
      hintLabel.Text = global::jx.byw(-1980245256);
      hintLabel.TextAlign = ContentAlignment.MiddleCenter;
      titleLabel.AutoSize = true;
      titleLabel.BackColor = Color.Transparent;
      titleLabel.Font = new Font(global::jx.byw(-1980278630), 11.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
      titleLabel.ForeColor = Color.WhiteSmoke;
      titleLabel.Location = new Point(9, 3);
      titleLabel.Name = global::jx.byw(-1980294783);
      titleLabel.Size = new Size(134, 20);
      titleLabel.TabIndex = 4;
      titleLabel.Text = global::jx.byw(-1980245443);
      keywordsView.BackColor = Color.FromArgb(118, 118, 118);
      keywordsView.Dock = DockStyle.Fill;
      keywordsView.EditMode = false;
      keywordsView.HideSuggestions = false;
      keywordsView.Location = new Point(0, 28);
      keywordsView.Name = global::jx.byw(-1980245359);
      keywordsView.Size = new Size(879, 46);
      keywordsView.TabIndex = 0;
      keywordsView.UserPadding = new Padding(0);
      base.AutoScaleMode = AutoScaleMode.None;
      BackColor = Color.FromArgb(118, 118, 118);
      base.Controls.Add(keywordsView);
      base.Controls.Add(headerPanel);
      base.Name = global::jx.byw(-1980245337);
      base.Size = new Size(879, 74);
      headerPanel.ResumeLayout(false);
      headerPanel.PerformLayout();
      ResumeLayout(false);
    }

    /// <summary>
    /// The header is cleared with its own back color before its child labels draw.
    /// </summary>
    private void headerPanel_Paint(object sender, PaintEventArgs e)
    {
      Graphics graphics = e.Graphics;
      graphics.Clear(headerPanel.BackColor);
    }
  }
}
