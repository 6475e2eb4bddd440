/*
 * Draws a scrollable grid of keyword pills in two groups: an upper list and a lower list that can
 * be filtered. Layout turns the control width into a column count and the list sizes into row
 * counts. Each key's cell rectangle comes from its list index and the scroll offset, and painting,
 * hit-testing and height calculation all use these same values. In edit mode, a bar with a hosted
 * WPF text box and an Add button sits above the grid and scrolls with it, and typing filters the
 * lower list. Clicks and new keywords go out as messages; with no photos selected, a hint appears
 * instead and a timer hides it.
 */
using Calretec.BusinessLogic;
using Calretec.Models;
using Calretec.UI.Keywords;
using Calretec.WinUI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using uCoreServices;
using uPhoto;

namespace uPhoto.Controls.Keywords
{
	public partial class ucKeywords : UserControlTR
	{
		/// <summary>
		/// When true, the entry bar is shown above the grid, every row shifts down by the bar's
		/// height, and clicks need a non-empty photo selection.
		/// </summary>
		private bool editMode;

		/// <summary>
		/// These are base sizes in pixels. The constructor replaces each one with a DPI-scaled
		/// value, so layout code sees only the scaled numbers.
		/// </summary>
		private int columnWidth = 120;

		private int _rowHeight = 24;

		private int columnPadding = 8;

		private int rowPadding = 8;

		private bool renderHQ;

		private List<KeywordInfo> m_keywords_up;

		/// <summary>
		/// m_keywords_down holds every lower keyword. m_keywords_down_visible is the subset that
		/// matches the typed filter, and it is the list that is laid out, painted and hit-tested.
		/// </summary>
		private List<KeywordInfo> m_keywords_down;

		private List<KeywordInfo> m_keywords_down_visible;

		/// <summary>
		/// Set by CalculateValues. There columns is at least 1, and rows_up and rows_down are the
		/// list counts divided by columns, rounded up.
		/// </summary>
		private int columns;

		private int rows_up;

		private int rows_down;

		/// <summary>
		/// Vertical scroll offset in pixels. ApplyScrollOffset keeps it between 0 and TotalHeight
		/// minus the control height.
		/// </summary>
		private int scroll;

		private Padding m_userPadding;

		private ToolTip m_TT;

		/// <summary>
		/// A System.Timers timer raises Elapsed on a thread other than the UI thread, which is why
		/// its handler calls Invoke.
		/// </summary>
		private System.Timers.Timer m_timerHint = new System.Timers.Timer();

		private bool m_HideSuggestions;

		private ElementHost elementHostKeyword;

		public bool EditMode
		{
			get
			{
				return editMode;
			}
			set
			{
				// Changing the mode recomputes the layout and jumps back to the top, because the
				// bar's height changes the total height.
				editMode = value;
				UpdateList();
				ApplyScrollOffset(0);
			}
		}

		public int ColumnWidth => columnWidth;

		public List<KeywordInfo> Keywords_Up => m_keywords_up;

		/// <summary>
		/// Sums all rows, plus the user padding, plus in edit mode the bar height with the 1-pixel
		/// separator and 10-pixel gap. Example with 24-pixel rows, a 40-pixel bar and no padding: 3
		/// upper and 2 lower rows give 120 + 51 = 171.
		/// </summary>
		public int TotalHeight => (rows_down + rows_up) * _rowHeight + (editMode ? (panelMark.Height + 1 + 10) : 0) + UserPadding.Top + UserPadding.Bottom;

		public Padding UserPadding
		{
			get
			{
				return m_userPadding;
			}
			set
			{
				m_userPadding = value;
			}
		}

		public bool HideSuggestions
		{
			get
			{
				return m_HideSuggestions;
			}
			set
			{
				m_HideSuggestions = value;
			}
		}

		/// <summary>
		/// Works only after OnLoad has created elementHostKeyword; before that, reading this throws
		/// on the null host.
		/// </summary>
		private KeywordBoxWpf _kb => elementHostKeyword.Child as KeywordBoxWpf;

		/// <summary>
		/// The key under the mouse, set by OnMouseMove and cleared by OnMouseLeave. OnPaint uses it
		/// to pick hover colors and badge icons.
		/// </summary>
		private KeywordInfo HoveredKey
		{
			get;
			set;
		}

