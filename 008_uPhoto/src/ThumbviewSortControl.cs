/*
 * Draws a bar of three GroupedButtons for filtering, grouping and sorting, each with a
 * ContextMenuStrip of choices, and exposes a SortChanged delegate taking a SortFilter. The
 * constructor builds the controls, switches to fully user-drawn, double-buffered painting and
 * checks all three buttons. Translate localizes every menu item and fills sortKindNames with
 * display names for six SortKind values. OnVisibleChanged calls RefreshState each time the control
 * is shown. OnPaint only sets Graphics quality options at run time and clears to BackColor in the
 * designer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using uCoreServices;
using uPhoto;

internal sealed partial class ThumbviewSortControl : Calretec.UI.FormTR
{
	/// <summary>
	/// A public delegate field rather than an event, so outside code can replace it as well as add
	/// handlers to it and invoke it directly.
	/// </summary>
	public EventHandler<SortFilter> SortChanged;
	private SortFilter sortFilter;
	private SizeF filterTextSize;
	private SizeF filterValueSize;
	private SizeF groupTextSize;
	private SizeF groupValueSize;
	private SizeF sortTextSize;
	private SizeF sortValueSize;
	private SizeF orderTextSize;
	private int hoverIndex;
	private int selectedIndex;
	private Image filterImage;
	private Image groupImage;
	private Image sortImage;
	private IContainer components;
	private ContextMenuStrip filterMenu;
	private ToolStripMenuItem menuAllItems;
	private ToolStripMenuItem menuShowingOnly;
	private ToolStripMenuItem menuFiveStars;
	private ToolStripMenuItem menuEdited;
	private ToolStripMenuItem menuPhotos;
	private ToolStripMenuItem menuVideos;
	private ToolStripSeparator filterSeparator;
	private ContextMenuStrip groupMenu;
	private ToolStripMenuItem menuNoGroups;
	private ToolStripSeparator groupSeparator;
	private ToolStripMenuItem menuGroupEventAlbum;
	private ToolStripMenuItem menuGroupFolder;
	private ToolStripMenuItem menuGroupDate;
	private ToolStripMenuItem menuGroupKeywords;
	private ToolStripMenuItem menuGroupRating;
	private ToolStripMenuItem menuGroupCamera;
	private ToolStripMenuItem menuGroupPeople;
	private ToolStripMenuItem menuGroupBy;
	private ContextMenuStrip sortMenu;
	private ToolStripMenuItem menuSortBy;
	private ToolStripMenuItem menuSortName;
	private ToolStripMenuItem menuSortPhotosCount;
	private ToolStripMenuItem menuSortCamera;
	private ToolStripMenuItem menuSortDate;
	private ToolStripMenuItem menuSortKeywords;
	private ToolStripMenuItem menuSortRating;
	private ToolStripSeparator sortSeparator;
	private ToolStripMenuItem menuAscending;
	private ToolStripMenuItem menuDescending;
	private ToolStripMenuItem menuSortFileSize;
	private ToolStripMenuItem menuSortOption1;
	private ToolStripMenuItem menuSortOption2;
	private ToolStripSeparator sortSeparator2;
	private ToolStripMenuItem menuSortOption3;
	private ToolStripMenuItem menuSortOption4;
	private GroupedButton filterButton;
	private GroupedButton groupButton;
	private GroupedButton sortButton;
	/// <summary>
	/// The Font constructor measures size in points by default, so both fonts are 9.75 pt; they are
	/// created once for each instance.
	/// </summary>
	private Font regularFont = new Font(FontNames.Regular, 9.75f);
	private Font boldFont = new Font(FontNames.Bold, 9.75f, FontStyle.Bold);
	private SolidBrush lightBrush = new SolidBrush(Color.FromArgb(211, 211, 211));
	private SolidBrush accentBrush = new SolidBrush(Color.FromArgb(6, 91, 225));
	private bool filterEnabled = true;
	private bool groupEnabled = true;
	private bool sortEnabled = true;
	/// <summary>
	/// Holds only the six kinds Translate adds, so indexing it with any other SortKind throws
	/// KeyNotFoundException.
	/// </summary>
	private Dictionary<SortKind, string> sortKindNames = new Dictionary<SortKind, string>();

	public ThumbviewSortControl()
	{
		InitializeComponent();
		// UserPaint with AllPaintingInWmPaint sends all drawing through OnPaint, Opaque skips
		// background erasing so painting must cover every pixel, and ResizeRedraw repaints the
		// whole control on each resize.
		base.SetStyle(ControlStyles.UserPaint, true);
		base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		base.SetStyle(ControlStyles.ResizeRedraw, true);
		base.SetStyle(ControlStyles.Opaque, true);
		DoubleBuffered = true;
		// Applies the changed styles to the control now.
		base.UpdateStyles();
		this.groupButton.SetChecked(true);
		this.sortButton.SetChecked(true);
		this.filterButton.SetChecked(true);
	}

	public override void Translate()
	{
		this.menuAllItems.Text = TR.Thumbview.All_items;
		this.menuShowingOnly.Text = TR.Thumbview.Showing_Only;
		this.menuFiveStars.Text = TR.Thumbview.Five_Stars;
		this.menuEdited.Text = TR.Thumbview.Edited;
		this.menuPhotos.Text = TR.Thumbview.Photos;
		this.menuVideos.Text = TR.Thumbview.Videos;
		this.menuSortBy.Text = TR.Thumbview.Menu_SortBy;
		this.menuSortName.Text = TR.Thumbview.Menu_Name;
		this.menuSortPhotosCount.Text = TR.Thumbview.Menu_PhotosCount;
		this.menuSortCamera.Text = TR.Thumbview.Menu_Camera;
		this.menuSortDate.Text = TR.Thumbview.Menu_Date;
		this.menuSortKeywords.Text = TR.Thumbview.Menu_Keywords;
		this.menuSortRating.Text = TR.Thumbview.Menu_Rating;
		this.menuAscending.Text = TR.Thumbview.Menu_Ascending;
		this.menuDescending.Text = TR.Thumbview.Menu_Descending;
		this.menuSortFileSize.Text = TR.Thumbview.Menu_FileSize;
		this.menuNoGroups.Text = TR.Thumbview.No_Groups;
		this.menuGroupBy.Text = TR.Thumbview.Group_GroupBy;
		this.menuGroupEventAlbum.Text = TR.Thumbview.Group_EventAlbum;
		this.menuGroupFolder.Text = TR.Thumbview.Group_Folder;
		// Group and sort menus share the Menu_Date, Menu_Keywords, Menu_Rating and Menu_Camera
		// strings.
		this.menuGroupDate.Text = TR.Thumbview.Menu_Date;
		this.menuGroupKeywords.Text = TR.Thumbview.Menu_Keywords;
		this.menuGroupRating.Text = TR.Thumbview.Menu_Rating;
		this.menuGroupCamera.Text = TR.Thumbview.Menu_Camera;
		this.menuGroupPeople.Text = TR.Thumbview.Group_People;
		// Dictionary.Add rejects a key already present, so this block expects Translate to run
		// once for each instance; the menu texts above can be set any number of times.
		this.sortKindNames.Add(SortKind.Camera, TR.Thumbview.Menu_Camera);
		this.sortKindNames.Add(SortKind.Date, TR.Thumbview.Menu_Date);
		this.sortKindNames.Add(SortKind.Keywords, TR.Thumbview.Menu_Keywords);
		this.sortKindNames.Add(SortKind.Ratings, TR.Thumbview.Menu_Rating);
		this.sortKindNames.Add(SortKind.Title, TR.Thumbview.Menu_Name);
		this.sortKindNames.Add(SortKind.FileSize, TR.Thumbview.Menu_FileSize);
	}

	protected override void OnVisibleChanged(EventArgs e)
	{
		base.OnVisibleChanged(e);
		// Runs only when the control becomes visible, not when it is hidden.
		if (base.Visible)
		{
			RefreshState();
		}
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		// At run time this only sets quality options and draws nothing itself. In the designer,
		// with Opaque set, the surface is cleared to BackColor so it is not left unpainted.
		// base.OnPaint is never called, so Paint event handlers are not raised.
		if (!base.DesignMode)
		{
			e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
			e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
		}
		else
		{
			e.Graphics.Clear(this.BackColor);
			e.Graphics.Flush();
		}
	}

	/// <summary>
	/// Releases the designer components only on explicit disposal, then disposes the base form.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}
}
