/*
 * A compact WinForms bar with filter, sort and group buttons, each of which drops down its own
 * context menu of check items. Clicking an item updates the check marks, rebuilds the shared
 * `_sortFilter` from them, repaints and raises `OnFilterChanged` with that object. `SetSortFilter`
 * goes the other way: it stores a filter and sets every check mark and item visibility from it.
 * `InitializeComponent` must run first because it creates the menus and buttons; `DoLayout`,
 * called when the control becomes visible, then sizes and places the buttons using the current
 * height.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using uCoreServices;
using WinRT;

namespace uPhoto.Controls.TopBar.Duplicates;

[WinRTRuntimeClassName("Windows.Foundation.IClosable")]
public class ucSortingBar : UserControlTR
{
	/// <summary>
	/// Raised after any filter, sort or group item click, with the clicked item as sender and the
	/// updated `_sortFilter`.
	/// </summary>
	public EventHandler<SortFilter> OnFilterChanged;

	/// <summary>
	/// Shared state that the click handlers rewrite from the check marks and that `SetSortFilter`
	/// replaces.
	/// </summary>
	private SortFilter _sortFilter;

	private Font _semiboldFont = new Font(FontFamilies.SegoeUISemibold, 9.75f);

	private Font _boldFont = new Font(FontFamilies.SegoeUI, 9.75f, FontStyle.Bold);

	private SolidBrush _textBrush = new SolidBrush(Color.FromArgb(211, 211, 211));

	private SolidBrush _accentBrush = new SolidBrush(Color.FromArgb(6, 91, 225));

	/// <summary>
	/// Each of these three flags starts true; a mouse click inside its menu clears it so the next
	/// Closing of that menu is cancelled, and the Closing handler sets it back to true.
	/// </summary>
	private bool _allowFilterMenuClose = true;

	private bool _allowGroupMenuClose = true;

	private bool _allowSortMenuClose = true;

	private Dictionary<SortKind, string> _sortNames = new Dictionary<SortKind, string>();

	private SizeF _measuredSize1;

	private SizeF _measuredSize2;

	private SizeF _measuredSize3;

	private SizeF _measuredSize4;

	private SizeF _measuredSize5;

	private SizeF _measuredSize6;

	private SizeF _measuredSize7;

	private int _measuredLeft;

	private int _measuredTop;

	private Image _sortImage;

	private Image _groupImage;

	private Image _filterImage;

	private IContainer components;

	private ContextMenuStrip _filterMenu;

	private ToolStripMenuItem _allItemsMenuItem;

	private ToolStripMenuItem _showingOnlyMenuItem;

	private ToolStripMenuItem _fiveStarsMenuItem;

	private ToolStripMenuItem _editedMenuItem;

	private ToolStripMenuItem _photosMenuItem;

	private ToolStripMenuItem _videosMenuItem;

	private ToolStripSeparator _filterSeparator;

	private ContextMenuStrip _groupMenu;

	private ToolStripMenuItem _noGroupsMenuItem;

	private ToolStripSeparator _groupSeparator;

	private ToolStripMenuItem _groupEventMenuItem;

	private ToolStripMenuItem _groupFolderMenuItem;

	private ToolStripMenuItem _groupDateMenuItem;

	private ToolStripMenuItem _groupKeywordsMenuItem;

	private ToolStripMenuItem _groupRatingMenuItem;

	private ToolStripMenuItem _groupCameraMenuItem;

	private ToolStripMenuItem _groupPeopleMenuItem;

	private ToolStripMenuItem _groupByMenuItem;

	private ContextMenuStrip _sortMenu;

	private ToolStripMenuItem _sortByMenuItem;

	private ToolStripMenuItem _sortNameMenuItem;

	private ToolStripMenuItem _sortPhotosCountMenuItem;

	private ToolStripMenuItem _sortCameraMenuItem;

	private ToolStripMenuItem _sortDateMenuItem;

	private ToolStripMenuItem _sortKeywordsMenuItem;

	private ToolStripMenuItem _sortRatingMenuItem;

	private ToolStripSeparator _sortSeparator;

	private ToolStripMenuItem _ascendingMenuItem;

	private ToolStripMenuItem _descendingMenuItem;

	private ToolStripMenuItem _sortFileSizeMenuItem;

	private ToolStripMenuItem _selectionMenuItem;

	private ToolStripMenuItem _showAllMenuItem;

	private ToolStripSeparator _selectionSeparator;

	private ToolStripMenuItem _selectedOnlyMenuItem;

	private ToolStripMenuItem _collapsedMenuItem;

	private ButtonIOS _filterButton;

	private ButtonIOS _sortButton;

	private ButtonIOS _groupButton;

	public ucSortingBar()
	{
		InitializeComponent();
		// Opaque stops the base class from erasing the background, so `OnPaint` has to paint it
		// itself; double buffering avoids flicker from that full repaint.
		SetStyle(ControlStyles.UserPaint, value: true);
		SetStyle(ControlStyles.AllPaintingInWmPaint, value: true);
		SetStyle(ControlStyles.ResizeRedraw, value: true);
		SetStyle(ControlStyles.Opaque, value: true);
		DoubleBuffered = true;
		UpdateStyles();
		ButtonIOS buttonIOS = _filterButton;
		// The chained assignment sets `DontScaleUpImage` to true on the group, sort and filter
		// buttons alike.
		bool dontScaleUpImage = (_groupButton.DontScaleUpImage = (_sortButton.DontScaleUpImage = true));
		buttonIOS.DontScaleUpImage = dontScaleUpImage;
	}

	/// <summary>
	/// Precondition: call this only once per instance, because `Dictionary.Add` throws
	/// `ArgumentException` when `_sortNames` already holds a key.
	/// </summary>
	public override void Translate()
	{
		_allItemsMenuItem.Text = TR.Thumbview.All_items;
		_showingOnlyMenuItem.Text = TR.Thumbview.Showing_Only;
		_fiveStarsMenuItem.Text = TR.Thumbview.Five_Stars;
		_editedMenuItem.Text = TR.Thumbview.Edited;
		_photosMenuItem.Text = TR.Thumbview.Photos;
		_videosMenuItem.Text = TR.Thumbview.Videos;
		_sortByMenuItem.Text = TR.Thumbview.Menu_SortBy;
		_sortNameMenuItem.Text = TR.Thumbview.Menu_Name;
		_sortPhotosCountMenuItem.Text = TR.Thumbview.Menu_PhotosCount;
		_sortCameraMenuItem.Text = TR.Thumbview.Menu_Camera;
		_sortDateMenuItem.Text = TR.Thumbview.Menu_Date;
		_sortKeywordsMenuItem.Text = TR.Thumbview.Menu_Keywords;
		_sortRatingMenuItem.Text = TR.Thumbview.Menu_Rating;
		_ascendingMenuItem.Text = TR.Thumbview.Menu_Ascending;
		_descendingMenuItem.Text = TR.Thumbview.Menu_Descending;
		_sortFileSizeMenuItem.Text = TR.Thumbview.Menu_FileSize;
		_noGroupsMenuItem.Text = TR.Thumbview.No_Groups;
		_groupByMenuItem.Text = TR.Thumbview.Group_GroupBy;
		_groupEventMenuItem.Text = TR.Thumbview.Group_EventAlbum;
		_groupFolderMenuItem.Text = TR.Thumbview.Group_Folder;
		// The date, keyword, rating and camera group items reuse the sort-menu captions.
		_groupDateMenuItem.Text = TR.Thumbview.Menu_Date;
		_groupKeywordsMenuItem.Text = TR.Thumbview.Menu_Keywords;
		_groupRatingMenuItem.Text = TR.Thumbview.Menu_Rating;
		_groupCameraMenuItem.Text = TR.Thumbview.Menu_Camera;
		_groupPeopleMenuItem.Text = TR.Thumbview.Group_People;
		_sortNames.Add(SortKind.Camera, TR.Thumbview.Menu_Camera);
		_sortNames.Add(SortKind.Date, TR.Thumbview.Menu_Date);
		_sortNames.Add(SortKind.Keywords, TR.Thumbview.Menu_Keywords);
		_sortNames.Add(SortKind.Ratings, TR.Thumbview.Menu_Rating);
		_sortNames.Add(SortKind.Title, TR.Thumbview.Menu_Name);
		_sortNames.Add(SortKind.FileSize, TR.Thumbview.Menu_FileSize);
	}

	public override void DoLayout()
	{
		// Skipped in the designer so the button images and runtime scaling are not applied there.
		if (DesignMode)
		{
			return;
		}
		_filterButton.Image = _filterImage;
		_groupButton.Image = _groupImage;
		_sortButton.Image = _sortImage;
		// If the scaling leaves values unchanged, the buttons are 24 wide: filter at 8..32, sort
		// at 48..72 and group at 88..112, inside a bar 132 wide.
		_filterButton.Size = FontManager.ScaleSize(new Size(24, 24));
		_groupButton.Size = FontManager.ScaleSize(new Size(24, 24));
		_sortButton.Size = FontManager.ScaleSize(new Size(24, 24));
		_filterButton.Left = FontManager.ScaleInteger(8);
		_sortButton.Left = _filterButton.Right + FontManager.ScaleInteger(16);
		_groupButton.Left = _sortButton.Right + FontManager.ScaleInteger(16);
		// The buttons are centered vertically with integer division; for example a height of 37
		// and buttons 24 high give a top of 6.
		int top = (base.Height - _filterButton.Height) / 2;
		_sortButton.Top = top;
		_groupButton.Top = top;
		_filterButton.Top = top;
		base.Width = FontManager.ScaleInteger(132);
	}

	protected override void OnVisibleChanged(EventArgs e)
	{
		// Layout is redone on becoming visible because the vertical centering depends on `Height`,
		// which may have changed while hidden.
		base.OnVisibleChanged(e);
		if (base.Visible)
		{
			DoLayout();
		}
	}

	/// <summary>
	/// The control is opaque and user painted, so the graphics quality is set and the background
	/// and its image are painted here; the buttons provide the rest of the visuals.
	/// </summary>
	protected override void OnPaint(PaintEventArgs e)
	{
		if (DesignMode)
		{
			// In the designer only the back colour is drawn.
			e.Graphics.Clear(BackColor);
			e.Graphics.Flush();
			return;
		}
		e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
		e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
		e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
		e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
		// Paints `BackColor` plus the stretched `BackgroundImage`; nothing else is drawn, since
		// Opaque suppressed the automatic background.
		OnPaintBackground(e);
	}

	/// <summary>
	/// Copies the filter's flags onto the menus without raising `OnFilterChanged`.
	/// </summary>
	internal void SetSortFilter(SortFilter sortFilter)
	{
		_sortFilter = sortFilter;
		RefreshView();
		// All items is checked only when no filter flag at all is set.
		_allItemsMenuItem.Checked = sortFilter.Filter == FilterOption.None;
		_fiveStarsMenuItem.Checked = (sortFilter.Filter & FilterOption.FiveStars) == FilterOption.FiveStars;
		_editedMenuItem.Checked = (sortFilter.Filter & FilterOption.Edited) == FilterOption.Edited;
		_photosMenuItem.Checked = (sortFilter.Filter & FilterOption.Photos) == FilterOption.Photos;
		_videosMenuItem.Checked = (sortFilter.Filter & FilterOption.Videos) == FilterOption.Videos;
		// Show all is checked when neither `Selection` nor `Collapsed` is set.
		_showAllMenuItem.Checked = !((sortFilter.Filter & FilterOption.Selection) == FilterOption.Selection) && !((sortFilter.Filter & FilterOption.Collapsed) == FilterOption.Collapsed);
		_selectedOnlyMenuItem.Checked = (sortFilter.Filter & FilterOption.Selection) == FilterOption.Selection;
		_collapsedMenuItem.Checked = (sortFilter.Filter & FilterOption.Collapsed) == FilterOption.Collapsed;
		_sortCameraMenuItem.Checked = sortFilter.Sort == SortKind.Camera;
		_sortDateMenuItem.Checked = sortFilter.Sort == SortKind.Date;
		_sortKeywordsMenuItem.Checked = sortFilter.Sort == SortKind.Keywords;
		_sortNameMenuItem.Checked = sortFilter.Sort == SortKind.Title;
		_sortRatingMenuItem.Checked = sortFilter.Sort == SortKind.Ratings;
		_sortFileSizeMenuItem.Checked = sortFilter.Sort == SortKind.FileSize;
		_ascendingMenuItem.Checked = sortFilter.Ascending;
		_descendingMenuItem.Checked = !sortFilter.Ascending;
		_groupCameraMenuItem.Checked = sortFilter.Group == GroupKind.Camera;
		_groupEventMenuItem.Checked = sortFilter.Group == GroupKind.Events;
		_groupDateMenuItem.Checked = sortFilter.Group == GroupKind.Date;
		_groupFolderMenuItem.Checked = sortFilter.Group == GroupKind.Folder;
		_groupKeywordsMenuItem.Checked = sortFilter.Group == GroupKind.Keyword;
		_noGroupsMenuItem.Checked = sortFilter.Group == GroupKind.None;
		_groupRatingMenuItem.Checked = sortFilter.Group == GroupKind.Rating;
		_groupPeopleMenuItem.Checked = sortFilter.Group == GroupKind.Person;
		// In People mode the whole filter list and the camera, date, keyword and rating sort items
		// are hidden, and only then is the photos-count sort item shown.
		bool visible = !_sortFilter.People;
		_sortRatingMenuItem.Visible = visible;
		_sortKeywordsMenuItem.Visible = visible;
		_sortDateMenuItem.Visible = visible;
		_sortCameraMenuItem.Visible = visible;
		_filterSeparator.Visible = visible;
		_videosMenuItem.Visible = visible;
		_photosMenuItem.Visible = visible;
		_editedMenuItem.Visible = visible;
		_fiveStarsMenuItem.Visible = visible;
		_showingOnlyMenuItem.Visible = visible;
		_allItemsMenuItem.Visible = visible;
		_sortPhotosCountMenuItem.Visible = _sortFilter.People;
	}

	private void RefreshView()
	{
	}

	private void ucSortingBar_MouseClick(object sender, MouseEventArgs e)
	{
	}

	private void FilterOrSortMenuItem_Click(object sender, EventArgs e)
	{
		// The cast assumes the handler is wired only to `ToolStripMenuItem`s that all have a
		// non-null `Tag`, as `InitializeComponent` sets up.
		ToolStripMenuItem clickedItem = (ToolStripMenuItem)sender;
		// Items whose `Tag` starts with the prefix from `ClsLang.byw(-1980246084)` act as one
		// radio group: checking one unchecks the others in the sort menu that share that prefix.
		if (clickedItem.Tag.ToString().StartsWith(ClsLang.byw(-1980246084)))
		{
			foreach (ToolStripItem item in _sortMenu.Items)
			{
				// Untagged entries, such as the disabled heading, and separators are skipped.
				if (!(item is ToolStripMenuItem { Tag: not null } menuItem))
				{
					continue;
				}
				if (menuItem.Tag.ToString().StartsWith(ClsLang.byw(-1980246084)) && menuItem != clickedItem)
				{
					menuItem.Checked = false;
					menuItem.CheckState = CheckState.Unchecked;
				}
			}
		}
		// Picking All items clears every other filter check and re-checks Show all.
		if (sender == _allItemsMenuItem)
		{
			_collapsedMenuItem.Checked = false;
			_selectedOnlyMenuItem.Checked = false;
			_videosMenuItem.Checked = false;
			_photosMenuItem.Checked = false;
			_editedMenuItem.Checked = false;
			_fiveStarsMenuItem.Checked = false;
			_showAllMenuItem.Checked = true;
		}
		else if (sender == _showAllMenuItem)
		{
			// Show all clears only the selection-related checks and leaves the content filters
			// alone.
			_collapsedMenuItem.Checked = false;
			_selectedOnlyMenuItem.Checked = false;
			_showAllMenuItem.Checked = true;
		}
		else if (clickedItem.Tag.ToString().StartsWith(ClsLang.byw(-1980246456)))
		{
			_allItemsMenuItem.Checked = !_fiveStarsMenuItem.Checked && !_editedMenuItem.Checked && !_photosMenuItem.Checked && !_videosMenuItem.Checked && !_selectedOnlyMenuItem.Checked && !_collapsedMenuItem.Checked;
			_showAllMenuItem.Checked = !_selectedOnlyMenuItem.Checked && !_collapsedMenuItem.Checked;
		}
		// `CheckOnClick` has already toggled the clicked item, so its partner is set to the
		// opposite. Clicking a checked Ascending leaves Descending checked and `Ascending` false.
		if (sender == _ascendingMenuItem)
		{
			_descendingMenuItem.Checked = !_ascendingMenuItem.Checked;
		}
		else if (sender == _descendingMenuItem)
		{
			_ascendingMenuItem.Checked = !_descendingMenuItem.Checked;
		}
		_sortFilter.Ascending = _ascendingMenuItem.Checked;
		// All_items wins outright: when it is checked the other check boxes are ignored and Filter
		// becomes FilterOption.None. Otherwise each checked item ORs in its flag, e.g. five stars
		// plus videos gives FiveStars | Videos.
		_sortFilter.Filter = (_allItemsMenuItem.Checked ? FilterOption.None : ((_fiveStarsMenuItem.Checked ? FilterOption.FiveStars : FilterOption.None) | (_editedMenuItem.Checked ? FilterOption.Edited : FilterOption.None) | (_photosMenuItem.Checked ? FilterOption.Photos : FilterOption.None) | (_videosMenuItem.Checked ? FilterOption.Videos : FilterOption.None) | (_selectedOnlyMenuItem.Checked ? FilterOption.Selection : FilterOption.None) | (_collapsedMenuItem.Checked ? FilterOption.Collapsed : FilterOption.None)));
		if (_showAllMenuItem.Checked)
		{
			// Show all removes `Collapsed` and `Selection` even when those items are still
			// checked.
			_sortFilter.Filter &= ~FilterOption.Collapsed & ~FilterOption.Selection;
		}
		// The first checked item in the order camera, date, keywords, name, rating, file size
		// decides the sort. When none of these is checked, the result falls through to `Title`.
		_sortFilter.Sort = (_sortCameraMenuItem.Checked ? SortKind.Camera : (_sortDateMenuItem.Checked ? SortKind.Date : ((!_sortKeywordsMenuItem.Checked) ? ((!_sortNameMenuItem.Checked) ? ((!_sortRatingMenuItem.Checked) ? ((!_sortFileSizeMenuItem.Checked) ? SortKind.Title : SortKind.FileSize) : SortKind.Ratings) : SortKind.Title) : SortKind.Keywords)));
		// With no filter flags, `FilterText` keeps whatever value it had before. A single flag
		// gets its own caption, and any combination, such as `FiveStars | Videos`, gets the
		// generic Filtered text.
		if (_sortFilter.Filter != 0)
		{
			if (_sortFilter.Filter == FilterOption.Edited)
			{
				_sortFilter.FilterText = TR.Thumbview.Edited;
			}
			else if (_sortFilter.Filter == FilterOption.FiveStars)
			{
				_sortFilter.FilterText = TR.Thumbview.Five_Stars;
			}
			else if (_sortFilter.Filter == FilterOption.Photos)
			{
				_sortFilter.FilterText = TR.Thumbview.Photos;
			}
			else if (_sortFilter.Filter == FilterOption.Videos)
			{
				_sortFilter.FilterText = TR.Thumbview.Videos;
			}
			else
			{
				_sortFilter.FilterText = TR.Thumbview.Filtered;
			}
		}
		RefreshView();
		Refresh();
		OnFilterChanged?.Invoke(sender, _sortFilter);
	}

	private void FilterMenu_Closing(object sender, ToolStripDropDownClosingEventArgs e)
	{
		// Cancels this one close when a click inside the menu just happened, then re-arms the flag
		// so the next close, for example a click outside, proceeds.
		e.Cancel = !_allowFilterMenuClose;
		_allowFilterMenuClose = true;
	}

	private void FilterMenu_MouseClick(object sender, MouseEventArgs e)
	{
		// Lets several filter items be toggled without the menu closing after each click.
		_allowFilterMenuClose = false;
	}

	private void GroupMenuItem_Click(object sender, EventArgs e)
	{
		ToolStripMenuItem clickedItem = (ToolStripMenuItem)sender;
		// Radio behaviour over every menu item in the group menu, including No groups and the
		// disabled heading.
		foreach (ToolStripItem item in _groupMenu.Items)
		{
			if (!(item is ToolStripMenuItem menuItem))
			{
				continue;
			}
			if (menuItem != clickedItem)
			{
				menuItem.Checked = false;
				menuItem.CheckState = CheckState.Unchecked;
			}
		}
		// If the user unchecks the active group, no item stays checked, so No groups is
		// re-checked. Clicking a checked No groups also lands back on checked by this rule.
		_noGroupsMenuItem.Checked = !_groupCameraMenuItem.Checked && !_groupEventMenuItem.Checked && !_groupDateMenuItem.Checked && !_groupFolderMenuItem.Checked && !_groupKeywordsMenuItem.Checked && !_groupPeopleMenuItem.Checked && !_groupRatingMenuItem.Checked;
		// The chain ends in `Rating`, which is reached when only the rating item is checked.
		_sortFilter.Group = (_noGroupsMenuItem.Checked ? GroupKind.None : (_groupCameraMenuItem.Checked ? GroupKind.Camera : (_groupEventMenuItem.Checked ? GroupKind.Events : (_groupDateMenuItem.Checked ? GroupKind.Date : (_groupFolderMenuItem.Checked ? GroupKind.Folder : (_groupKeywordsMenuItem.Checked ? GroupKind.Keyword : (_groupPeopleMenuItem.Checked ? GroupKind.Person : GroupKind.Rating)))))));
		RefreshView();
		Refresh();
		OnFilterChanged?.Invoke(sender, _sortFilter);
	}

	private void GroupMenu_MouseClick(object sender, MouseEventArgs e)
	{
		_allowGroupMenuClose = false;
	}

	private void GroupMenu_Closing(object sender, ToolStripDropDownClosingEventArgs e)
	{
		e.Cancel = !_allowGroupMenuClose;
		_allowGroupMenuClose = true;
	}

	private void SortMenu_Closing(object sender, ToolStripDropDownClosingEventArgs e)
	{
		e.Cancel = !_allowSortMenuClose;
		_allowSortMenuClose = true;
	}

	private void SortMenu_MouseClick(object sender, MouseEventArgs e)
	{
		_allowSortMenuClose = false;
	}

	private void FilterButton_Click(object sender, EventArgs e)
	{
		// Each button shows its menu at the filter button's bottom-left corner.
		_filterMenu.Show(_filterButton, new Point(0, _filterButton.Height));
	}

	private void SortButton_Click(object sender, EventArgs e)
	{
		// Anchored to `_filterButton`, not `_sortButton`, so the sort menu opens at the same place
		// as the filter menu.
		_sortMenu.Show(_filterButton, new Point(0, _filterButton.Height));
	}

	private void GroupButton_Click(object sender, EventArgs e)
	{
		// Anchored to `_filterButton` as well, so the group menu opens at the same place as the
		// other two menus.
		_groupMenu.Show(_filterButton, new Point(0, _filterButton.Height));
	}

	protected override void Dispose(bool disposing)
	{
		// `components` owns the three `ContextMenuStrip`s, so disposing it disposes the menus.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Creates the menus, items and buttons and wires every click and closing handler. The buttons'
	/// 28x28 sizes and locations here are replaced by `DoLayout` at runtime, and every menu item
	/// except the disabled headings and the Selection submenu parent uses `CheckOnClick`, which the
	/// click handlers rely on.
	/// </summary>
	private void InitializeComponent()
	{
		components = new Container();
		_filterMenu = new ContextMenuStrip(components);
		_allItemsMenuItem = new ToolStripMenuItem();
		_filterSeparator = new ToolStripSeparator();
		_showingOnlyMenuItem = new ToolStripMenuItem();
		_fiveStarsMenuItem = new ToolStripMenuItem();
		_editedMenuItem = new ToolStripMenuItem();
		_photosMenuItem = new ToolStripMenuItem();
		_videosMenuItem = new ToolStripMenuItem();
		_selectionMenuItem = new ToolStripMenuItem();
		_showAllMenuItem = new ToolStripMenuItem();
		_selectionSeparator = new ToolStripSeparator();
		_selectedOnlyMenuItem = new ToolStripMenuItem();
		_collapsedMenuItem = new ToolStripMenuItem();
		_groupMenu = new ContextMenuStrip(components);
		_noGroupsMenuItem = new ToolStripMenuItem();
		_groupSeparator = new ToolStripSeparator();
		_groupByMenuItem = new ToolStripMenuItem();
		_groupEventMenuItem = new ToolStripMenuItem();
		_groupFolderMenuItem = new ToolStripMenuItem();
		_groupDateMenuItem = new ToolStripMenuItem();
		_groupKeywordsMenuItem = new ToolStripMenuItem();
		_groupRatingMenuItem = new ToolStripMenuItem();
		_groupCameraMenuItem = new ToolStripMenuItem();
		_groupPeopleMenuItem = new ToolStripMenuItem();
		_sortMenu = new ContextMenuStrip(components);
		_sortByMenuItem = new ToolStripMenuItem();
		_sortNameMenuItem = new ToolStripMenuItem();
		_sortPhotosCountMenuItem = new ToolStripMenuItem();
		_sortCameraMenuItem = new ToolStripMenuItem();
		_sortDateMenuItem = new ToolStripMenuItem();
		_sortKeywordsMenuItem = new ToolStripMenuItem();
		_sortRatingMenuItem = new ToolStripMenuItem();
		_sortFileSizeMenuItem = new ToolStripMenuItem();
		_sortSeparator = new ToolStripSeparator();
		_ascendingMenuItem = new ToolStripMenuItem();
		_descendingMenuItem = new ToolStripMenuItem();
		_groupButton = new ButtonIOS();
		_sortButton = new ButtonIOS();
		_filterButton = new ButtonIOS();
		_filterMenu.SuspendLayout();
		_groupMenu.SuspendLayout();
		_sortMenu.SuspendLayout();
		SuspendLayout();
		_filterMenu.Font = new Font(ClsLang.byw(-1980278877), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
		_filterMenu.Items.AddRange(new ToolStripItem[8] { _allItemsMenuItem, _filterSeparator, _showingOnlyMenuItem, _fiveStarsMenuItem, _editedMenuItem, _photosMenuItem, _videosMenuItem, _selectionMenuItem });
		_filterMenu.Name = ClsLang.byw(-1980291846);
		_filterMenu.Size = new Size(145, 164);
		_filterMenu.Closing += FilterMenu_Closing;
		_filterMenu.MouseClick += FilterMenu_MouseClick;
		_allItemsMenuItem.CheckOnClick = true;
		_allItemsMenuItem.Name = ClsLang.byw(-1980246460);
		_allItemsMenuItem.Size = new Size(144, 22);
		_allItemsMenuItem.Tag = ClsLang.byw(-1980246423);
		_allItemsMenuItem.Text = ClsLang.byw(-1980291862);
		_allItemsMenuItem.Click += FilterOrSortMenuItem_Click;
		_filterSeparator.Name = ClsLang.byw(-1980297270);
		_filterSeparator.Size = new Size(141, 6);
		_showingOnlyMenuItem.Enabled = false;
		_showingOnlyMenuItem.Name = ClsLang.byw(-1980246406);
		_showingOnlyMenuItem.Size = new Size(144, 22);
		_showingOnlyMenuItem.Text = ClsLang.byw(-1980246502);
		_fiveStarsMenuItem.CheckOnClick = true;
		_fiveStarsMenuItem.Name = ClsLang.byw(-1980246487);
		_fiveStarsMenuItem.Size = new Size(144, 22);
		_fiveStarsMenuItem.Tag = ClsLang.byw(-1980246472);
		_fiveStarsMenuItem.Text = ClsLang.byw(-1980246322);
		_fiveStarsMenuItem.Click += FilterOrSortMenuItem_Click;
		_editedMenuItem.CheckOnClick = true;
		_editedMenuItem.Name = ClsLang.byw(-1980246312);
		_editedMenuItem.Size = new Size(144, 22);
		_editedMenuItem.Tag = ClsLang.byw(-1980246289);
		_editedMenuItem.Text = ClsLang.byw(-1980246275);
		_editedMenuItem.Click += FilterOrSortMenuItem_Click;
		_photosMenuItem.CheckOnClick = true;
		_photosMenuItem.Name = ClsLang.byw(-1980246392);
		_photosMenuItem.Size = new Size(144, 22);
		_photosMenuItem.Tag = ClsLang.byw(-1980246369);
		_photosMenuItem.Text = ClsLang.byw(-1980292602);
		_photosMenuItem.Click += FilterOrSortMenuItem_Click;
		_videosMenuItem.CheckOnClick = true;
		_videosMenuItem.Name = ClsLang.byw(-1980246355);
		_videosMenuItem.Size = new Size(144, 22);
		_videosMenuItem.Tag = ClsLang.byw(-1980246340);
		_videosMenuItem.Text = ClsLang.byw(-1980246718);
		_videosMenuItem.Click += FilterOrSortMenuItem_Click;
		_selectionMenuItem.DropDownItems.AddRange(new ToolStripItem[4] { _showAllMenuItem, _selectionSeparator, _selectedOnlyMenuItem, _collapsedMenuItem });
		_selectionMenuItem.Name = ClsLang.byw(-1980246691);
		_selectionMenuItem.Size = new Size(144, 22);
		_selectionMenuItem.Text = ClsLang.byw(-1980246687);
		_showAllMenuItem.CheckOnClick = true;
		_showAllMenuItem.Name = ClsLang.byw(-1980246672);
		_showAllMenuItem.Size = new Size(180, 22);
		_showAllMenuItem.Tag = ClsLang.byw(-1980246759);
		_showAllMenuItem.Text = ClsLang.byw(-1980246738);
		_showAllMenuItem.Click += FilterOrSortMenuItem_Click;
		_selectionSeparator.Name = ClsLang.byw(-1980297454);
		_selectionSeparator.Size = new Size(177, 6);
		_selectedOnlyMenuItem.CheckOnClick = true;
		_selectedOnlyMenuItem.Name = ClsLang.byw(-1980246748);
		_selectedOnlyMenuItem.Size = new Size(180, 22);
		_selectedOnlyMenuItem.Tag = ClsLang.byw(-1980246589);
		_selectedOnlyMenuItem.Text = ClsLang.byw(-1980246573);
		_selectedOnlyMenuItem.Click += FilterOrSortMenuItem_Click;
		_collapsedMenuItem.CheckOnClick = true;
		_collapsedMenuItem.Name = ClsLang.byw(-1980246553);
		_collapsedMenuItem.Size = new Size(180, 22);
		_collapsedMenuItem.Tag = ClsLang.byw(-1980246648);
		_collapsedMenuItem.Text = ClsLang.byw(-1980270960);
		_collapsedMenuItem.Click += FilterOrSortMenuItem_Click;
		_groupMenu.Font = new Font(ClsLang.byw(-1980278877), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
		_groupMenu.Items.AddRange(new ToolStripItem[10] { _noGroupsMenuItem, _groupSeparator, _groupByMenuItem, _groupEventMenuItem, _groupFolderMenuItem, _groupDateMenuItem, _groupKeywordsMenuItem, _groupRatingMenuItem, _groupCameraMenuItem, _groupPeopleMenuItem });
		_groupMenu.Name = ClsLang.byw(-1980246631);
		_groupMenu.Size = new Size(157, 208);
		_groupMenu.Closing += GroupMenu_Closing;
		_groupMenu.MouseClick += GroupMenu_MouseClick;
		_noGroupsMenuItem.CheckOnClick = true;
		_noGroupsMenuItem.Name = ClsLang.byw(-1980246623);
		_noGroupsMenuItem.Size = new Size(156, 22);
		_noGroupsMenuItem.Text = ClsLang.byw(-1980246605);
		_noGroupsMenuItem.Click += GroupMenuItem_Click;
		_groupSeparator.Name = ClsLang.byw(-1980246973);
		_groupSeparator.Size = new Size(153, 6);
		_groupByMenuItem.Enabled = false;
		_groupByMenuItem.Name = ClsLang.byw(-1980246934);
		_groupByMenuItem.Size = new Size(156, 22);
		_groupByMenuItem.Text = ClsLang.byw(-1980246940);
		_groupEventMenuItem.CheckOnClick = true;
		_groupEventMenuItem.Name = ClsLang.byw(-1980246924);
		_groupEventMenuItem.Size = new Size(156, 22);
		_groupEventMenuItem.Text = ClsLang.byw(-1980247009);
		_groupEventMenuItem.Click += GroupMenuItem_Click;
		_groupFolderMenuItem.CheckOnClick = true;
		_groupFolderMenuItem.Name = ClsLang.byw(-1980246995);
		_groupFolderMenuItem.Size = new Size(156, 22);
		_groupFolderMenuItem.Text = ClsLang.byw(-1980246989);
		_groupFolderMenuItem.Click += GroupMenuItem_Click;
		_groupDateMenuItem.CheckOnClick = true;
		_groupDateMenuItem.Name = ClsLang.byw(-1980246834);
		_groupDateMenuItem.Size = new Size(156, 22);
		_groupDateMenuItem.Text = ClsLang.byw(-1980246818);
		_groupDateMenuItem.Click += GroupMenuItem_Click;
		_groupKeywordsMenuItem.CheckOnClick = true;
		_groupKeywordsMenuItem.Name = ClsLang.byw(-1980246813);
		_groupKeywordsMenuItem.Size = new Size(156, 22);
		_groupKeywordsMenuItem.Text = ClsLang.byw(-1980246800);
		_groupKeywordsMenuItem.Click += GroupMenuItem_Click;
		_groupRatingMenuItem.CheckOnClick = true;
		_groupRatingMenuItem.Name = ClsLang.byw(-1980246910);
		_groupRatingMenuItem.Size = new Size(156, 22);
		_groupRatingMenuItem.Text = ClsLang.byw(-1980276951);
		_groupRatingMenuItem.Click += GroupMenuItem_Click;
		_groupCameraMenuItem.CheckOnClick = true;
		_groupCameraMenuItem.Name = ClsLang.byw(-1980246896);
		_groupCameraMenuItem.Size = new Size(156, 22);
		_groupCameraMenuItem.Text = ClsLang.byw(-1980246874);
		_groupCameraMenuItem.Click += GroupMenuItem_Click;
		_groupPeopleMenuItem.CheckOnClick = true;
		_groupPeopleMenuItem.Name = ClsLang.byw(-1980246863);
		_groupPeopleMenuItem.Size = new Size(156, 22);
		_groupPeopleMenuItem.Text = ClsLang.byw(-1980292488);
		_groupPeopleMenuItem.Click += GroupMenuItem_Click;
		_sortMenu.Font = new Font(ClsLang.byw(-1980278877), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
		_sortMenu.Items.AddRange(new ToolStripItem[11]
		{
			_sortByMenuItem, _sortNameMenuItem, _sortPhotosCountMenuItem, _sortCameraMenuItem, _sortDateMenuItem, _sortKeywordsMenuItem, _sortRatingMenuItem, _sortFileSizeMenuItem, _sortSeparator, _ascendingMenuItem,
			_descendingMenuItem
		});
		_sortMenu.Name = ClsLang.byw(-1980291846);
		_sortMenu.Size = new Size(161, 230);
		_sortMenu.Closing += SortMenu_Closing;
		_sortMenu.MouseClick += SortMenu_MouseClick;
		_sortByMenuItem.Enabled = false;
		_sortByMenuItem.Name = ClsLang.byw(-1980249273);
		_sortByMenuItem.Size = new Size(160, 22);
		_sortByMenuItem.Text = ClsLang.byw(-1980249247);
		_sortNameMenuItem.Checked = true;
		_sortNameMenuItem.CheckOnClick = true;
		_sortNameMenuItem.CheckState = CheckState.Checked;
		_sortNameMenuItem.Name = ClsLang.byw(-1980249230);
		_sortNameMenuItem.Size = new Size(160, 22);
		_sortNameMenuItem.Tag = ClsLang.byw(-1980291946);
		_sortNameMenuItem.Text = ClsLang.byw(-1980249337);
		_sortNameMenuItem.Click += FilterOrSortMenuItem_Click;
		_sortPhotosCountMenuItem.CheckOnClick = true;
		_sortPhotosCountMenuItem.Name = ClsLang.byw(-1980249316);
		_sortPhotosCountMenuItem.Size = new Size(160, 22);
		_sortPhotosCountMenuItem.Tag = ClsLang.byw(-1980294388);
		_sortPhotosCountMenuItem.Text = ClsLang.byw(-1980249312);
		_sortPhotosCountMenuItem.Click += FilterOrSortMenuItem_Click;
		_sortCameraMenuItem.CheckOnClick = true;
		_sortCameraMenuItem.Name = ClsLang.byw(-1980249291);
		_sortCameraMenuItem.Size = new Size(160, 22);
		_sortCameraMenuItem.Tag = ClsLang.byw(-1980249128);
		_sortCameraMenuItem.Text = ClsLang.byw(-1980246874);
		_sortCameraMenuItem.Click += FilterOrSortMenuItem_Click;
		_sortDateMenuItem.CheckOnClick = true;
		_sortDateMenuItem.Name = ClsLang.byw(-1980249106);
		_sortDateMenuItem.Size = new Size(160, 22);
		_sortDateMenuItem.Tag = ClsLang.byw(-1980249101);
		_sortDateMenuItem.Text = ClsLang.byw(-1980249213);
		_sortDateMenuItem.Click += FilterOrSortMenuItem_Click;
		_sortKeywordsMenuItem.CheckOnClick = true;
		_sortKeywordsMenuItem.Name = ClsLang.byw(-1980249192);
		_sortKeywordsMenuItem.Size = new Size(160, 22);
		_sortKeywordsMenuItem.Tag = ClsLang.byw(-1980249183);
		_sortKeywordsMenuItem.Text = ClsLang.byw(-1980275996);
		_sortKeywordsMenuItem.Click += FilterOrSortMenuItem_Click;
		_sortRatingMenuItem.CheckOnClick = true;
		_sortRatingMenuItem.Name = ClsLang.byw(-1980249163);
		_sortRatingMenuItem.Size = new Size(160, 22);
		_sortRatingMenuItem.Tag = ClsLang.byw(-1980249512);
		_sortRatingMenuItem.Text = ClsLang.byw(-1980276951);
		_sortRatingMenuItem.Click += FilterOrSortMenuItem_Click;
		_sortFileSizeMenuItem.CheckOnClick = true;
		_sortFileSizeMenuItem.Name = ClsLang.byw(-1980249490);
		_sortFileSizeMenuItem.Size = new Size(160, 22);
		_sortFileSizeMenuItem.Tag = ClsLang.byw(-1980249485);
		_sortFileSizeMenuItem.Text = ClsLang.byw(-1980249597);
		_sortFileSizeMenuItem.Click += FilterOrSortMenuItem_Click;
		_sortSeparator.Name = ClsLang.byw(-1980249581);
		_sortSeparator.Size = new Size(157, 6);
		_ascendingMenuItem.CheckOnClick = true;
		_ascendingMenuItem.Name = ClsLang.byw(-1980249543);
		_ascendingMenuItem.Size = new Size(160, 22);
		_ascendingMenuItem.Tag = ClsLang.byw(-1980249393);
		_ascendingMenuItem.Text = ClsLang.byw(-1980276470);
		_ascendingMenuItem.Click += FilterOrSortMenuItem_Click;
		_descendingMenuItem.CheckOnClick = true;
		_descendingMenuItem.Name = ClsLang.byw(-1980249377);
		_descendingMenuItem.Size = new Size(160, 22);
		_descendingMenuItem.Tag = ClsLang.byw(-1980249364);
		_descendingMenuItem.Text = ClsLang.byw(-1980276454);
		_descendingMenuItem.Click += FilterOrSortMenuItem_Click;
		_groupButton.AllowDrop = true;
		_groupButton.BackColor = Color.FromArgb(59, 59, 59);
		_groupButton.BlueHighlight = false;
		_groupButton.ColorBorder = Color.FromArgb(10, 10, 10);
		_groupButton.ColorFrom = Color.FromArgb(112, 112, 112);
		_groupButton.ColorTo = Color.FromArgb(56, 56, 56);
		_groupButton.Edge = ButtonEdge.None;
		_groupButton.FlatText = false;
		_groupButton.GroupIndex = 0;
		_groupButton.HasBorder = true;
		_groupButton.Image = null;
		_groupButton.ImagePosition = HorizontalAlignment.Left;
		_groupButton.ImageToLeft = false;
		_groupButton.Location = new Point(90, 4);
		_groupButton.Name = ClsLang.byw(-1980249357);
		_groupButton.Size = new Size(28, 28);
		_groupButton.TabIndex = 5;
		_groupButton.Click += GroupButton_Click;
		_sortButton.AllowDrop = true;
		_sortButton.BackColor = Color.FromArgb(59, 59, 59);
		_sortButton.BlueHighlight = false;
		_sortButton.ColorBorder = Color.FromArgb(10, 10, 10);
		_sortButton.ColorFrom = Color.FromArgb(112, 112, 112);
		_sortButton.ColorTo = Color.FromArgb(56, 56, 56);
		_sortButton.Edge = ButtonEdge.None;
		_sortButton.FlatText = false;
		_sortButton.GroupIndex = 0;
		_sortButton.HasBorder = true;
		_sortButton.Image = null;
		_sortButton.ImagePosition = HorizontalAlignment.Left;
		_sortButton.ImageToLeft = false;
		_sortButton.Location = new Point(50, 4);
		_sortButton.Name = ClsLang.byw(-1980249460);
		_sortButton.Size = new Size(28, 28);
		_sortButton.TabIndex = 4;
		_sortButton.Click += SortButton_Click;
		_filterButton.AllowDrop = true;
		_filterButton.BackColor = Color.FromArgb(59, 59, 59);
		_filterButton.BlueHighlight = false;
		_filterButton.ColorBorder = Color.FromArgb(10, 10, 10);
		_filterButton.ColorFrom = Color.FromArgb(112, 112, 112);
		_filterButton.ColorTo = Color.FromArgb(56, 56, 56);
		_filterButton.Edge = ButtonEdge.None;
		_filterButton.FlatText = false;
		_filterButton.GroupIndex = 0;
		_filterButton.HasBorder = true;
		_filterButton.Image = null;
		_filterButton.ImagePosition = HorizontalAlignment.Left;
		_filterButton.ImageToLeft = false;
		_filterButton.Location = new Point(8, 4);
		_filterButton.Name = ClsLang.byw(-1980249442);
		_filterButton.Size = new Size(28, 28);
		_filterButton.TabIndex = 3;
		_filterButton.Click += FilterButton_Click;
		base.AutoScaleMode = AutoScaleMode.None;
		BackgroundImage = em.iit();
		BackgroundImageLayout = ImageLayout.Stretch;
		base.Controls.Add(_groupButton);
		base.Controls.Add(_sortButton);
		base.Controls.Add(_filterButton);
		base.Name = ClsLang.byw(-1980249426);
		base.Size = new Size(134, 37);
		base.MouseClick += ucSortingBar_MouseClick;
		_filterMenu.ResumeLayout(false);
		_groupMenu.ResumeLayout(false);
		_sortMenu.ResumeLayout(false);
		ResumeLayout(false);
	}
}