		public ucKeywords()
		{
			m_keywords_up = new List<KeywordInfo>();
			m_keywords_down = new List<KeywordInfo>();
			m_keywords_down_visible = new List<KeywordInfo>();
			InitializeComponent();
			base.SetStyle(ControlStyles.UserPaint, true);
			base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			base.SetStyle(ControlStyles.ResizeRedraw, true);
			// Opaque together with UserPaint means OnPaint must fill the whole surface itself,
			// which it does first with Clear.
			base.SetStyle(ControlStyles.Opaque, true);
			base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			DoubleBuffered = true;
			UpdateStyles();
			scrollBar.ValueChanged += scrollBar_ValueChanged;
			m_TT = new ToolTip();
			m_TT.SetToolTip(ButtonAdd, TR.Tooltips.Keywords_Add);
			labelNewKeywords.ForeColor = labelHelp.ForeColor = DrawConvertorsExtension.Color(Calretec.WinUI.Theme.Current.TextFillColorPrimaryBrush);
			// Each base size goes through FontManager.ScaleInteger. When the DPI factor is above
			// 1, it is then multiplied by a further 1.5.
			float num = (FontManager.DPIScaleFactor > 1f) ? 1.5f : 1f;
			_rowHeight = Convert.ToInt32((float)FontManager.ScaleInteger(_rowHeight) * num);
			columnWidth = Convert.ToInt32((float)FontManager.ScaleInteger(columnWidth) * num);
			columnPadding = Convert.ToInt32((float)FontManager.ScaleInteger(columnPadding) * num);
			rowPadding = Convert.ToInt32((float)FontManager.ScaleInteger(rowPadding) * num);
			renderHQ = true;
			panelMark.Height = FontManager.ScaleInteger(40);
			ButtonAdd.Left = FontManager.ScaleInteger(ButtonAdd.Left);
			ButtonAdd.Width = FontManager.ScaleInteger(ButtonAdd.Width);
			ButtonAdd.Height = FontManager.ScaleInteger(30);
			ButtonAdd.ForeColor = System.Drawing.Color.Black;
			m_timerHint.Interval = 5000.0;
			m_timerHint.Elapsed += m_timerHint_Elapsed;
			labelHelp.Text = TR.General.Help;
			labelNewKeywords.Text = TR.Keyword.New_keywords;
			ButtonAdd.Text = TR.Buttons.Add;
			labelSelect.Text = TR.Keyword.Select_photos_to_apply;
			labelHelp.Size = FontManager.ScaleSize(new System.Drawing.Size(70, 23));
			// Places the help label 8 scaled pixels from the control's right edge, using the
			// current width.
			labelHelp.Left = base.Width - labelHelp.Width - FontManager.ScaleInteger(8);
		}

		internal int GetScrollValue()
		{
			return scroll;
		}

		/// <summary>
		/// The value is clamped by ApplyScrollOffset, so a saved offset larger than the current
		/// content is reduced. The scroll bar's own value is not changed here.
		/// </summary>
		internal void SetScrollValue(int value)
		{
			ApplyScrollOffset(value);
			base.Refresh();
		}

		public override void Translate()
		{
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Sizes the hint panel from the measured hint text: the text width plus 48 scaled
			// pixels wide, and three text heights tall.
			Graphics graphics = CreateGraphics();
			SizeF textSize = graphics.MeasureString(labelSelect.Text, labelSelect.Font);
			panelHint.Width = Convert.ToInt32(textSize.Width + FontManager.ScaleInteger(48));
			panelHint.Height = Convert.ToInt32(textSize.Height * 3f);
			graphics.Dispose();
			// Creates the WPF keyword box in a host on the edit bar, to the right of the label and
			// centered vertically. The Add button is then placed 16 scaled pixels to the host's
			// right, so the host must be positioned first.
			elementHostKeyword = new ElementHost();
			elementHostKeyword.Left = labelNewKeywords.Right + FontManager.ScaleInteger(32);
			elementHostKeyword.Top = (panelMark.Height - FontManager.ScaleInteger(30)) / 2;
			elementHostKeyword.Size = new System.Drawing.Size(200, FontManager.ScaleInteger(30));
			elementHostKeyword.Child = new KeywordBoxWpf();
			HookKeywordBox();
			panelMark.Controls.Add(elementHostKeyword);
			elementHostKeyword.BringToFront();
			TextBoxHelper.SetPlaceholder(_kb.txtKeyword, TR.Keyword.TypeNewKeywordsHere___);
			ButtonAdd.Left = elementHostKeyword.Right + FontManager.ScaleInteger(16);
			ButtonAdd.Top = (panelMark.Height - ButtonAdd.Height) / 2;
		}

