/*
 * Shows the folders and recognised image files of one shell location as a scrolling grid of square
 * cells, drawing decoded thumbnails or shell icons with captions, and supports click, Shift, Ctrl
 * and drag (rubber-band) selection. Navigate, or NavigateDevice for a connected portable device,
 * rebuilds items, fileItems and the icon map, then starts a background thread that decodes
 * thumbnails into the shared thumbnails dictionary. OnPaint reads that dictionary under the same
 * lock the loader uses. The loader reports progress through OnThumbnailLoaded, which repaints once
 * per row's worth of thumbnails and moves that repaint to the UI thread. The mouse handlers build
 * a preview in pendingSelection while dragging and commit it to selection on mouse up, raising
 * OnSelectionChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GraphicProcessor;
using GraphicProcessor.Commands;
using GraphicProcessor.GDI;
using Microsoft.WindowsAPICodePack.Shell;
using Calretec.BusinessLogic.Commands;
using Calretec.Platform.Shell;
using Calretec.WinUI;
using PortableDeviceLib;
using uCoreServices;
using uCoreServices.FAL;
using uCoreServices.IO;

namespace uPhoto.Controls.FileBrowser
{
    public partial class ucFileBrowser : UserControl
    {
        /// <summary>
        /// Supplies the desktop and My Computer roots and resolves paths for SetPath. Init creates
        /// it if it is still null, and SetPath and the Go methods dereference it.
        /// </summary>
        private ShellBrowser shellBrowser;

        /// <summary>
        /// Entries shown in the grid: folders first, then files, each group sorted. An entry's
        /// index here fixes its cell: row = index / columns, column = index % columns.
        /// </summary>
        private List<ShellItem> items;

        /// <summary>
        /// Only the file entries of items, in the same order as they appear there.
        /// </summary>
        private List<ShellItem> fileItems;

        /// <summary>
        /// Large shell icons keyed by ImageIndex, rebuilt on every navigation. Indexes with no
        /// shell icon map to the shared defaultIcon.
        /// </summary>
        private Dictionary<int, Icon> icons;

        /// <summary>
        /// Side length in pixels of a thumbnail, used both as the size requested from the decoder
        /// and as the size drawn.
        /// </summary>
        private int thumbnailSize;

        /// <summary>
        /// Side length of each square grid cell in pixels. It sets the column count, the row height
        /// and the wheel scroll step.
        /// </summary>
        private int cellSize;

        private int iconSize;

        /// <summary>
        /// When set, OnPaint draws a rounded dark backdrop behind this control, 12 px larger on
        /// every side.
        /// </summary>
        private Control overlayControl;

        /// <summary>
        /// Pixels scrolled down. Painting subtracts it from cell positions, and hit testing adds it
        /// to mouse positions.
        /// </summary>
        private int scrollOffset;

        private ShellItem currentShell;

        /// <summary>
        /// Committed selection. Drag operations replace this list with a new instance instead of
        /// editing it in place.
        /// </summary>
        private List<ShellItem> selection;

        /// <summary>
        /// Opacity of a grey veil painted over the whole grid. At zero, no veil is drawn.
        /// </summary>
        private byte alphaValue;

        /// <summary>
        /// Grey level of the veil, used for its red, green and blue channels alike.
        /// </summary>
        private byte shadowValue;

        private Icon defaultIcon;

        private Font textFont;

        /// <summary>
        /// Outline pen for selection frames. Its colour also fills the caption highlight.
        /// </summary>
        private Pen selectionPen;

        private System.ComponentModel.IContainer components;

        private WVScrollBar scrollBar;

        private ToolTip toolTip;

        private Label emptyLabel;

        /// <summary>
        /// How the current drag combines with the committed selection. It is set on left mouse down
        /// and returns to None on every mouse up.
        /// </summary>
        private ThumbViewMode selectionMode;

        /// <summary>
        /// Result of the latest hit test, refreshed by mouse move, mouse up on a click, and double
        /// click.
        /// </summary>
        private HitTestInfo hitTestInfo;

        /// <summary>
        /// True from mouse down until mouse up. While it is set, OnPaint draws the rubber band.
        /// </summary>
        private bool isSelecting;

        /// <summary>
        /// Current mouse position in client coordinates, without the scroll offset.
        /// </summary>
        private Point mouseLocation;

        /// <summary>
        /// Position of the last mouse down. Mouse up compares against it to tell a click from a
        /// drag.
        /// </summary>
        private Point mouseDownLocation;

        /// <summary>
        /// Cleared by RaiseSelectionChanged. When it is set at mouse up, one more selection event
        /// is raised.
        /// </summary>
        private bool selectionPending;

        /// <summary>
        /// Rubber-band rectangle in content coordinates (scroll offset already added). It is empty
        /// outside a drag.
        /// </summary>
        private Rectangle selectionRectangle;

        /// <summary>
        /// Preview of the selection while dragging. OnPaint treats its members as selected.
        /// </summary>
        private List<ShellItem> pendingSelection;

        /// <summary>
        /// Decoded thumbnails keyed by full file path, shared by the loader thread and OnPaint and
        /// guarded by locking this dictionary. Entries survive navigation and are dropped only when
        /// a loader starts and finds more than 1000 of them.
        /// </summary>
        private Dictionary<string, Image> thumbnails;

        private Thread loaderThread;

        /// <summary>
        /// State of the most recently started loader. Its Running flag is the only stop signal.
        /// </summary>
        private ThumbnailLoadState loaderState;

        /// <summary>
        /// Repaint callback. When OnThumbnailLoaded runs off the UI thread, it is run through
        /// Invoke.
        /// </summary>
        private RefreshDelegate refreshCallback;

        /// <summary>
        /// Thumbnail notifications counted since the last repaint.
        /// </summary>
        private int loadedCounter;

        public event EventHandler OnShellItemChanged;

        public event EventHandler OnSelectionChanged;

        public List<ShellItem> Items => items;

        public List<ShellItem> FileItems => fileItems;

        public Control OverlayControl
        {
            get => overlayControl;
            set => overlayControl = value;
        }

        public ShellItem CurrentShell => currentShell;

        public ShellItem DesktopShell => shellBrowser.DesktopItem;

        public ShellItem MyPCShell => shellBrowser.MyComputerItem;

        public List<ShellItem> Selection => selection;

        public byte AlphaValue
        {
            get => alphaValue;
            set => alphaValue = value;
        }

        public byte ShadowValue
        {
            get => shadowValue;
            set => shadowValue = value;
        }

        /// <summary>
        /// Columns that fit in the control width, never fewer than one. For example, width 616 and
        /// cellSize 150 give 616 / 150 = 4.
        /// </summary>
        internal int GetColumnCount()
        {
            return Math.Max(base.Width / cellSize, 1);
        }

        /// <summary>
        /// Ceiling of items.Count divided by columns. For example, 10 items in 4 columns give 2
        /// full rows plus 1 for the remainder, so 3.
        /// </summary>
        internal int GetRowCount()
        {
            return (GetColumnCount() > 0) ? (items.Count / GetColumnCount() + ((items.Count % GetColumnCount() > 0) ? 1 : 0)) : 0;
        }

        internal int GetScrollOffset()
        {
            return scrollOffset;
        }

        /// <summary>
        /// An unresolved path (null from shellBrowser) leaves the current listing untouched. Unlike
        /// GoUp, this does not reset the selection or the scroll position.
        /// </summary>
        public void SetPath(string path)
        {
            ShellItem shellItem = shellBrowser.SetPath(path);
            if (shellItem != null)
            {
                Navigate(shellItem);
            }
        }

        /// <summary>
        /// Creates the shell browser only once, so repeated calls keep the existing instance.
        /// </summary>
        public void Init()
        {
            if (shellBrowser == null)
            {
                shellBrowser = new ShellBrowser();
            }
        }

        /// <summary>
        /// Unlike GoUp, leaves the selection and the scroll offset as they were.
        /// </summary>
        public void Go_Desktop()
        {
            Navigate(shellBrowser.DesktopItem);
            Refresh();
        }

        /// <summary>
        /// Does nothing when the shell browser has no My Computer item.
        /// </summary>
        internal void GoMyComputer()
        {
            if (shellBrowser.MyComputerItem != null)
            {
                Navigate(shellBrowser.MyComputerItem);
                Refresh();
            }
        }

        /// <summary>
        /// At a root with no parent, nothing happens. Otherwise the new listing starts unselected
        /// and scrolled to the top, and listeners are told with null event args. currentShell must
        /// already be set.
        /// </summary>
        internal void GoUp()
        {
            if (currentShell.ParentItem != null)
            {
                Navigate(currentShell.ParentItem);
                selection.Clear();
                scrollOffset = 0;
                UpdateScrollBar();
                Refresh();
                OnSelectionChanged?.Invoke(this, null);
            }
        }

        /// <summary>
        /// Copies the scroll bar position into scrollOffset and repaints. The guard keeps a
        /// disposing control from painting.
        /// </summary>
        private void ScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (base.IsDisposed || base.Disposing)
            {
                return;
            }

            scrollOffset = scrollBar.Value;
            Refresh();
        }

        /// <summary>
        /// Paints in layers, each over the last: tiled background, item cells, rubber band, grey
        /// veil, then the overlay backdrop.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The designer gets only the back colour, so it never touches the shell, resources or
            // thumbnails.
            if (base.DesignMode)
            {
                e.Graphics.Clear(BackColor);
                e.Graphics.Flush();
                return;
            }

            e.Graphics.Clear(BackColor);
            e.Graphics.SmoothingMode = SmoothingMode.HighSpeed;
            e.Graphics.InterpolationMode = InterpolationMode.Default;
            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            Image background = PaintResources.Background;
            // Tiles the background horizontally, with each tile stretched to the full height. The
            // bound is inclusive so a partial tile covers the right edge. For example, width 616
            // and a 256 px tile give i = 0..2, three tiles covering 768 px.
            for (int i = 0; i <= base.Width / background.Width; i++)
            {
                e.Graphics.DrawImage(background, new Rectangle(i * background.Width, 0, background.Width, base.Height),
                    new Rectangle(0, 0, background.Width, background.Height), GraphicsUnit.Pixel);
            }

            // The lock is held for the whole cell loop, so the loader cannot add, clear or dispose
            // thumbnails while they are being drawn.
            lock (thumbnails)
            {
                for (int index = 0; index < items.Count; index++)
                {
                    // For example, with 4 columns, index 6 lands at row 1, column 2, so the cell's
                    // top-left is (2 × cellSize, cellSize) before scrolling.
                    int row = index / GetColumnCount();
                    int column = index % GetColumnCount();
                    Point point = new Point(column * cellSize, row * cellSize);
                    point.Y -= scrollOffset;
                    // Cells lying wholly above or below the visible area are skipped.
                    if (point.Y + cellSize >= 0 && point.Y <= base.Height)
                    {
                        // Centres a thumbnailSize square in the cell. Only the folder-image
                        // fallback uses it.
                        Rectangle iconRectangle = new Rectangle(point.X + (cellSize - thumbnailSize) / 2,
                            point.Y + (cellSize - thumbnailSize) / 2,
                            thumbnailSize,
                            thumbnailSize);
                        StringFormat stringFormat = new StringFormat();
                        stringFormat.Alignment = StringAlignment.Center;
                        stringFormat.LineAlignment = StringAlignment.Near;
                        stringFormat.Trimming = StringTrimming.EllipsisCharacter;
                        bool hasThumbnail = thumbnails.ContainsKey(items[index].Path);
                        // During a Ctrl-drag, pendingSelection already holds the inverted set. The
                        // committed selection is therefore ignored, so items being deselected do
                        // not still show as selected.
                        bool isSelected = pendingSelection.Contains(items[index]) || (selection.Contains(items[index]) && selectionMode != ThumbViewMode.InvertingSelection);
                        int textWidth = cellSize - 8;
                        if (hasThumbnail)
                        {
                            Image thumbnail = thumbnails[items[index].Path];
                            // With a thumbnail, the caption starts 10 px below it and has room for
                            // two lines.
                            RectangleF textRectangle = new RectangleF(point.X + (cellSize - textWidth + 4) / 2,
                                point.Y + thumbnailSize + 10,
                                textWidth,
                                textFont.Height * 2);
                            // Measured only to get linesFilled, which makes the caption highlight
                            // one or two lines tall.
                            e.Graphics.MeasureString(items[index].Text, textFont, textRectangle.Size, stringFormat, out var charactersFitted, out var linesFilled);
                            if (isSelected)
                            {
                                // The frame follows the bitmap's own size, grown by 8 px on every
                                // side. For example, a 100×100 thumbnail drawn at (x, y+4) gets a
                                // frame at (x−8, y−4) sized 116×116.
                                Rectangle rectangle = new Rectangle(point.X + (cellSize - thumbnailSize) / 2,
                                    point.Y + 4,
                                    thumbnail.Width,
                                    thumbnail.Height);
                                rectangle.Offset(-8, -8);
                                rectangle.Size = new Size(rectangle.Width + 16, rectangle.Height + 16);
                                // Anti-aliasing is switched on only for the rounded frames and
                                // restored to HighSpeed afterwards.
                                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                                e.Graphics.RoundRect(rectangle,
                                    8,
                                    selectionPen,
                                    Color.FromArgb(195, 195, 195));
                                e.Graphics.RoundRect(new Rectangle(point.X + (cellSize - textWidth) / 2,
                                        Convert.ToInt32(textRectangle.Y),
                                        textWidth,
                                        ((linesFilled > 1) ? (textFont.Height * 2) : textFont.Height) + 4),
                                    8,
                                    selectionPen,
                                    selectionPen.Color);
                                e.Graphics.SmoothingMode = SmoothingMode.HighSpeed;
                            }

                            // The image is scaled to a thumbnailSize square, while the border
                            // below uses the bitmap's own width and height.
                            e.Graphics.DrawImage(thumbnail, point.X + (cellSize - thumbnailSize) / 2, point.Y + 4, thumbnailSize, thumbnailSize);
                            e.Graphics.DrawRectangle(PaintResources.ThumbnailBorderPen,
                                point.X + (cellSize - thumbnailSize) / 2,
                                point.Y + 4,
                                thumbnail.Width,
                                thumbnail.Height);
                            e.Graphics.DrawString(items[index].Text,
                                textFont,
                                isSelected ? PaintResources.SelectedTextBrush : PaintResources.TextBrush,
                                textRectangle,
                                stringFormat);
                        }
                        else
                        {
                            // Without a thumbnail, the caption begins thumbnailSize pixels below
                            // the cell top.
                            RectangleF textRectangle = new RectangleF(point.X + (cellSize - textWidth + 4) / 2,
                                point.Y + thumbnailSize,
                                textWidth,
                                textFont.Height * 2);
                            e.Graphics.MeasureString(items[index].Text, textFont, textRectangle.Size, stringFormat, out var charactersFitted, out var linesFilled);
                            if (isSelected)
                            {
                                int frameSize = thumbnailSize + 8;
                                e.Graphics.RoundRect(new Rectangle(point.X + (cellSize - frameSize) / 2,
                                        point.Y,
                                        frameSize,
                                        frameSize),
                                    8,
                                    selectionPen,
                                    Color.FromArgb(195, 195, 195));
                                e.Graphics.RoundRect(new Rectangle(point.X + (cellSize - textWidth) / 2,
                                        Convert.ToInt32(textRectangle.Y),
                                        textWidth,
                                        ((linesFilled > 1) ? (textFont.Height * 2) : textFont.Height) + 4),
                                    8,
                                    selectionPen,
                                    selectionPen.Color);
                            }

                            // A folder uses its cached shell icon, or FolderImage if none is
                            // cached. A file uses its cached shell icon, or no picture at all,
                            // leaving only the caption. Icons are drawn at iconSize, 12 px below
                            // the cell top.
                            if (items[index].IsFolder && icons.ContainsKey(items[index].ImageIndex))
                            {
                                e.Graphics.DrawIcon(icons[items[index].ImageIndex],
                                    new Rectangle(point.X + (cellSize - iconSize) / 2,
                                        point.Y + 8 + 4,
                                        iconSize,
                                        iconSize));
                            }
                            else if (items[index].IsFolder)
                            {
                                e.Graphics.DrawImage(PaintResources.FolderImage, iconRectangle.X, iconRectangle.Y);
                            }
                            else if (icons.ContainsKey(items[index].ImageIndex))
                            {
                                e.Graphics.DrawIcon(icons[items[index].ImageIndex],
                                    new Rectangle(point.X + (cellSize - iconSize) / 2,
                                        point.Y + 8 + 4,
                                        iconSize,
                                        iconSize));
                            }

                            e.Graphics.DrawString(items[index].Text,
                                textFont,
                                isSelected ? PaintResources.SelectedTextBrush : PaintResources.TextBrush,
                                textRectangle,
                                stringFormat);
                        }

                        stringFormat.Dispose();
                    }
                }
            }

            // selectionRectangle is in content coordinates, so the scroll offset is subtracted to
            // draw it where the mouse is.
            if (isSelecting)
            {
                using (SolidBrush solidBrush = new SolidBrush(DrawConvertorsExtension.Color(Theme.Current.AccentFillColorDefaultBrush)))
                {
                    e.Graphics.FillRectangle(solidBrush, selectionRectangle.X, selectionRectangle.Y - GetScrollOffset(), selectionRectangle.Width, selectionRectangle.Height);
                }

                using (Pen pen = new Pen(DrawConvertorsExtension.Color(Theme.Current.AccentFillColorSelectedTextBackgroundBrush)))
                {
                    e.Graphics.DrawRectangle(pen, selectionRectangle.X, selectionRectangle.Y - GetScrollOffset(), selectionRectangle.Width, selectionRectangle.Height);
                }
            }

            // The veil covers everything drawn so far, except the overlay backdrop drawn after it.
            Color color = Color.FromArgb(alphaValue, shadowValue, shadowValue, shadowValue);
            if (alphaValue > 0)
            {
                using (SolidBrush solidBrush = new SolidBrush(color))
                {
                    e.Graphics.FillRectangle(solidBrush, new Rectangle(0, 0, base.Width, base.Height));
                }
            }

            // Rounded backdrop with a radius of 32, drawn last so it sits on top of the veil.
            if (overlayControl != null)
            {
                Rectangle rect = new Rectangle(overlayControl.Left - 12, overlayControl.Top - 12, overlayControl.Width + 24, overlayControl.Height + 24);
                e.Graphics.RoundRect(rect, 32, new Pen(PaintResources.OverlayColor), PaintResources.OverlayColor);
            }
        }

        /// <summary>
        /// Gives the scroll bar the content height, the visible height and the current offset.
        /// </summary>
        private void UpdateScrollBar()
        {
            scrollBar.TotalSize = GetTotalHeight();
            scrollBar.ViewSize = base.Height;
            scrollBar.Value = scrollOffset;
        }

        /// <summary>
        /// For example, 3 rows of 150 px give 450.
        /// </summary>
        private int GetTotalHeight()
        {
            return GetRowCount() * cellSize;
        }

        /// <summary>
        /// Clamps the offset between 0 and the content height minus the view height. Content
        /// shorter than the view pins it at 0. For example, total 450 and height 380 allow at most
        /// 70, so a request of 200 becomes 70.
        /// </summary>
        private void ScrollTo(int offset)
        {
            scrollOffset = offset;
            if (scrollOffset < 0)
            {
                scrollOffset = 0;
            }

            if (scrollOffset > GetTotalHeight() - base.Height)
            {
                scrollOffset = Math.Max(0, GetTotalHeight() - base.Height);
            }

            scrollBar.Value = scrollOffset;
        }

        /// <summary>
        /// The column count, and so the content height, depend on width, so every resize resyncs
        /// the scroll bar. This is skipped during disposal.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (!base.IsDisposed && !base.Disposing)
            {
                base.OnSizeChanged(e);
                UpdateScrollBar();
            }
        }

        /// <summary>
        /// Non-file-system items are first checked against connected portable devices. If one
        /// matches, NavigateDevice builds the listing and this method returns. Otherwise the item's
        /// folders and recognised image files are listed, icons rebuilt and thumbnail loading
        /// restarted.
        /// </summary>
        private void Navigate(ShellItem item)
        {
            if (base.IsDisposed || base.Disposing)
            {
                return;
            }

            if (!item.IsFileSystem)
            {
                // The device list is refreshed first so that devices plugged in since the last
                // visit can match.
                PortableDevices.Refresh();
                List<ShellObject> drives = ((CommandGetShellDrives)ShellCommandBase.RunCommand(new CommandGetShellDrives())).Output.Objects;
                foreach (ShellObject drive in drives.Where(v => IsDriveOfShellItem(v, item)))
                {
                    // Drives with no matching device are skipped silently. A matching device that
                    // is disconnected, or whose drive setup or listing throws, shows a
                    // string-table message, and the loop moves on. If no device succeeds, control
                    // falls through to the ordinary listing below.
                    PortableDevice portableDevice = PortableDevices.Devices.FirstOrDefault(g => IsDeviceOfDrive(g, drive));
                    if (portableDevice == null)
                    {
                        continue;
                    }

                    if (portableDevice.IsConnected)
                    {
                        try
                        {
                            DriveInfoExt driveInfoExt = new DriveInfoExt(portableDevice.Model,
                                portableDevice.SerialNumber,
                                drive);
                            NavigateDevice(item, driveInfoExt);
                            return;
                        }
                        catch
                        {
                            // This catch also covers exceptions thrown inside NavigateDevice.
                            MessageBox.Show(StringTable.Get(-1980241994));
                            continue;
                        }
                    }

                    MessageBox.Show(StringTable.Get(-1980241994));
                }
            }

            currentShell = item;
            // Only existing directories get drive info in Tag. An ArgumentException from that
            // lookup is ignored, and Tag keeps its previous value.
            if (FileSystem.IsDirectoryExists(ShellItem.GetConvertedPath(currentShell)))
            {
                try
                {
                    currentShell.Tag = DriveInfoExt.FromPath(ShellItem.GetConvertedPath(currentShell));
                }
                catch (ArgumentException)
                {
                }
            }

            // Children are cleared and expanded again on every call, including the F5 reload from
            // OnKeyUp.
            item.Clear(true, true);
            item.Expand(true, true, IntPtr.Zero);
            items.Clear();
            List<ShellItem> folders = new List<ShellItem>();
            List<ShellItem> files = new List<ShellItem>();
            if (item.SubFolders != null)
            {
                foreach (ShellItem subFolder in item.SubFolders)
                {
                    subFolder.Tag = new DirectoryInfoExt(ShellItem.GetConvertedPath(subFolder));
                    folders.Add(subFolder);
                }
            }

            if (item.SubFiles != null)
            {
                foreach (ShellItem subFile in item.SubFiles)
                {
                    // Leaves out entries already listed as folders and folder-like items, so no
                    // item appears twice. Files whose format is Other (unknown) are dropped as well, so
                    // only recognised images reach the grid.
                    if (!string.IsNullOrEmpty(subFile.Path) && !folders.Contains(subFile)
                        && !subFile.IsFolder && !subFile.IsSystemFolder)
                    {
                        // If FileInfoExt throws ArgumentException, the value stays null and the
                        // file is left out of the listing.
                        FileInfoExt fileInfoExt = null;
                        try
                        {
                            fileInfoExt = new FileInfoExt(subFile.Path);
                        }
                        catch (ArgumentException)
                        {
                        }

                        if (fileInfoExt != null && FileSystem.FastDetectFileFormat(fileInfoExt) !=
                            uCoreServices.Enumerations.BinaryFormat.Other)
                        {
                            subFile.Tag = fileInfoExt;
                            files.Add(subFile);
                        }
                    }
                }
            }

            // Folders are added before files, so folders fill the first cells.
            NaturalFileInfoComparer.SortFiles(folders);
            items.AddRange(folders);
            NaturalFileInfoComparer.SortFiles(files);
            items.AddRange(files);
            fileItems.Clear();
            fileItems.AddRange(files);
            // Icons from the previous listing are disposed before the map is rebuilt. The shared
            // defaultIcon is skipped here, since it is stored for every index that had no shell
            // icon and is reused by later listings.
            icons.ForEach(delegate(KeyValuePair<int, Icon> v)
            {
                if (v.Value != defaultIcon)
                {
                    v.Value.Dispose();
                }
            });
            icons.Clear();
            // One icon is cached per distinct ImageIndex. For example, fifty JPEG files sharing an
            // image index add a single entry.
            foreach (ShellItem shellItem in items)
            {
                if (!icons.ContainsKey(shellItem.ImageIndex))
                {
                    Icon icon = ShellImageList.GetIconLarge(shellItem.ImageIndex, false);
                    if (icon == null)
                    {
                        icon = defaultIcon;
                    }

                    icons.Add(shellItem.ImageIndex, icon);
                }
            }

            // Listeners are notified after items and icons are rebuilt but before the new loader
            // starts.
            OnShellItemChanged?.Invoke(this, EventArgs.Empty);
            // The previous loader is only asked to stop, not waited for, so it can overlap the new
            // one. Both check the dictionary under the lock before adding.
            StopThumbnailLoading();
            loaderThread = new Thread(LoadThumbnails);
            loaderThread.IsBackground = true;
            loaderState = new ThumbnailLoadState();
            loaderState.Running = true;
            // Paths that fail to form a FileInfoExt are silently left out of the loader's list,
            // although the files stay in the grid.
            loaderState.Files = new List<FileInfoExt>();
            loaderState.ThumbnailLoaded = OnThumbnailLoaded;
            foreach (ShellItem file in files)
            {
                if (file != null && !string.IsNullOrEmpty(file.Path))
                {
                    try
                    {
                        loaderState.Files.Add(new FileInfoExt(file.Path));
                    }
                    catch
                    {
                    }
                }
            }

            loaderThread.Start(loaderState);
            // The empty-folder label is shown only when the listing has neither folders nor files.
            emptyLabel.Visible = items.Count == 0;
        }

        /// <summary>
        /// Stopping is cooperative: the loader checks Running between files, so the file in
        /// progress still completes. The call returns at once.
        /// </summary>
        internal void StopThumbnailLoading()
        {
            if (loaderThread != null && loaderThread.IsAlive)
            {
                loaderState.Running = false;
            }
        }

        /// <summary>
        /// Ctrl+A selects every entry, folders included, repaints, and raises the selection event.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
            {
                selection.Clear();
                selection.AddRange(items);
                Refresh();
                RaiseSelectionChanged();
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// F5 reloads the current location. Selection and scroll offset are left unchanged.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (e.KeyCode == Keys.F5)
            {
                Navigate(currentShell);
                Refresh();
            }
        }

        /// <summary>
        /// Builds a flat list of the device's recognised image files, with no folders, so items and
        /// fileItems end up equal. Each file is wrapped in a new ShellItem whose parent is the
        /// device item. emptyLabel is not updated here.
        /// </summary>
        private void NavigateDevice(ShellItem item, DriveInfoExt drive)
        {
            currentShell = item;
            currentShell.Tag = drive;
            item.Clear(true, true);
            items.Clear();
            List<ShellItem> deviceItems = new List<ShellItem>();
            List<FileInfoExt> deviceFiles = new List<FileInfoExt>();
            List<FileInfoExt> allFiles =
                FileSystem.EnumerateFilesFlat(new DirectoryInfoExt(drive), true, null);
            // Device files are ordered with FileInfoExtComparer, not with the natural sort used
            // for folders.
            allFiles.Sort(new FileSystem.FileInfoExtComparer());
            foreach (FileInfoExt file in allFiles)
            {
                if (FileSystem.FastDetectFileFormat(file) !=
                    uCoreServices.Enumerations.BinaryFormat.Other)
                {
                    ShellItem shellItem = new ShellItem(file.Name, file.FullName, shellBrowser, item);
                    shellItem.Tag = file;
                    deviceItems.Add(shellItem);
                    deviceFiles.Add(file);
                }
            }

            items.AddRange(deviceItems);
            fileItems.Clear();
            fileItems.AddRange(deviceItems);
            icons.ForEach(delegate(KeyValuePair<int, Icon> v)
            {
                if (v.Value != defaultIcon)
                {
                    v.Value.Dispose();
                }
            });
            icons.Clear();
            foreach (ShellItem shellItem in items)
            {
                if (!icons.ContainsKey(shellItem.ImageIndex))
                {
                    Icon icon = ShellImageList.GetIconLarge(shellItem.ImageIndex, false);
                    if (icon == null)
                    {
                        icon = defaultIcon;
                    }

                    icons.Add(shellItem.ImageIndex, icon);
                }
            }

            OnShellItemChanged?.Invoke(this, EventArgs.Empty);
            StopThumbnailLoading();
            loaderThread = new Thread(LoadThumbnails);
            loaderThread.IsBackground = true;
            loaderState = new ThumbnailLoadState();
            loaderState.Running = true;
            // The filtered list is handed straight to the loader, so it matches items entry for
            // entry.
            loaderState.Files = deviceFiles;
            loaderState.ThumbnailLoaded = OnThumbnailLoaded;
            loaderThread.Start(loaderState);
        }

        /// <summary>
        /// Disposes the designer component container (the tooltip) before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style layout: a 16 px scroll bar docked at the right and a hidden label shown
        /// for empty listings. Control names, the label font and the label text come from the
        /// string table.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            toolTip = new ToolTip(components);
            scrollBar = new WVScrollBar();
            emptyLabel = new Label();
            SuspendLayout();
            scrollBar.AllowDrop = true;
            scrollBar.Dock = DockStyle.Right;
            scrollBar.Location = new Point(600, 0);
            scrollBar.Name = StringTable.Get(-1980242409);
            scrollBar.Size = new Size(16, 380);
            scrollBar.TabIndex = 32;
            scrollBar.TabStop = false;
            scrollBar.TotalSize = 10;
            scrollBar.Value = 0;
            scrollBar.ViewSize = 1;
            emptyLabel.Anchor = AnchorStyles.None;
            emptyLabel.AutoSize = true;
            emptyLabel.BackColor = Color.Transparent;
            emptyLabel.Font = new Font(StringTable.Get(-1980278630), 14.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
            emptyLabel.ForeColor = Color.White;
            emptyLabel.Location = new Point(134, 163);
            emptyLabel.Name = StringTable.Get(-1980242394);
            emptyLabel.Size = new Size(350, 25);
            emptyLabel.TabIndex = 33;
            emptyLabel.Text = StringTable.Get(-1980242379);
            emptyLabel.Visible = false;
            base.AutoScaleMode = AutoScaleMode.None;
            base.Controls.Add(emptyLabel);
            base.Controls.Add(scrollBar);
            base.Name = StringTable.Get(-1980242204);
            base.Size = new Size(616, 380);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Normalises the press and current points into a rectangle with positive size, moving Y
        /// into content coordinates by adding the scroll offset. For example, down (200,50), now
        /// (120,30) and offset 100 give (120,130) with size 80×20.
        /// </summary>
        private Rectangle GetSelectionRectangle()
        {
            return new Rectangle(Math.Min(mouseDownLocation.X, mouseLocation.X),
                Math.Min(mouseDownLocation.Y + GetScrollOffset(), mouseLocation.Y + GetScrollOffset()),
                Math.Abs(mouseDownLocation.X - mouseLocation.X),
                Math.Abs(mouseDownLocation.Y - mouseLocation.Y));
        }

        /// <summary>
        /// Maps a client point to the item under it, ignoring an 8 px margin at each side of the
        /// cell and the bottom 20 px. For example, cellSize 150, offset 0 and point (160,40) give
        /// column 1, row 0, offsetX 10, so index 1 if that item exists. Negative points, points
        /// right of the last column and indexes past the end give a null Item.
        /// </summary>
        private HitTestInfo GetItemAt(Point location)
        {
            HitTestInfo result = new HitTestInfo();
            location.Y += scrollOffset;
            int column = location.X / cellSize;
            int row = location.Y / cellSize;
            int offsetY = location.Y % cellSize;
            int offsetX = location.X % cellSize;
            int index = row * GetColumnCount() + column;
            if (location.X > GetColumnCount() * cellSize || (location.X < 0 || location.Y < 0))
            {
                result.Item = null;
            }
            else if (index < items.Count && offsetY < cellSize - 20 && offsetX > 8 && offsetX < cellSize - 8)
            {
                result.Item = items[index];
            }

            return result;
        }

        /// <summary>
        /// Content-coordinate box used for rubber-band tests: the cell inset by 8 px at each side
        /// and 75 px tall from the cell top. For example, index 5 with 4 columns and cellSize 150
        /// gives (158,150) sized 134×75.
        /// </summary>
        private Rectangle GetItemBounds(int index)
        {
            int row = ((GetColumnCount() > 0) ? (index / GetColumnCount()) : 0);
            int column = ((GetColumnCount() > 0) ? (index % GetColumnCount()) : 0);
            return new Rectangle(column * cellSize + 8, row * cellSize, cellSize - 16, 75);
        }

        /// <summary>
        /// fullyContained chooses between requiring the whole item box inside the rectangle and
        /// merely touching it.
        /// </summary>
        private List<ShellItem> GetItemsInSelection(bool fullyContained)
        {
            List<ShellItem> list = new List<ShellItem>();
            foreach (ShellItem item in items)
            {
                if (!fullyContained)
                {
                    if (selectionRectangle.IntersectsWith(GetItemBounds(items.IndexOf(item))))
                    {
                        list.Add(item);
                    }
                }
                else if (selectionRectangle.Contains(GetItemBounds(items.IndexOf(item))))
                {
                    list.Add(item);
                }
            }

            return list;
        }

        /// <summary>
        /// Recomputes the drag preview from the current rectangle. Replacing keeps only touched
        /// items, adding unions them with the selection, and inverting takes the symmetric
        /// difference: selection {A,B} with touched {B,C} gives {A,C}. Mode None leaves the preview
        /// unchanged.
        /// </summary>
        private void UpdatePendingSelection()
        {
            selectionRectangle = GetSelectionRectangle();
            List<ShellItem> list = GetItemsInSelection(false);
            if (selectionMode == ThumbViewMode.ReplacingSelection)
            {
                pendingSelection = new List<ShellItem>(list);
            }
            else if (selectionMode == ThumbViewMode.AddingSelection)
            {
                pendingSelection = new List<ShellItem>(selection.Union(list));
            }
            else if (selectionMode == ThumbViewMode.InvertingSelection)
            {
                pendingSelection = new List<ShellItem>(selection.Except(list).Union(list.Except(selection)));
            }
        }

        private void RaiseSelectionChanged()
        {
            selectionPending = false;
            OnSelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// isSelecting is set for any button, but mode and preview are set only for the left one.
        /// Modifiers must match exactly, so Ctrl+Shift counts as a plain press. A plain press
        /// clears the committed selection immediately.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            isSelecting = true;
            Point location = (mouseLocation = e.Location);
            mouseDownLocation = location;
            if (e.Button == MouseButtons.Left)
            {
                if (ModifierKeys == Keys.Shift)
                {
                    selectionMode = ThumbViewMode.AddingSelection;
                }
                else if (ModifierKeys == Keys.Control)
                {
                    selectionMode = ThumbViewMode.InvertingSelection;
                }
                else
                {
                    selection.Clear();
                    selectionMode = ThumbViewMode.ReplacingSelection;
                }

                UpdatePendingSelection();
                Refresh();
            }
        }

        /// <summary>
        /// A release at the press point is a click; anything else is a drag. Whatever the button,
        /// the drag state is reset at the end and the control repaints.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left)
            {
                // On a click: empty space clears the selection, a plain click selects one item,
                // Shift selects a range and Ctrl toggles the item.
                if (e.Location == mouseDownLocation)
                {
                    hitTestInfo = GetItemAt(e.Location);
                    if (hitTestInfo.Item == null)
                    {
                        selection.Clear();
                    }
                    else if (ModifierKeys == Keys.None)
                    {
                        selection.Clear();
                        selection.Add(hitTestInfo.Item);
                    }
                    else if (ModifierKeys == Keys.Shift)
                    {
                        int clickedIndex = items.IndexOf(hitTestInfo.Item);
                        // Entries left over from an earlier listing are removed first, so IndexOf
                        // never yields −1 in the range below.
                        selection.RemoveAll(v => !items.Contains(v));
                        // The range spans the current selection's lowest and highest index,
                        // extended to the clicked index. For example, selected indexes {3,5} plus
                        // a Shift-click on 8 select 3 through 8.
                        int minIndex = ((selection.Count > 0) ? selection.Min(v => items.IndexOf(v)) : clickedIndex);
                        int maxIndex = ((selection.Count > 0) ? selection.Max(v => items.IndexOf(v)) : clickedIndex);
                        int first = Math.Min(Math.Min(minIndex, maxIndex), clickedIndex);
                        int last = Math.Max(Math.Max(minIndex, maxIndex), clickedIndex);
                        selection.Clear();
                        for (int index = first; index <= last; index++)
                        {
                            selection.Add(items[index]);
                        }
                    }
                    else if (ModifierKeys == Keys.Control)
                    {
                        if (!selection.Contains(hitTestInfo.Item))
                        {
                            selection.Add(hitTestInfo.Item);
                            selection.Sort();
                        }
                        else
                        {
                            selection.Remove(hitTestInfo.Item);
                        }
                    }

                    OnSelectionChanged?.Invoke(this, null);
                }
                else
                {
                    // A drag commits the same combination UpdatePendingSelection previewed, with
                    // one exception below.
                    selectionRectangle = GetSelectionRectangle();
                    List<ShellItem> collection = GetItemsInSelection(false);
                    if (selectionMode == ThumbViewMode.ReplacingSelection)
                    {
                        selection = new List<ShellItem>(collection);
                        RaiseSelectionChanged();
                    }
                    else if (selectionMode == ThumbViewMode.AddingSelection)
                    {
                        // A Shift-drag that touches no items clears the selection instead of
                        // keeping it.
                        if (collection.Count > 0)
                        {
                            selection = new List<ShellItem>(selection.Union(collection));
                        }
                        else
                        {
                            selection.Clear();
                        }

                        RaiseSelectionChanged();
                    }
                    else if (selectionMode == ThumbViewMode.InvertingSelection)
                    {
                        selection = new List<ShellItem>(selection.Except(collection).Union(collection.Except(selection)));
                        RaiseSelectionChanged();
                    }
                }

                if (selectionPending)
                {
                    RaiseSelectionChanged();
                }
            }

            selectionMode = ThumbViewMode.None;
            selectionRectangle = new Rectangle(0, 0, 0, 0);
            pendingSelection.Clear();
            isSelecting = false;
            Refresh();
        }

        /// <summary>
        /// Tracks the pointer, refreshes the drag preview while the left button is held, and
        /// repaints on every move.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            mouseLocation = e.Location;
            hitTestInfo = GetItemAt(e.Location);
            if (isSelecting && e.Button == MouseButtons.Left)
            {
                UpdatePendingSelection();
            }

            string currentToolTip = toolTip.GetToolTip(this);
            string text = string.Empty;
            if (hitTestInfo.Item != null)
            {
                // Only names longer than 18 characters get a tooltip. Others get an empty one. The
                // tooltip is set only when its text changes.
                text = ((hitTestInfo.Item.Text.Length > 18) ? hitTestInfo.Item.Text : string.Empty);
            }

            if (currentToolTip != text)
            {
                toolTip.SetToolTip(this, text);
            }

            Refresh();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            mouseLocation = e.Location;
        }

        /// <summary>
        /// Only folders are opened; double-clicking a file does nothing here. Setting
        /// mouseDownLocation to (−1,−1) makes the mouse-up that follows the double click fail the
        /// click test, so it cannot select in the new listing.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            hitTestInfo = GetItemAt(e.Location);
            if (hitTestInfo.Item != null && hitTestInfo.Item.IsFolder)
            {
                Navigate(hitTestInfo.Item);
                isSelecting = false;
                mouseDownLocation = new Point(-1, -1);
                selectionMode = ThumbViewMode.None;
                selection.Clear();
                pendingSelection.Clear();
                scrollOffset = 0;
                UpdateScrollBar();
                Refresh();
                OnSelectionChanged?.Invoke(this, null);
            }
        }

        /// <summary>
        /// Each wheel event scrolls 1.5 cells, using only the sign of the delta. For example, with
        /// cellSize 150, rolling up (positive delta) lowers the offset by 225 px, then ScrollTo
        /// clamps it.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            ScrollTo(scrollOffset - Math.Sign(e.Delta) * Convert.ToInt32(cellSize * 1.5));
            Refresh();
        }

        /// <summary>
        /// Runs on the loader thread. For each file it skips missing or already cached files and
        /// ones that cannot be opened, reads metadata, decodes a square Bgr24 thumbnail and
        /// converts it to a GDI image. It then stores the image under the lock and notifies the
        /// control. It stops early once Running turns false.
        /// </summary>
        private void LoadThumbnails(object state)
        {
            lock (thumbnails)
            {
                // The cache is trimmed only at loader start, and only above 1000 entries, by
                // disposing and dropping every entry.
                if (thumbnails.Count > 1000)
                {
                    foreach (string key in thumbnails.Keys)
                    {
                        thumbnails[key].Dispose();
                    }

                    thumbnails.Clear();
                }
            }

            ThumbnailLoadState loadState = state as ThumbnailLoadState;
            foreach (FileInfoExt file in loadState.Files)
            {
                if (!loadState.Running)
                {
                    break;
                }

                if (!file.Exists || thumbnails.ContainsKey(file.FullName))
                {
                    continue;
                }

                OperationState graphicCmd_ReadMetadata = new OperationState();
                graphicCmd_ReadMetadata.FileInfo = file;
                System.IO.FileStream openedStream;
                try
                {
                    openedStream = System.IO.File.OpenRead(file.FullName);
                }
                catch (System.IO.IOException)
                {
                    continue;
                }
                catch (UnauthorizedAccessException)
                {
                    continue;
                }

                using (System.IO.FileStream fileStream = openedStream)
                {
                    graphicCmd_ReadMetadata.ContentStream = fileStream;
                    MetadataReader.ProcessMetaData(graphicCmd_ReadMetadata);

                    GraphicCmd_PyramidDecode graphicCmd_PyramidDecode = new GraphicCmd_PyramidDecode();
                    graphicCmd_PyramidDecode.Input = new GraphicCmd_PyramidDecode.InputParams
                    {
                        FilePath = file,
                        ThumbnailSize = thumbnailSize,
                        TargetFormat = System.Windows.Media.PixelFormats.Bgr24,
                        Squared = true
                    };
                    // The pyramid decode runs only when the metadata read succeeded. Otherwise its
                    // Result is forced to FailedToRead, so the success branch below never reads Output
                    // from a decode that never ran.
                    switch (graphicCmd_ReadMetadata.Result)
                    {
                        case ResultCode.Success:
                            CommandBase.RunCommand(graphicCmd_PyramidDecode);
                            break;
                        default:
                            graphicCmd_PyramidDecode.Result = ResultCode.FailedToRead;
                            break;
                    }

                    if (graphicCmd_PyramidDecode.Result == ResultCode.Success)
                    {
                        Image image = null;
                        if (graphicCmd_PyramidDecode.Output.Bitmap != null)
                        {
                            image = GDITools.BitmapFromWPF(graphicCmd_PyramidDecode.Output.Bitmap);
                            // The decoder's reference to the WPF bitmap is dropped once the GDI
                            // copy exists.
                            graphicCmd_PyramidDecode.Output.Bitmap = null;
                        }
                        else
                        {
                            // Copying into a new Bitmap frees the image from the stream, which is
                            // closed further down.
                            using (Image streamImage = Image.FromStream(graphicCmd_PyramidDecode.Output.ThumbnailStream))
                            {
                                image = new Bitmap(streamImage);
                            }
                        }

                        lock (thumbnails)
                        {
                            // Another loader may have stored this path in the meantime. In that
                            // case the new copy is disposed, so only one image per path is kept.
                            if (!thumbnails.ContainsKey(file.FullName))
                            {
                                thumbnails.Add(file.FullName, image);
                            }
                            else
                            {
                                image.Dispose();
                            }
                        }

                        if (graphicCmd_PyramidDecode.Output.ThumbnailStream != null)
                        {
                            graphicCmd_PyramidDecode.Output.ThumbnailStream.Close();
                            graphicCmd_PyramidDecode.Output.ThumbnailStream.Dispose();
                        }

                        loadState.ThumbnailLoaded?.Invoke(null, null);
                    }
                }
            }

            // Setting the counter far above any column count makes the final notification repaint
            // at once, flushing a partly filled row. This also runs after an early stop.
            loadedCounter = 10000000;
            loadState.ThumbnailLoaded?.Invoke(null, null);
        }

        /// <summary>
        /// Called from the loader thread. It repaints once per GetColumnCount notifications, for
        /// example every 4th thumbnail with 4 columns, marshalling the repaint to the UI thread
        /// when needed. It does nothing once the control is disposing.
        /// </summary>
        private void OnThumbnailLoaded(object sender, EventArgs e)
        {
            if (!base.IsDisposed && !base.Disposing)
            {
                loadedCounter++;
                if (loadedCounter >= GetColumnCount())
                {
                    loadedCounter = 0;
                    if (base.InvokeRequired)
                    {
                        Invoke(refreshCallback);
                    }
                    else
                    {
                        refreshCallback();
                    }
                }
            }
        }

        /// <summary>
        /// Static drawing resources, created once on first use and shared by every instance.
        /// </summary>
        private sealed class PaintResources
        {
            internal static Image Background = new Bitmap(ResourceController.GetFileBrowserBackground());

            internal static Image FolderImage = new Bitmap(ResourceController.GetFolderImage());

            internal static Brush TextBrush = Brushes.White;

            internal static Brush SelectedTextBrush = Brushes.Black;

            internal static Color OverlayColor = Color.FromArgb(30, 30, 30);

            internal static Pen ThumbnailBorderPen = new Pen(Color.WhiteSmoke, 2f);
        }

        /// <summary>
        /// One instance per loader run. Files is its input list, Running is cleared by
        /// StopThumbnailLoading, and ThumbnailLoaded receives each notification.
        /// </summary>
        private sealed class ThumbnailLoadState
        {
            public List<FileInfoExt> Files;

            public bool Running;

            public EventHandler ThumbnailLoaded;
        }

        private delegate void RefreshDelegate();

        /// <summary>
        /// Item is null when the point hits no item or only a cell margin.
        /// </summary>
        private sealed class HitTestInfo
        {
            public ShellItem Item;
        }
    }
}
