/*
 * Shows the files it is given as a scrollable grid of thumbnails, grouped under a header for each
 * creation month, with click, drag and keyboard selection. Populate builds the items and month
 * groups and seeds a shared thumbnail cache with a placeholder for each path. On every paint,
 * LayoutItems recomputes pixel bounds from the groups and the scroll offset, and the visible items
 * that still show a placeholder go to the front of a load queue. A background thread started by
 * StopLoadAndClearCache takes files from that queue, makes 120-pixel thumbnails and stores them in
 * the cache under its lock; the view is refreshed after more than one row's worth of loads.
 * TrimCache frees off-screen bitmaps once more than 400 are held, and mouse and key handlers turn
 * Shift and Control into add, range and toggle selection modes that raise OnSelectionChanged.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using uCoreServices;
using uCoreServices.FAL;
using uCoreServices.IO;
using uPhoto.Controls;

using GraphicProcessor;
using GraphicProcessor.Commands;
using GraphicProcessor.GDI;
using Calretec.WinUI;

namespace uPhoto.Controls.MemoryCardBrowser
{
    public class ucMCFileViewer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Shared by all instances; OnPaint draws each month header with it.
        /// </summary>
        public static Font Font_Group_Title = FontManager.GetFont(FontFamilies.SegoeUISemibold, 18F, FontScale.ScaleDown);
        /// <summary>
        /// Flat list of every populated item, in the order files were given to Populate;
        /// shift-click ranges and Ctrl+A use this order.
        /// </summary>
        private List<ImageItem> _items;
        public List<ImageItem> Items
        {
            get
            {
                return _items;
            }
        }

        /// <summary>
        /// Keys are the first day of each creation month; Populate inserts them in ascending order,
        /// and layout and content height both walk them to place the groups.
        /// </summary>
        private Dictionary<DateTime, List<ImageItem>> _groups;
        internal int GetColumnCount()
        {
            // Each cell is 160 px square (159 + 1), so a width of 737 gives 4 columns; the result
            // is at least 1, so the divisions by column count elsewhere cannot divide by zero.
            return Math.Max(this.Width / (159 + 1), 1);
        }
        internal int GetRowCount()
        {
            if (GetColumnCount() <= 0) return 0;
            // Ceiling division over all items, ignoring groups: 9 items in 4 columns gives 2 full
            // rows plus 1 partial row, so 3.
            return _items.Count / GetColumnCount() + ((_items.Count % GetColumnCount() > 0) ? 1 : 0);
        }
        /// <summary>
        /// Pixel distance scrolled down; LayoutItems subtracts it from every Y, so bounds are in
        /// control coordinates.
        /// </summary>
        private int _scrollOffset;
        internal int GetScrollOffset()
        {
            return _scrollOffset;
        }
        private List<ImageItem> _selection;
        /// <summary>
        /// Returns the live list, but a drag release assigns a new list to _selection, so a caller
        /// holding the old reference will not see later changes.
        /// </summary>
        public List<ImageItem> Selection
        {
            get
            {
                return _selection;
            }
        }

        private Bitmap _placeholder;
        /// <summary>
        /// Files waiting for the loader thread, which takes from index 0; the UI thread and the
        /// loader touch it only under a lock on the list itself.
        /// </summary>
        private List<FileInfoExt> _loadQueue;
        private bool _dontReadPortableThumbnails;
        /// <summary>
        /// Loading is skipped only when both this and PortableDevice are true; the affected items
        /// then keep the placeholder.
        /// </summary>
        public bool DontReadPortableThumbnails
        {
            get
            {
                return _dontReadPortableThumbnails;
            }
            set
            {
                _dontReadPortableThumbnails = value;
            }
        }

        private bool _portableDevice;
        public bool PortableDevice
        {
            get
            {
                return _portableDevice;
            }
            set
            {
                _portableDevice = value;
            }
        }

        private RefreshInvoker _refreshView;
        /// <summary>
        /// Incremented on the loader thread by Loader_ThumbnailLoaded and reset to 0 when it
        /// triggers a refresh.
        /// </summary>
        private int _loadedSinceRefresh;
        /// <summary>
        /// Rebuilt by every LayoutItems call: a 120×120 box inset 20 px inside each item's 160-px
        /// cell, already shifted by the scroll offset.
        /// </summary>
        private Dictionary<ImageItem, Rectangle> _itemBounds;
        /// <summary>
        /// Keyed by the month's formatted header text; the rectangle's top is where the header and
        /// its rule are drawn.
        /// </summary>
        private Dictionary<string, Rectangle> _groupBounds;
        private System.ComponentModel.IContainer components;
        private WVScrollBar vScrollBar;
        /// <summary>
        /// Chosen from the modifier keys on left mouse down and reset to None on mouse up.
        /// </summary>
        private ThumbViewMode _selectMode;
        private HitInfo _hitInfo;
        private bool _mouseDown;
        private Point _mouseCurrent;
        private Point _mouseStart;
        private bool _selectionPending;
        private Rectangle _selectionRect;
        /// <summary>
        /// The selection a drag in progress would produce; OnPaint draws it and mouse up clears it.
        /// </summary>
        private List<ImageItem> _previewSelection;
        /// <summary>
        /// Path-to-bitmap cache shared with the loader thread under a lock on this dictionary; the
        /// shared _placeholder value means "not loaded yet".
        /// </summary>
        private Dictionary<string, Bitmap> _thumbnails;
        /// <summary>
        /// Paths whose cache entry holds a real bitmap; its count is what TrimCache limits.
        /// </summary>
        private List<string> _loadedPaths;
        private System.Threading.Thread _loaderThread;
        /// <summary>
        /// Handed to the current loader thread; setting Running to false ends that thread's loop,
        /// and each restart creates a new state, so an old thread keeps its own flag.
        /// </summary>
        private LoaderState _loaderState;

        /// <summary>
        /// Only creates empty state; no thumbnails load until StopLoadAndClearCache starts the
        /// loader thread.
        /// </summary>
        public ucMCFileViewer()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
            _items = new List<ImageItem>();
            _selection = new List<ImageItem>();
            _previewSelection = new List<ImageItem>();
            _groups = new Dictionary<DateTime, List<ImageItem>>();
            _loadQueue = new List<FileInfoExt>();
            _thumbnails = new Dictionary<string, Bitmap>();
            _loadedPaths = new List<string>();
            // Stands in while a thumbnail loads: an empty picture of a landscape thumbnail's size.
            _placeholder = new Bitmap(120, 90);
            // Wrapped in a delegate so the loader thread can marshal Refresh to the UI thread
            // through Invoke.
            _refreshView = new RefreshInvoker(this.Refresh);
            vScrollBar.ValueChanged += this.ScrollBar_ValueChanged;
        }

        /// <summary>
        /// Copies the scroll bar position into the offset and repaints; OnPaint re-runs layout, so
        /// the new offset moves every item.
        /// </summary>
        private void ScrollBar_ValueChanged(object sender, System.EventArgs args)
        {
            _scrollOffset = vScrollBar.Value;
            this.Refresh();
        }
        /// <summary>
        /// Keeps the bar's range in step with the content height and hides it when all content fits
        /// in the control's height.
        /// </summary>
        private void UpdateScrollBar()
        {
            vScrollBar.TotalSize = GetContentHeight();
            vScrollBar.ViewSize = this.Height;
            vScrollBar.Value = _scrollOffset;
            vScrollBar.Visible = GetContentHeight() > this.Height;
        }
        /// <summary>
        /// Each month adds a 64-px header plus 160 px per row, counted as count / columns + 1, and
        /// 160 px is added at the end; one month of 9 items in 4 columns gives 64 + 160 × 3 + 160 =
        /// 704. This must match the advance in LayoutItems.
        /// </summary>
        private int GetContentHeight()
        {
            int height = 0;
            foreach (DateTime month in _groups.Keys)
            {
                height += 64;
                height += 160 * (_groups[month].Count / GetColumnCount() + 1);
            }
            return height + 160;
        }
        /// <summary>
        /// Clamps to the range 0 to content height minus view height; with content 704 and height
        /// 544 the largest offset is 160, and when content is shorter than the view it stays 0.
        /// </summary>
        private void SetScrollOffset(int offset)
        {
            _scrollOffset = offset;
            if (_scrollOffset < 0) _scrollOffset = 0;
            if (_scrollOffset > GetContentHeight() - this.Height) _scrollOffset = Math.Max(0, GetContentHeight() - this.Height);
            vScrollBar.Value = _scrollOffset;
        }
        /// <summary>
        /// A resize changes both the view height and the column count, so the bar range is
        /// recomputed.
        /// </summary>
        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateScrollBar();
        }
        /// <summary>
        /// Only clears the flag and does not wait; the thread exits when its loop next checks
        /// Running.
        /// </summary>
        internal void StopLoader()
        {
            if (_loaderThread != null && _loaderThread.IsAlive) _loaderState.Running = false;
        }
        /// <summary>
        /// Leaves the groups, thumbnail cache and loader alone; Populate appends to _items, so
        /// calling this first is what keeps items from being listed twice.
        /// </summary>
        public void ClearItems()
        {
            _items.Clear();
            _selection.Clear();
            _scrollOffset = 0;
        }
        /// <summary>
        /// Stops the current loader, empties the queue, disposes every cached bitmap except the
        /// placeholder, and then starts a new loader thread. The given control is the one the
        /// loader invokes on to fetch shell thumbnails.
        /// </summary>
        public void StopLoadAndClearCache(Control invoke)
        {
            StopLoader();
            lock (_loadQueue)
            {
                _loadQueue.Clear();
            }
            lock (_thumbnails)
            {
                _thumbnails.Values.ForEach(new Action<Bitmap>(DisposeThumbnail));
                // The clears run under the same lock, after the bitmaps were disposed.
                _thumbnails.Clear();
                _loadedPaths.Clear();
            }
            // As a background thread it does not keep the process alive, and its below-normal
            // priority leaves the UI thread ahead of it.
            _loaderThread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(LoadThumbnails));
            _loaderThread.IsBackground = true;
            _loaderThread.Priority = System.Threading.ThreadPriority.BelowNormal;
            _loaderState = new LoaderState();
            _loaderState.Running = true;
            _loaderState.ThumbnailLoaded = new System.EventHandler(Loader_ThumbnailLoaded);
            _loaderState.Invoker = invoke;
            _loaderThread.Start(_loaderState);
        }
        /// <summary>
        /// Only paths recorded as loaded are touched; their bitmap is disposed and the placeholder
        /// restored, so the next paint that shows them queues them again.
        /// </summary>
        public void RemoveFromCache(List<FileInfoExt> files)
        {
            lock (_thumbnails)
            foreach (FileInfoExt file in files)
            {
                if (!_loadedPaths.Contains(file.FullName)) continue;
                _loadedPaths.Remove(file.FullName);
                if (_thumbnails.ContainsKey(file.FullName) && _thumbnails[file.FullName] != _placeholder)
                {
                    _thumbnails[file.FullName].Dispose();
                    _thumbnails[file.FullName] = _placeholder;
                }
            }
        }
        /// <summary>
        /// Appends one item per file and regroups everything by creation month. The cache is
        /// seeded, not cleared, so thumbnails already loaded for the same path are reused.
        /// </summary>
        public void Populate(IEnumerable<FileInfoExt> files)
        {
            Dictionary<DateTime, List<ImageItem>> groups;
            groups = new Dictionary<DateTime, List<ImageItem>>();
            _groups = new Dictionary<DateTime, List<ImageItem>>();
            foreach (FileInfoExt file in files)
            {
                ImageItem item = new ImageItem()
                {
                    FullPath = file.FullName,
                    File = file
                };
                // Marks videos from a quick format check so OnPaint can overlay the movie icon.
                uCoreServices.Enumerations.BinaryFormat detect = uCoreServices.IO.FileSystem.FastDetectFileFormat(file);
                item.IsVideo = detect == uCoreServices.Enumerations.BinaryFormat.Video;
                _items.Add(item);
                // The day is dropped: a file created on the 17th of a month is grouped under the
                // 1st of that month.
                DateTime month = new DateTime(file.CreationTime.Year, file.CreationTime.Month, 1);
                if (!groups.ContainsKey(month))
                {
                    groups.Add(month, new List<ImageItem>());
                }
                groups[month].Add(item);
                // Only unknown paths get the placeholder; an existing entry, possibly a real
                // bitmap, is kept.
                lock (_thumbnails)
                if (!_thumbnails.ContainsKey(file.FullName))
                    _thumbnails.Add(file.FullName, _placeholder);
            }
            groups.ForEach((kv) =>
            {
                {
                    // Sorting uses ImageItem.CompareTo, so each month lists its items by ascending
                    // creation time.
                    kv.Value.Sort();
                }
            });
            // Keys are copied into the fresh dictionary in ascending order, so the oldest month is
            // laid out first.
            groups.Keys.OrderBy(d => d).ForEach((k) =>
            {
                {
                    _groups.Add(k, groups[k]);
                }
            });
            LayoutItems();
            UpdateScrollBar();
            this.Refresh();
        }
        /// <summary>
        /// Runs on the loader thread. The view refreshes once more than a row has loaded since the
        /// last refresh (every 5th load with 4 columns), and Invoke is used because Refresh must
        /// run on the UI thread.
        /// </summary>
        private void Loader_ThumbnailLoaded(object sender, System.EventArgs args)
        {
            _loadedSinceRefresh++;
            if (_loadedSinceRefresh > GetColumnCount())
            {
                _loadedSinceRefresh = 0;
                if (this.InvokeRequired)
                    Invoke(_refreshView);
                else
                    _refreshView();
            }
        }
        /// <summary>
        /// Walks the months in order. Each gets a header rectangle and 64 px, then its items fill a
        /// grid row by row. For example, index 5 in 4 columns is row 1, column 1, so the cell sits
        /// at X 160 and Y top + 160 − scroll, and its box starts 20 px further in.
        /// </summary>
        private void LayoutItems()
        {
            _itemBounds = new Dictionary<ImageItem, Rectangle>();
            _groupBounds = new Dictionary<string, Rectangle>();
            int index;
            int top = 0;
            int row, column;
            foreach (DateTime month in _groups.Keys)
            {
                _groupBounds.Add(month.ToString(global::jx.byw(-1980244562)), new Rectangle(0, top - _scrollOffset, 160, 160));
                top += 64;
                for (index = 0; index < _groups[month].Count; index++)
                {
                    Point location = new Point();
                    row = index / GetColumnCount();
                    column = index % GetColumnCount();
                    location = new Point(column * 160, row * 160);
                    location.Y -= _scrollOffset;
                    location.Y += top;
                    // Reset for every item, so only the visibility test below can set OnScreen;
                    // TrimCache relies on these flags.
                    _groups[month][index].OnScreen = false;
                    Rectangle bounds = new Rectangle(location.X + 20, location.Y + 20, 120, 120);
                    _itemBounds.Add(_groups[month][index], bounds);
                    // The cell counts as on screen unless its bottom edge is above the control (Y
                    // + 160 < 0) or its top edge is below the control's height.
                    if (((location.Y + 160 >= 0)))
                    {
                        if (location.Y <= this.Height)
                        {
                            _groups[month][index].OnScreen = true;
                        }
                    }
                }
                // Uses the same per-month advance as GetContentHeight, which keeps the scroll
                // range and the layout in agreement.
                top += 160 * (_groups[month].Count / GetColumnCount() + 1);
            }
        }
        /// <summary>
        /// Layout is redone on every paint, so scrolling, resizing and new items all show without a
        /// separate layout step.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            if (this.DesignMode)
            {
                e.Graphics.Clear(this.BackColor);
                e.Graphics.Flush();
                return;
            }
            e.Graphics.Clear(this.BackColor);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            // Must run before the drawing below, which reads _groupBounds and _itemBounds.
            LayoutItems();
            foreach (KeyValuePair<string, Rectangle> group in _groupBounds)
            {
                e.Graphics.DrawString(group.Key, Font_Group_Title, System.Drawing.Brushes.WhiteSmoke, _groupBounds[group.Key].X + 16, _groupBounds[group.Key].Y + 16);
                // The rule sits 54 px below the group top and stops 64 px short of the right edge.
                e.Graphics.DrawLine(System.Drawing.Pens.LightGray, 16, _groupBounds[group.Key].Y + 54, this.Width - 64, _groupBounds[group.Key].Y + 54);
            }
            // IsOnScreen needs the box top strictly inside the view, and only these items are
            // looked up and queued for loading.
            var visibleItems = _itemBounds.Where(IsOnScreen).Select(kv => { return kv.Key; });
            Dictionary<ImageItem, Bitmap> thumbnails = this.GetThumbnails(visibleItems.ToList());
            foreach (ImageItem item in _itemBounds.Keys)
            {
                // Items are drawn only when their box top lies between 0 and the height, so a row
                // partly scrolled off the top is not drawn.
                if (_itemBounds[item].Y >= 0)
                    if (_itemBounds[item].Y <= this.Height)
                    {
                        // Items that were drawn but not looked up get the placeholder.
                        Bitmap thumbnail = (thumbnails.ContainsKey(item)) ? thumbnails[item] : _placeholder;
                        try
                        {
                            int border = 4;
                            // Centers the thumbnail horizontally and aligns it to the bottom of
                            // the 120 box: a 120×90 image sits 30 px down, and a 90×120 image sits
                            // 15 px in.
                            Point location = new Point(_itemBounds[item].X + (120 - thumbnail.Width) / 2, _itemBounds[item].Y + 120 - thumbnail.Height);
                            // The outline frame is 2 px inside the 4-px white mat, so selection
                            // and mark pens cover the mat edge.
                            Rectangle frame = new Rectangle(location.X - border + 2, location.Y - border + 2, thumbnail.Width + (border * 2) - 4, thumbnail.Height + (border * 2) - 4);
                            // Only real thumbnails get the white mat; placeholders draw with
                            // nothing behind them.
                            if (thumbnail != _placeholder)
                                e.Graphics.FillRectangle(System.Drawing.Brushes.White, location.X - border, location.Y - border, thumbnail.Width + (border * 2), thumbnail.Height + (border * 2));
                            try
                            {
                                e.Graphics.DrawImage(thumbnail, location.X, location.Y, thumbnail.Width, thumbnail.Height);
                                if (item.IsVideo)
                                    e.Graphics.DrawImage(Calretec.Customed.Properties.Resources.icon_movie, location.X + 4, location.Y + (thumbnail.Height - 16));
                            }
                            catch (Exception) { }
                            // During a Control drag the committed selection is not drawn, because
                            // the preview already holds the toggled result; in other modes both
                            // are drawn.
                            bool selected = _previewSelection.Contains(item) || ((_selection.Contains(item)) && _selectMode != ThumbViewMode.InvertingSelection);
                            if (item.Marked)
                                e.Graphics.DrawRectangle(ucMCFileViewer.SelectionPens.MarkedPen, frame);
                            if (selected)
                                e.Graphics.DrawRectangle(ucMCFileViewer.SelectionPens.SelectedPen, frame);
                        }
                        catch { }
                    }
            }
            {
                {
                    // The rubber band is drawn only while a button is held, as a half-transparent
                    // accent fill with an accent border.
                    if (_mouseDown)
                    {
                        using (System.Drawing.SolidBrush fill = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(128, Calretec.WinUI.Theme.Current.AccentFillColorDefaultBrush.Color())))
                        {
                            e.Graphics.FillRectangle(fill, _selectionRect.X, _selectionRect.Y, _selectionRect.Width, _selectionRect.Height);
                        }
                        using (System.Drawing.Pen pen = new System.Drawing.Pen(Calretec.WinUI.Theme.Current.AccentFillColorSelectedTextBackgroundBrush.Color()))
                        {
                            e.Graphics.DrawRectangle(pen, _selectionRect.X, _selectionRect.Y, _selectionRect.Width, _selectionRect.Height);
                        }
                    }
                    // Runs after LayoutItems has refreshed the OnScreen flags, so trimming sees
                    // the current visibility.
                    TrimCache();
                }
            }
        }
        /// <summary>
        /// Returns the cached bitmap for each requested item, adding a placeholder entry for
        /// unknown paths. Items still on the placeholder are moved to the front of the load queue
        /// so visible items load before older requests.
        /// </summary>
        private Dictionary<ImageItem, Bitmap> GetThumbnails(List<ImageItem> items)
        {
            Dictionary<ImageItem, Bitmap> result = new Dictionary<ImageItem, Bitmap>();
            List<ImageItem> missing = new List<ImageItem>();
            lock (_thumbnails)
            foreach (ImageItem item in items)
            {
                if (_thumbnails.ContainsKey(item.FullPath))
                    result.Add(item, _thumbnails[item.FullPath]);
                else
                {
                    _thumbnails.Add(item.FullPath, _placeholder);
                    result.Add(item, _thumbnails[item.FullPath]);
                }
                if (_thumbnails[item.FullPath] == _placeholder)
                    missing.Add(item);
            }
            if (missing.Count > 0)
            {
                // Loading is suppressed only when the device is portable and reading portable
                // thumbnails is turned off.
                if (!this.PortableDevice || !this.DontReadPortableThumbnails)
                {
                    lock (_loadQueue)
                    {
                        // Removing first keeps a file from being queued twice; inserting at 0
                        // keeps the missing items' order at the head.
                        missing.ForEach(new Action<ImageItem>(RemoveFromLoadQueue));
                        _loadQueue.InsertRange(0, missing.Select(f => { return f.File; }).ToList());
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Once more than 400 thumbnails are loaded, off-screen ones are released until the count
        /// is back to 400. For 430 loaded, 30 are to go; if fewer off-screen items than that exist,
        /// nothing is freed. The off-screen list counts every off-screen item, loaded or not.
        /// </summary>
        private void TrimCache()
        {
            lock (_thumbnails)
            if (_loadedPaths.Count > 400)
            {
                List<string> offScreen = _items.Where(i => !i.OnScreen).Select(i => i.FullPath).ToList();
                int toRemove;
                if (offScreen.Count >= _loadedPaths.Count - 400)
                {
                    toRemove = _loadedPaths.Count - 400;
                    // Taking the same lock again is allowed because a thread may re-enter a lock
                    // it already holds.
                    lock (_thumbnails)
                    {
                        foreach (string path in offScreen)
                        {
                            if (_loadedPaths.Contains(path))
                            {
                                // The entry is replaced with the placeholder rather than dropped,
                                // so a later paint can queue the file again.
                                DisposeThumbnail(_thumbnails[path]);
                                _thumbnails.Remove(path);
                                _thumbnails.Add(path, _placeholder);
                                _loadedPaths.Remove(path);
                                toRemove--;
                            }
                            if (toRemove == 0)
                                break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Only the sign of the wheel delta matters. Each notch moves 4 steps of 80 px (320 px),
        /// and the control repaints and pumps messages between steps.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            for (int i = 0; i < 4; i++)
            {
                this.SetScrollOffset(_scrollOffset - Math.Sign(e.Delta) * System.Convert.ToInt32(20 * 4));
                this.Refresh();
                Application.DoEvents();
            }
        }
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            // Ctrl+A selects every item and notifies listeners at once.
            if (e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
            {
                this._selection.Clear();
                this._selection.AddRange(this._items);
                this.Refresh();
                RaiseSelectionChanged();
            }
            base.OnKeyDown(e);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout: a 16-px scroll bar docked to the right edge.
        /// </summary>
        private void InitializeComponent()
        {
            this.vScrollBar = new WVScrollBar();
            this.SuspendLayout();

            // 
            // vScrollBar
            // 
            this.vScrollBar.AllowDrop = true;
            this.vScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar.Location = new System.Drawing.Point(721, 0);
            this.vScrollBar.Name = global::jx.byw(-1980242409);
            this.vScrollBar.Size = new System.Drawing.Size(16, 544);
            this.vScrollBar.TabIndex = 33;
            this.vScrollBar.TabStop = false;
            this.vScrollBar.TotalSize = 10;
            this.vScrollBar.Value = 0;
            this.vScrollBar.ViewSize = 1;
            // 
            // ucMCFileViewer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.vScrollBar);
            this.Name = global::jx.byw(-1980244570);
            this.Size = new System.Drawing.Size(712 + 16 + 9, 544);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Raised with EventArgs.Empty through RaiseSelectionChanged, and with null event args
        /// after a click selection.
        /// </summary>
        public event EventHandler OnSelectionChanged;
        /// <summary>
        /// Normalizes the drag whatever its direction: start (200,50) and current (100,120) give X
        /// 100, Y 50, width 100 and height 70.
        /// </summary>
        private Rectangle GetSelectionRectangle()
        {
            int x = Math.Min(_mouseStart.X, _mouseCurrent.X);
            return new Rectangle(x, Math.Min(_mouseStart.Y, _mouseCurrent.Y), Math.Abs(_mouseStart.X - _mouseCurrent.X), Math.Abs(_mouseStart.Y - _mouseCurrent.Y));
        }
        /// <summary>
        /// Returns the first item whose 120-px box contains the point; the 20-px gaps between boxes
        /// and a control that has not been laid out yet both give a null Item.
        /// </summary>
        private HitInfo HitTest(Point point)
        {
            HitInfo info = new HitInfo();
            ImageItem item = _itemBounds != null ? _itemBounds.Where(kv => kv.Value.Contains(point)).Select(kv => kv.Key).FirstOrDefault() : null;
            info.Item = item;
            return info;
        }
        /// <summary>
        /// Requires LayoutItems to have run since the items changed; an item missing from
        /// _itemBounds makes the lookup throw.
        /// </summary>
        private Rectangle GetItemBounds(int index)
        {
            return _itemBounds[_items[index]];
        }
        /// <summary>
        /// The rectangle and the item bounds share scrolled control coordinates, so the hits match
        /// what is on screen.
        /// </summary>
        private List<ImageItem> GetItemsInSelectionRectangle()
        {
            List<ImageItem> hits = new List<ImageItem>();
            for (int i = 0; i < _items.Count; i++)
            {
                ImageItem item = _items[i];
                if (_selectionRect.IntersectsWith(GetItemBounds(i)))
                    hits.Add(item);
            }
            return hits;
        }
        /// <summary>
        /// Replacing shows just the hits, Adding shows the selection plus the hits, and Inverting
        /// shows the symmetric difference: selection {A,B} with hits {B,C} previews {A,C}.
        /// </summary>
        private void UpdatePreviewSelection()
        {
            _selectionRect = GetSelectionRectangle();
            List<ImageItem> hits = GetItemsInSelectionRectangle();
            if (_selectMode == ThumbViewMode.ReplacingSelection)
            {
                _previewSelection = new List<ImageItem>(hits);
            }
            else
            if (_selectMode == ThumbViewMode.AddingSelection)
            {
                _previewSelection = new List<ImageItem>(_selection.Union(hits));
            }
            else if (_selectMode == ThumbViewMode.InvertingSelection)
            {
                _previewSelection = new List<ImageItem>(_selection.Except(hits).Union(hits.Except(_selection)));
            }
        }
        private void RaiseSelectionChanged()
        {
            _selectionPending = false;
            OnSelectionChanged?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Records the drag start and chooses a mode from an exact modifier match; Shift+Control
        /// falls through to the default case, which clears the selection.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _mouseDown = true;
            Point location = e.Location;
            _mouseCurrent = _mouseCurrent = location;
            _mouseStart = location;
            if (e.Button == MouseButtons.Left)
            {
                switch (ModifierKeys)
                {
                    case Keys.Shift:
                        _selectMode = ThumbViewMode.AddingSelection;
                        break;

                    case Keys.Control:
                        _selectMode = ThumbViewMode.InvertingSelection;
                        break;

                    default:
                        _selection.Clear();
                        _selectMode = ThumbViewMode.ReplacingSelection;
                        break;
                }
                UpdatePreviewSelection();
                this.Refresh();
            }
        }
        /// <summary>
        /// Hit info and the drag preview follow the pointer, and the control repaints on every
        /// move, pressed or not.
        /// </summary>
        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseMove(e);
            _mouseCurrent = e.Location;
            _hitInfo = HitTest(e.Location);
            if (_mouseDown)
            {
                if (e.Button == MouseButtons.Left)
                {
                    UpdatePreviewSelection();
                }
            }
            this.Refresh();
        }
        /// <summary>
        /// A release at exactly the press point is treated as a click, and any other release
        /// commits the drag. The drag state is reset afterwards in every case.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left)
            {
                if (e.Location == _mouseStart)
                {
                    _hitInfo = HitTest(e.Location);
                    // Clicking empty space clears the selection.
                    if (_hitInfo.Item == null)
                        _selection.Clear();
                    else
                    if (ModifierKeys == Keys.None)
                    {
                        _selection.Clear(); _selection.Add(_hitInfo.Item);
                    }
                    else
                    if ((int)ModifierKeys == (int)Keys.Shift)
                    {
                        // Selects the contiguous run in _items order from the lowest to the
                        // highest of the clicked index and the selected indexes: with indexes 3
                        // and 7 selected, clicking index 10 selects 3 through 10.
                        int index = _items.IndexOf(_hitInfo.Item);
                        int minIndex = _selection.Count > 0 ? _selection.Min(new Func<ImageItem, int>(IndexForMin)) : index;
                        int maxIndex = _selection.Count > 0 ? _selection.Max(new Func<ImageItem, int>(IndexForMax)) : index;
                        int low = Math.Min(Math.Min(minIndex, maxIndex), index);
                        int heigh = Math.Max(Math.Max(minIndex, maxIndex), index);
                        _selection.Clear();
                        for (int i = low; i <= heigh; i++)
                        {
                            // The bounds checks skip indexes outside the list.
                            if (i >= 0)
                                if (i < _items.Count)
                                    _selection.Add(_items[i]);
                        }
                    }
                    else
                    if ((int)ModifierKeys == (int)Keys.Control)
                    {
                        // Control-click toggles the item; after an add the list is sorted back
                        // into creation-time order.
                        if (!_selection.Contains(_hitInfo.Item))
                        {
                            _selection.Add(_hitInfo.Item);
                            _selection.Sort();
                        }
                        else
                            _selection.Remove(_hitInfo.Item);
                    }
                    OnSelectionChanged?.Invoke(this, null);
                }
                else
                {
                    _selectionRect = GetSelectionRectangle();
                    List<ImageItem> hits = GetItemsInSelectionRectangle();
                    if (_selectMode == ThumbViewMode.ReplacingSelection)
                    {
                        _selection = new List<ImageItem>(hits);
                        RaiseSelectionChanged();
                    }
                    else if (_selectMode == ThumbViewMode.AddingSelection)
                    {
                        // A Shift drag that hits nothing clears the selection instead of keeping
                        // it.
                        if (hits.Count > 0)
                            _selection = new List<ImageItem>(_selection.Union(hits));
                        else
                            _selection.Clear();
                        RaiseSelectionChanged();
                    }
                    else if (_selectMode == ThumbViewMode.InvertingSelection)
                    {
                        _selection = new List<ImageItem>(_selection.Except(hits).Union(hits.Except(_selection)));
                        RaiseSelectionChanged();
                    }
                }
                if (_selectionPending)
                    RaiseSelectionChanged();
            }
            // Resetting here makes the next paint drop the rubber band and the preview.
            _selectMode = ThumbViewMode.None;
            _selectionRect = new Rectangle(0, 0, 0, 0);
            _previewSelection.Clear();
            _mouseDown = false;
            this.Refresh();
        }
        /// <summary>
        /// Loops until its state's Running flag is cleared, taking the head of the queue each time.
        /// Other storage types decode through the graphics command; WPD storage asks the shell item
        /// for its thumbnail, scales it to 120 px on the long side, and falls back to the medium
        /// shell bitmap if resizing fails.
        /// </summary>
        private void LoadThumbnails(object state)
        {
            LoaderState loader = state as LoaderState;
            while (loader.Running)
            {
                {
                    FileInfoExt file = null;
                    lock (_loadQueue)
                    {
                        if (_loadQueue.Count > 0)
                        {
                            file = _loadQueue[0];
                            _loadQueue.RemoveAt(0);
                        }
                    }
                    // A file that is already loaded is dropped from the queue without being
                    // decoded again.
                    if (file != null && !_loadedPaths.Contains(file.FullName))
                    {
                        GraphicCmd_PyramidDecode cmd = new GraphicCmd_PyramidDecode()
                        {
                            Input = new GraphicCmd_PyramidDecode.InputParams()
                            {
                                FilePath = file,
                                ThumbnailSize = 120
                            }
                        };
                        if (file.StorageType != FALStorage.WPD)
                        {
                            CommandBase.RunCommand(cmd);
                        }
                        else
                        {
                            // The result is set up by hand here so the shared storing code below
                            // handles both paths.
                            cmd.Result = ResultCode.Succesfull;
                            cmd.Output = new GraphicCmd_PyramidDecode.OutputObject();
                            file.ShellItem.Thumbnail.FormatOption = Microsoft.WindowsAPICodePack.Shell.ShellThumbnailFormatOption.Default;
                            file.ShellItem.Thumbnail.RetrievalOption = Microsoft.WindowsAPICodePack.Shell.ShellThumbnailRetrievalOption.Default;
                            try
                            {
                                // The shell thumbnail is fetched on the invoker control's thread.
                                // If that fails the file is skipped, and it keeps its placeholder,
                                // so a later paint can queue it again.
                                loader.Invoker.Invoke((MethodInvoker)delegate () { cmd.Output.Bitmap = GDITools.WPFFromBitmap(file.ShellItem.Thumbnail.LargeBitmap); });
                            }
                            catch
                            {
                                continue;
                            }
                            Size size = Size.Empty;
                            // The long side is scaled to 120: a 160×120 source becomes 120×90, and
                            // a 120×160 source becomes 90×120.
                            if (cmd.Output.Bitmap.Width > cmd.Output.Bitmap.Height)
                            {
                                size.Width = 120;
                                size.Height = cmd.Output.Bitmap.PixelHeight * 120 / cmd.Output.Bitmap.PixelWidth;
                            }
                            else
                            {
                                size.Height = cmd.Input.ThumbnailSize;
                                size.Width = cmd.Output.Bitmap.PixelWidth * 120 / cmd.Output.Bitmap.PixelHeight;
                            }
                            Raster temp = Raster.FromBitmapSource(cmd.Output.Bitmap, null);
                            cmd.Output.Bitmap = null;
                            var resized = GDITools.Raster_Resize(temp, size);
                            // The medium shell bitmap is used as it is, without scaling.
                            if (resized.Item1 != ResultCode.Succesfull)
                            {
                                try
                                {
                                    cmd.Output.Bitmap = GDITools.WPFFromBitmap(file.ShellItem.Thumbnail.MediumBitmap);
                                }
                                catch
                                {
                                    // Releases the decoded raster before skipping, because the
                                    // call after the if block is not reached.
                                    Raster.Release(temp);
                                    continue;
                                }
                            }
                            else
                            {
                                cmd.Output.Bitmap = Raster.ToBitmapSource(resized.Item2);
                                Raster.Release(resized.Item2);
                            }
                            Raster.Release(temp);
                        }
                        if (cmd.Result == ResultCode.Succesfull)
                        {
                            // The path is recorded as loaded together with storing the bitmap.
                            // TrimCache counts this list against its 400 limit.
                            Bitmap bitmap = null;
                            // The command returns either a bitmap or an image stream; the stream
                            // is copied into a new Bitmap, so it can be closed below.
                            if (cmd.Output.Bitmap != null)
                                bitmap = GDITools.BitmapFromWPF(cmd.Output.Bitmap);
                            else
                                using (Image image = Image.FromStream(cmd.Output.ThumbnailStream))
                                    bitmap = new Bitmap(image);
                            lock (_thumbnails)
                            {
                                _loadedPaths.Add(file.FullName);
                                _thumbnails[file.FullName] = bitmap;
                            }
                            if (cmd.Output.ThumbnailStream != null)
                            {
                                cmd.Output.ThumbnailStream.Close();
                                cmd.Output.ThumbnailStream.Dispose();
                            }
                            cmd.Output.Bitmap = null;
                            // Lets the view count the load and decide whether to refresh.
                            loader.ThumbnailLoaded?.Invoke(null, null);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The placeholder is shared by every unloaded entry, so it is never disposed here.
        /// </summary>
        private void DisposeThumbnail(Bitmap bitmap)
        {
            Bitmap thumbnail = bitmap;
            if (thumbnail != _placeholder)
            {
                bitmap.Dispose();
            }
        }
        /// <summary>
        /// Top edge strictly above 0 and below the height; an item whose top is exactly 0 does not
        /// count.
        /// </summary>
        private bool IsOnScreen(KeyValuePair<ImageItem, Rectangle> entry)
        {
            if (entry.Value.Y > 0)
                return entry.Value.Y < this.Height;
            return false;
        }
        /// <summary>
        /// Called from GetThumbnails while it holds the _loadQueue lock.
        /// </summary>
        private void RemoveFromLoadQueue(ImageItem item)
        {
            _loadQueue.Remove(item.File);
        }
        /// <summary>
        /// Used with Min on the selection to find its lowest position in _items.
        /// </summary>
        private int IndexForMin(ImageItem item)
        {
            return _items.IndexOf(item);
        }
        /// <summary>
        /// Used with Max on the selection to find its highest position in _items.
        /// </summary>
        private int IndexForMax(ImageItem item)
        {
            return _items.IndexOf(item);
        }

        /// <summary>
        /// Static pens shared by all instances and never disposed; OnPaint draws selected frames
        /// with SelectedPen and marked frames with MarkedPen, both 4 px wide.
        /// </summary>
        private sealed class SelectionPens
        {
            internal static Color FillColor = Color.FromArgb(128, 255, 204, 51);
            internal static Color BorderColor = Color.FromArgb(255, 255, 204, 51);
            internal static Color SelectedColor = Color.FromArgb(255, 255, 204, 51);
            internal static Pen SelectedPen = new Pen(SelectedColor, 4f);
            internal static Pen MarkedPen = new Pen(Color.LimeGreen, 4f);
        }

        /// <summary>
        /// Orders items by their file's creation time, which both the group sort and the
        /// Control-click sort rely on; comparing with an object that is not an ImageItem throws
        /// when the cast fails.
        /// </summary>
        public class ImageItem : IComparable
        {
            internal string FullPath;
            /// <summary>
            /// Written by LayoutItems and read by TrimCache to choose which bitmaps can be freed.
            /// </summary>
            internal bool OnScreen;
            internal FileInfoExt File;
            internal bool Marked;
            internal bool IsVideo;

            public int CompareTo(object obj)
            {
                ImageItem other = (ImageItem)obj;
                return DateTime.Compare(File.CreationTime, other.File.CreationTime);
            }
        }

        private delegate void RefreshInvoker();

        private sealed class HitInfo
        {
            public ImageItem Item;
        }

        /// <summary>
        /// One per loader thread: the UI thread writes Running and the loader reads it; Invoker is
        /// the control used to fetch shell thumbnails on its thread.
        /// </summary>
        private sealed class LoaderState
        {
            public bool Running;
            public EventHandler ThumbnailLoaded;
            public Control Invoker;
        }
    }
}