		private void m_timerHint_Elapsed(object sender, ElapsedEventArgs e)
		{
			// Does nothing if the control is disposed or the application model reports a pending
			// refresh. Otherwise the hide is passed to the UI thread with Invoke.
			if (!base.IsDisposed && !ApplicationModel.CurrentModel.IsRefreshPending)
			{
				Invoke(new MethodInvoker(delegate
				{
					panelHint.Visible = false;
				}));
			}
		}

		private void scrollBar_ValueChanged(object sender, EventArgs e)
		{
			// Drags on the scroll bar go through the same clamp as wheel and programmatic scrolls.
			ApplyScrollOffset(scrollBar.Value);
			base.Refresh();
		}

		public IEnumerable<KeywordInfo> GetByBadge(KeywordBadgeType type)
		{
			// Searches the whole lower list, not just its filtered visible part.
			return m_keywords_up.Concat(m_keywords_down).Where((KeywordInfo key) => key.Badge == type);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			OnLayoutChanged();
		}

		internal void ClearKeywords()
		{
			m_keywords_up.Clear();
			m_keywords_down.Clear();
			m_keywords_down_visible.Clear();
			OnLayoutChanged();
		}

		public void SetKeywords(List<KeywordInfo> keywords_up, List<KeywordInfo> keywords_down)
		{
			// Null arguments count as empty lists. Both lists are sorted with KeywordInfo's
			// default comparison, and the visible list starts as a full copy, which drops any
			// earlier filter. Emptying the text box afterwards needs OnLoad to have run.
			m_keywords_up.Clear();
			if (keywords_up != null)
			{
				m_keywords_up.AddRange(keywords_up);
			}
			m_keywords_up.Sort();
			m_keywords_down.Clear();
			if (keywords_down != null)
			{
				m_keywords_down.AddRange(keywords_down);
			}
			m_keywords_down.Sort();
			m_keywords_down_visible = m_keywords_down.ToList();
			OnLayoutChanged();
			_kb.txtKeyword.Text = string.Empty;
			panelHint.Visible = false;
		}

		private void AdjustScrollBar()
		{
			// The bar stays hidden unless the content is taller than the control. In that case the
			// bar's sizes are updated and the current offset is clamped again to the new height
			// before being copied to the bar; otherwise the offset goes back to 0.
			scrollBar.Visible = false;
			if (TotalHeight > base.Height)
			{
				scrollBar.TotalSize = TotalHeight;
				scrollBar.ViewSize = base.Height;
				ApplyScrollOffset(scroll);
				scrollBar.Value = scroll;
				scrollBar.Visible = true;
			}
			else
			{
				scroll = 0;
			}
		}

		private void CalculateValues()
		{
			// Leaves 16 pixels free of columns and uses at least one column even when the control
			// is narrower than a column. Example: width 790 and column width 120 give 774 / 120 =
			// 6 columns. Thirteen upper keywords then need 13 / 6 = 2 rows, plus 1 for the
			// remainder, so 3 rows.
			columns = Math.Max((base.Width - 16) / ColumnWidth, 1);
			if (columns > 0)
			{
				rows_up = m_keywords_up.Count / columns + (((m_keywords_up.Count % columns) <= 0) ? 0 : 1);
				rows_down = m_keywords_down_visible.Count / columns + (((m_keywords_down_visible.Count % columns) <= 0) ? 0 : 1);
			}
			else
			{
				rows_up = (rows_down = 0);
			}
			panelMark.Visible = editMode;
			// Moves the edit bar up by the scroll offset so it scrolls with the grid.
			panelMark.Location = new System.Drawing.Point(0, -scroll);
		}

		private void ApplyScrollOffset(int value)
		{
			// Content shorter than the control always scrolls to 0. Otherwise the offset is
			// clamped to the range 0 to TotalHeight - Height. Example: TotalHeight 300 and Height
			// 201 turn a request of 150 into 99.
			if (value < 0 || TotalHeight < base.Height)
			{
				scroll = 0;
			}
			else if (value > TotalHeight - base.Height)
			{
				scroll = TotalHeight - base.Height;
			}
			else
			{
				scroll = value;
			}
			panelMark.Location = new System.Drawing.Point(0, -scroll);
		}

		public int EvaluateHeight(int width)
		{
			// Predicts the needed height for a given width without changing any state. Unlike
			// CalculateValues, it allows zero columns, which gives no rows. It also adds 8 pixels
			// that TotalHeight does not.
			int num = (width - 16) / ColumnWidth;
			int num2 = 0;
			int num3 = 0;
			if (num > 0)
			{
				num2 = m_keywords_up.Count / num + (((m_keywords_up.Count % num) <= 0) ? 0 : 1);
				num3 = m_keywords_down_visible.Count / num + (((m_keywords_down_visible.Count % num) <= 0) ? 0 : 1);
			}
			else
			{
				num2 = 0;
				num3 = 0;
			}
			return (num3 + num2) * _rowHeight + (editMode ? (panelMark.Height + 1 + 10) : 0) + UserPadding.Top + UserPadding.Bottom + 8;
		}

		/// <summary>
		/// A key's cell comes from its list index, and the cells are centered in the width left
		/// after 16 pixels. Example: width 790, 6 columns of 120 and index 7 give column 1 and row
		/// 1. Then x = 120 + (790 - 720 - 16) / 2 + 8 = 155, and y = 24 plus the top padding,
		/// before the scroll is applied.
		/// </summary>
		private Rectangle RectFromKey(KeywordInfo key)
		{
			if (m_keywords_up.Contains(key))
			{
				int num = m_keywords_up.IndexOf(key);
				int x = num % columns * columnWidth + (base.Width - columns * columnWidth - 16) / 2 + 8;
				int num2 = num / columns * _rowHeight;
				int y = num2 + UserPadding.Top;
				return new Rectangle(x, y - scroll + (editMode ? panelMark.Height : 0), columnWidth, _rowHeight);
			}
			// Keys not in the upper list are looked up in the visible lower list. Those cells sit
			// below all upper rows, the 1-pixel separator and the 10-pixel gap.
			int num3 = m_keywords_down_visible.IndexOf(key);
			int x2 = num3 % columns * columnWidth + (base.Width - columns * columnWidth - 16) / 2 + 8;
			int num4 = num3 / columns * _rowHeight;
			int y2 = num4 + (rows_up * _rowHeight + UserPadding.Top + 1 + 10) - scroll + (editMode ? panelMark.Height : 0);
			return new Rectangle(x2, y2, columnWidth, _rowHeight);
		}

		private void UpdateList()
		{
			CalculateValues();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The text rendering hint is chosen from renderHQ, which the constructor sets to true.
			e.Graphics.TextRenderingHint = (renderHQ ? TextRenderingHint.ClearTypeGridFit : TextRenderingHint.SingleBitPerPixelGridFit);
			int num = 0;
			if (!editMode)
			{
				e.Graphics.Clear(Styles.BackgroundColor);
			}
			else
			{
				e.Graphics.Clear(Styles.EditBackgroundColor);
				// num is the y position of the separator line under the upper rows and the edit
				// bar, after scrolling. Everything below it gets the suggestions background.
				num = UserPadding.Top + rows_up * _rowHeight + panelMark.Height + 1 - scroll;
				e.Graphics.FillRectangle(Styles.SuggestionsBackBrush, new Rectangle(0, num, base.Width, base.Height - num));
				e.Graphics.DrawLine(Styles.SeparatorPen, 0, num, base.Width, num);
			}
			// Upper keys are drawn before the visible lower keys. Each pill's gradient colors and
			// text brush come from its badge, with hover variants in the cases that check
			// HoveredKey.
			foreach (KeywordInfo item in m_keywords_up.Concat(m_keywords_down_visible))
			{
				Rectangle rect = RectFromKey(item);
				System.Drawing.Brush brush = null;
				System.Drawing.Color color = System.Drawing.Color.White;
				System.Drawing.Color color2 = System.Drawing.Color.White;
				string text = string.Empty;
				switch (item.Badge)
				{
				case KeywordBadgeType.None:
					brush = Styles.KeywordTextBrush;
					color = ((item == HoveredKey) ? System.Drawing.Color.FromArgb(163, 163, 163) : System.Drawing.Color.White);
					color2 = ((item == HoveredKey) ? System.Drawing.Color.FromArgb(131, 131, 131) : System.Drawing.Color.FromArgb(206, 206, 206));
					if (Calretec.WinUI.Theme.IsDark)
					{
						color = ((item == HoveredKey) ? DrawConvertorsExtension.Color(Calretec.WinUI.Theme.Current.ControlFillColorSecondaryBrush) : DrawConvertorsExtension.Color(Calretec.WinUI.Theme.Current.ControlFillColorDefaultBrush));
						color2 = ((item == HoveredKey) ? DrawConvertorsExtension.Color(Calretec.WinUI.Theme.Current.ControlFillColorSecondaryBrush) : DrawConvertorsExtension.Color(Calretec.WinUI.Theme.Current.ControlFillColorTertiaryBrush));
					}
					break;
				case KeywordBadgeType.Selected:
				case KeywordBadgeType.Excluded:
					brush = Styles.BadgeTextBrush;
					color = System.Drawing.Color.FromArgb(41, 41, 41);
					color2 = color;
					break;
				case KeywordBadgeType.Full:
					brush = Styles.StarTextBrush;
					color = ((item == HoveredKey) ? System.Drawing.Color.FromArgb(112, 112, 112) : System.Drawing.Color.FromArgb(76, 76, 76));
					color2 = ((item == HoveredKey) ? System.Drawing.Color.FromArgb(53, 53, 53) : System.Drawing.Color.FromArgb(3, 3, 3));
					// text serves only as a marker that picks the badge circle and icon drawn
					// later. It is compared for equality and never drawn itself.
					text = ((item == HoveredKey) ? "⢄⢌⢌⢌⢌" : string.Empty);
					break;
				case KeywordBadgeType.Partial:
					brush = Styles.StarTextBrush;
					color = ((item == HoveredKey) ? System.Drawing.Color.FromArgb(110, 110, 110) : System.Drawing.Color.FromArgb(147, 147, 147));
					color2 = ((item == HoveredKey) ? System.Drawing.Color.FromArgb(96, 96, 96) : System.Drawing.Color.FromArgb(119, 119, 119));
					text = ((item == HoveredKey) ? "⠀⢄⢌⢌⢌" : string.Empty);
					break;
				case KeywordBadgeType.Empty:
					brush = ((item != HoveredKey) ? Styles.EditorPickTextBrush : Styles.EditorPickHoverTextBrush);
					text = ((item == HoveredKey) ? "⠀⢄⢌⢌⢌" : string.Empty);
					color = ((item == HoveredKey) ? System.Drawing.Color.FromArgb(110, 110, 110) : System.Drawing.Color.FromArgb(230, 230, 230));
					color2 = ((item == HoveredKey) ? System.Drawing.Color.FromArgb(96, 96, 96) : System.Drawing.Color.FromArgb(186, 186, 186));
					break;
				}
				e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
				// num2 is both the pill's corner radius and the badge circle's radius. With
				// unscaled sizes it is (24 - 8) / 2 = 8, so the circle is 16 by 16 at the pill's
				// top-left corner.
				int num2 = (_rowHeight - columnPadding) / 2;
				// The pill is the cell minus the column and row padding. The gradient rectangle
				// starts one pixel above the pill and is two pixels taller.
				LinearGradientBrush linearGradientBrush = new LinearGradientBrush(new Rectangle(rect.X, rect.Y - 1, columnWidth - columnPadding, _rowHeight - rowPadding + 2), color, color2, LinearGradientMode.Vertical);
				try
				{
					Pen pen = new Pen(Styles.BorderBrush);
					try
					{
						GraphicsPath graphicsPath = ButtonIOS.GetPath((RectangleF)new Rectangle(rect.X, rect.Y, columnWidth - columnPadding, _rowHeight - rowPadding), num2, num2, true, true, true, true);
						try
						{
							e.Graphics.FillPath(linearGradientBrush, graphicsPath);
							e.Graphics.DrawPath(pen, graphicsPath);
							RectangleF layoutRectangle = new RectangleF(rect.X, rect.Y, columnWidth - columnPadding, _rowHeight - rowPadding);
							StringFormat stringFormat = new StringFormat
							{
								LineAlignment = StringAlignment.Center,
								Trimming = StringTrimming.EllipsisPath,
								Alignment = StringAlignment.Center
							};
							try
							{
								// A fresh Font is made so it can be shrunk and disposed here
								// without touching the shared Styles font.
								Font font = new Font(Styles.KeywordFont.FontFamily, Styles.KeywordFont.Size, Styles.KeywordFont.Style);
								try
								{
									e.Graphics.MeasureString(item.Keyword, font, layoutRectangle.Size, stringFormat, out int chars, out int lines);
									// Shrinks the font one point at a time while the keyword wraps
									// onto more than one line, stopping at 7 points. Starting from
									// 10 points, that is at most three steps; after that the
									// string format trims the text with an ellipsis.
									while (lines > 1 && font.Size > 7f)
									{
										font.Dispose();
										font = new Font(font.FontFamily, font.Size - 1f, font.Style);
										e.Graphics.MeasureString(item.Keyword, font, layoutRectangle.Size, stringFormat, out chars, out lines);
									}
									e.Graphics.DrawString(item.Keyword, font, brush, layoutRectangle, stringFormat);
								}
								finally
								{
									if (font != null)
									{
										((IDisposable)font).Dispose();
									}
								}
								if (!string.IsNullOrEmpty(text))
								{
									Rectangle rect2 = new Rectangle(rect.Left, rect.Y, num2 * 2, num2 * 2);
									// The Full marker gets the darker circle and the star
									// icon. The other marker, used by Partial and Empty,
									// gets the bolt icon.
									e.Graphics.FillEllipse((text == "⢄⢌⢌⢌⢌") ? Styles.StarEditorCircleBrush : Styles.CircleBrush, rect2);
									if (text == "⠀⢄⢌⢌⢌")
									{
										e.Graphics.DrawImage(KeywordIcons.Bolt, rect2, new Rectangle(0, 0, KeywordIcons.Bolt.Width, KeywordIcons.Bolt.Height), GraphicsUnit.Pixel);
									}
									else
									{
										e.Graphics.DrawImage(KeywordIcons.Star, rect2, new Rectangle(0, 0, KeywordIcons.Star.Width, KeywordIcons.Star.Height), GraphicsUnit.Pixel);
									}
								}
								// Excluded keys get an extra image drawn over the pill at the
								// cell's top-left corner.
								if (item.Badge == KeywordBadgeType.Excluded)
								{
									e.Graphics.DrawImage(Styles.UnderConstructionImage, rect.X, rect.Y);
								}
							}
							finally
							{
								if (stringFormat != null)
								{
									((IDisposable)stringFormat).Dispose();
								}
							}
						}
						finally
						{
							if (graphicsPath != null)
							{
								((IDisposable)graphicsPath).Dispose();
							}
						}
					}
					finally
					{
						((IDisposable)pen).Dispose();
					}
				}
				finally
				{
					((IDisposable)linearGradientBrush).Dispose();
				}
			}
		}

		public void MoveKeywordUp(KeywordInfo key)
		{
			// Moves a key from the lower lists to the upper one, then sorts again and redoes the
			// layout. The visible list keeps its current filtered contents.
			m_keywords_down.Remove(key);
			m_keywords_down_visible.Remove(key);
			m_keywords_up.Add(key);
			m_keywords_up.Sort();
			OnLayoutChanged();
			AdjustScrollBar();
		}

		public void MoveKeywordDown(KeywordInfo key)
		{
			m_keywords_up.Remove(key);
			// Unlike MoveKeywordUp, this rebuilds the visible list from the whole lower list, so
			// any typed filter stops applying until the text changes again.
			m_keywords_down.Add(key);
			m_keywords_down.Sort();
			m_keywords_down_visible = m_keywords_down.ToList();
			OnLayoutChanged();
			AdjustScrollBar();
		}

		public void RemoveKeyword(KeywordInfo key)
		{
			// Removes the key from all three lists. No new sort is needed, because removing an
			// item keeps the order.
			m_keywords_down.Remove(key);
			m_keywords_down_visible.Remove(key);
			m_keywords_up.Remove(key);
			OnLayoutChanged();
			AdjustScrollBar();
		}

		private void ButtonAdd_Click(object sender, EventArgs e)
		{
			// With no photos selected, the hint appears under the edit bar and the typed text is
			// kept. Otherwise the trimmed text is cleared from the box, published as a
			// KeywordAddKeywords message if it is not empty, and focus returns to the box.
			if (uCoreServices.DataContext.Instance.CurrentState.Selection.Count == 0)
			{
				panelHint.Location = new System.Drawing.Point(elementHostKeyword.Left, panelMark.Bottom);
				panelHint.Visible = true;
				m_timerHint.Start();
			}
			else
			{
				string text = _kb.txtKeyword.Text.Trim();
				_kb.txtKeyword.Text = string.Empty;
				if (text.Length > 0)
				{
					Messages.Instance.Publish(new KeywordAddKeywords(text));
				}
				_kb.txtKeyword.Focus();
			}
		}

		private void TextBoxKeywords_KeyPress(object sender, KeyEventArgs e)
		{
			// Return with no selection shows the hint and leaves the key unhandled. With a
			// selection, the key is suppressed and the Add path runs.
			if (e.KeyCode == global::System.Windows.Forms.Keys.Return)
			{
				if (uCoreServices.DataContext.Instance.CurrentState.Selection.Count == 0)
				{
					panelHint.Location = new System.Drawing.Point(elementHostKeyword.Left, panelMark.Bottom);
					panelHint.Visible = true;
					m_timerHint.Start();
				}
				else
				{
					e.Handled = (e.SuppressKeyPress = true);
					ButtonAdd_Click(null, null);
				}
			}
		}

		private void TextBoxKeywords_TextChanged(object sender, EventArgs e)
		{
			// The filter keeps lower keywords that contain the trimmed text, ignoring case. Empty
			// text matches every keyword, so clearing the box brings back the full list.
			string text = _kb.txtKeyword.Text.Trim();
			ButtonAdd.Enabled = text.Length > 0;
			m_keywords_down_visible = m_keywords_down.Where((KeywordInfo key) => key.Keyword.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
			m_keywords_down_visible.Sort();
			UpdateList();
			AdjustScrollBar();
			base.Refresh();
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			// Each wheel event moves the view 50 pixels, and a negative delta scrolls down.
			// AdjustScrollBar then brings the bar in line with the new offset.
			ApplyScrollOffset(scroll + Math.Sign(-e.Delta) * 50);
			AdjustScrollBar();
			base.Refresh();
		}

		private void ucKeywords_MouseUp(object sender, MouseEventArgs e)
		{
			// Clicks on the edit bar give focus to this control.
			Focus();
		}

		private void OnLayoutChanged()
		{
			// Layout must be recomputed before the scroll bar, because AdjustScrollBar reads
			// TotalHeight from the new row counts.
			UpdateList();
			AdjustScrollBar();
		}

		private void labelHelp_Click(object sender, EventArgs e)
		{
			// Opens a fixed help page through the platform shell.
			Calretec.Platform.Process.StartShell("https://helpx.adobe.com/stock/contributor/help/keyword-management.html#keywording-last-ditch-attempt", null);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sets up the child controls with fixed design sizes. The constructor and OnLoad later
		/// rescale and move several of them.
		/// </summary>
		private void InitializeComponent()
		{
			panelMark = new FPanel();
			labelHelp = new FLabel();
			labelNewKeywords = new FLabel();
			ButtonAdd = new ButtonIOS();
			scrollBar = new WVScrollBar();
			panelHint = new FPanel();
			labelSelect = new FLabel();
			panelMark.SuspendLayout();
			panelHint.SuspendLayout();
			SuspendLayout();
			panelMark.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			panelMark.Controls.Add(labelHelp);
			panelMark.Controls.Add(labelNewKeywords);
			panelMark.Controls.Add(ButtonAdd);
			panelMark.Location = new System.Drawing.Point(0, 0);
			panelMark.Name = "panelMark";
			panelMark.Size = new System.Drawing.Size(790, 40);
			panelMark.TabIndex = 0;
			panelMark.TabStop = true;
			panelMark.MouseClick += ucKeywords_MouseUp;
			labelHelp.Anchor = AnchorStyles.Right | AnchorStyles.Top;
			labelHelp.Cursor = Cursors.Hand;
			labelHelp.Font = new Font("Segoe UI", 9.75f, FontStyle.Underline, GraphicsUnit.Point, (byte)204);
			labelHelp.ForeColor = System.Drawing.Color.LightGray;
			labelHelp.Location = new System.Drawing.Point(696, 10);
			labelHelp.Name = "labelHelp";
			labelHelp.Size = new System.Drawing.Size(70, 23);
			labelHelp.TabIndex = 10;
			labelHelp.Text = "Help";
			labelHelp.TextAlign = ContentAlignment.TopRight;
			labelHelp.Click += labelHelp_Click;
			labelNewKeywords.AutoSize = true;
			labelNewKeywords.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
			labelNewKeywords.ForeColor = System.Drawing.Color.WhiteSmoke;
			labelNewKeywords.Location = new System.Drawing.Point(27, 10);
			labelNewKeywords.Name = "labelNewKeywords";
			labelNewKeywords.Size = new System.Drawing.Size(127, 23);
			labelNewKeywords.TabIndex = 9;
			labelNewKeywords.Text = "New keywords :";
			ButtonAdd.Anchor = AnchorStyles.Left;
			ButtonAdd.ColorBorder = System.Drawing.Color.FromArgb(55, 55, 55);
			ButtonAdd.ColorFrom = System.Drawing.Color.FromArgb(252, 252, 252);
			ButtonAdd.ColorTo = System.Drawing.Color.FromArgb(179, 179, 179);
			ButtonAdd.DontScaleUpImage = false;
			ButtonAdd.Edge = ButtonEdge.None;
			ButtonAdd.FlatText = true;
			ButtonAdd.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
			ButtonAdd.GroupIndex = 0;
			ButtonAdd.HasBorder = true;
			ButtonAdd.Image = null;
			ButtonAdd.ImagePosition = global::System.Windows.Forms.HorizontalAlignment.Left;
			ButtonAdd.ImageToLeft = false;
			ButtonAdd.Location = new System.Drawing.Point(375, 7);
			ButtonAdd.Name = "ButtonAdd";
			ButtonAdd.Size = new System.Drawing.Size(69, 24);
			ButtonAdd.TabIndex = 8;
			ButtonAdd.TabStop = false;
			ButtonAdd.Text = "Add";
			ButtonAdd.Click += ButtonAdd_Click;
			scrollBar.AllowDrop = true;
			scrollBar.Dock = DockStyle.Right;
			scrollBar.Location = new System.Drawing.Point(774, 0);
			scrollBar.Name = "scrollBar";
			scrollBar.Size = new System.Drawing.Size(16, 201);
			scrollBar.TabIndex = 1;
			scrollBar.TabStop = false;
			scrollBar.Text = "scrollBar";
			scrollBar.TotalSize = 10;
			scrollBar.Value = 0;
			scrollBar.ViewSize = 1;
			panelHint.BackColor = System.Drawing.Color.FromArgb(246, 248, 248);
			panelHint.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
			panelHint.Controls.Add(labelSelect);
			panelHint.Location = new System.Drawing.Point(233, 81);
			panelHint.Name = "panelHint";
			panelHint.Size = new System.Drawing.Size(296, 48);
			panelHint.TabIndex = 2;
			panelHint.Visible = false;
			labelSelect.Anchor = AnchorStyles.Top;
			labelSelect.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
			labelSelect.Image = global::Calretec.WinUI.Properties.Resources.bulb;
			labelSelect.ImageAlign = ContentAlignment.MiddleLeft;
			labelSelect.Location = new System.Drawing.Point(8, 3);
			labelSelect.Name = "labelSelect";
			labelSelect.Size = new System.Drawing.Size(279, 40);
			labelSelect.TabIndex = 26;
			labelSelect.Text = "Select photo";
			labelSelect.TextAlign = ContentAlignment.MiddleCenter;
			base.AutoScaleMode = AutoScaleMode.None;
			BackColor = System.Drawing.Color.FromArgb(118, 118, 118);
			base.Controls.Add(panelHint);
			base.Controls.Add(scrollBar);
			base.Controls.Add(panelMark);
			base.Name = "ucKeywords";
			base.Size = new System.Drawing.Size(790, 201);
			panelMark.ResumeLayout(false);
			panelMark.PerformLayout();
			panelHint.ResumeLayout(false);
			ResumeLayout(false);
		}

		private KeywordInfo HitTest(System.Drawing.Point pt)
		{
			// Returns the first cell that contains the point, checking upper keys first. Cells
			// span the full column width and row height, so the padding around a pill also counts
			// as a hit.
			foreach (KeywordInfo item in m_keywords_up.Concat(m_keywords_down_visible))
			{
				Rectangle rectangle = RectFromKey(item);
				if (rectangle.Contains(pt))
				{
					return item;
				}
			}
			return null;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// Every mouse move repaints, so the hover colors follow the pointer.
			HoveredKey = HitTest(e.Location);
			base.Refresh();
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			KeywordInfo keywordInfo = HitTest(e.Location);
			if (keywordInfo != null)
			{
				// In edit mode, a click publishes KeywordClick only when photos are selected;
				// otherwise the hint appears centered above the pointer, 16 pixels up. Whether
				// Shift is held is passed in the message.
				if (editMode)
				{
					if (uCoreServices.DataContext.Instance.CurrentState.Selection.Count != 0)
					{
						Messages.Instance.Publish(new KeywordClick(keywordInfo, (ModifierKeys & global::System.Windows.Forms.Keys.Shift) != 0));
						base.Refresh();
					}
					else
					{
						panelHint.Location = new System.Drawing.Point(e.Location.X - panelHint.Width / 2, e.Location.Y - 16 - panelHint.Height);
						panelHint.Visible = true;
						m_timerHint.Start();
					}
				}
				else
				{
					Messages.Instance.Publish(new KeywordClick(keywordInfo, (ModifierKeys & global::System.Windows.Forms.Keys.Shift) != 0));
					base.Refresh();
				}
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			// Clearing the hover on leave removes the hover look from the last pill.
			HoveredKey = null;
			base.Refresh();
		}
	}
}
