/*
 * Paints and drives a scrollable, owner-drawn tree whose names, kinds and children are read from
 * DB.DBInstance.Executor on every layout, paint and hit-test pass. CalculateLayout walks the tree
 * below DataSource and stores one NodeLayout per node in nodeLayouts, reusing existing entries so
 * each node's Expanded flag survives. OnPaint, HitTest, scrolling and renaming all read those
 * stored rectangles, so layout must be recalculated before they are trusted. Mouse and keyboard
 * handlers turn HitTest results into selection, expand and collapse, inline renaming, drag and
 * drop and context menus, and mostly hand the outcome to subscribers through the public events.
 * Three timers drive a spinner frame, the fade of a ghost image for a new node and a delayed
 * expand of the node under a drag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using uCoreServices;
using uCoreServices.Interfaces;
using uCoreServices.Settings;
using uCoreServices.TreeView;
using uStorage;
using uStorage.Data;

namespace uPhoto.Controls
{
    public partial class uTreeView2 : UserControl, ITreeView
    {
        #region EVENTS
        /// <summary>
        /// Raised with a null argument; no handler in this class raises it.
        /// </summary>
        public event EventHandler OnAddButtonClick;
        /// <summary>
        /// Raised with null sender and args after the List or Tree layout setting is changed from
        /// the view menu.
        /// </summary>
        public event EventHandler OnFoldersLayoutChange;
        /// <summary>
        /// The int carries one of the Node_Add values cast to int, one per entry of the add menu.
        /// </summary>
        public event EventHandler<int> OnAddItemButtonClick;
        public event NodeMouseClick OnNodeMouseClick;
        public event NodeContextMenu OnContextMenuRequested;
        /// <summary>
        /// Subscribers return true to reopen the rename box on the same node, for example after
        /// rejecting the name.
        /// </summary>
        public event RenameNodeRequested OnRenameNodeRequested;
        /// <summary>
        /// Gates renaming; with no subscriber the click path treats it as false.
        /// </summary>
        public event RenameNodeIsAvailable OnRenameNodeIsAvailable;
        public event DeleteNodeRequested OnDeleteNodeRequested;
        /// <summary>
        /// Called only for timeline collection items; a null bitmap makes the row fall back to its
        /// normal icon.
        /// </summary>
        public event AlbumMiniCoverRequested OnAlbumMiniCoverRequested;
        public event EventHandler OnDragStart;
        public event EventHandler OnDragFinish;
        /// <summary>
        /// Carries the largest row height in nodeLayouts after each layout pass, or 0 when there
        /// are no rows.
        /// </summary>
        public event EventHandler<int> OnLayoutCalculated;
        #endregion

        #region PUBLIC STYLE SETTINGS
        /// <summary>
        /// Section and node titles use the large size table indexed by the saved magnification;
        /// SetFontMagnification replaces this font.
        /// </summary>
        public Font FontSection = FontManager.GetFont(FontFamilies.LucidaSans, (float)Palette.FontSizesLarge[ProjectSettings.TreePanel.FontMagnification],
                                                                                                        FontStyle.Regular,
                                                                                                        FontScale.NoScale);
        /// <summary>
        /// Both branches of the DPI test choose the same family, so only the size from
        /// Palette.FontSizes varies.
        /// </summary>
        public Font FontElement = FontManager.GetFont(FontManager.DPIScaleFactor > 1 ? FontFamilies.LucidaSans : FontFamilies.LucidaSans, (float)Palette.FontSizes[ProjectSettings.TreePanel.FontMagnification],
                                                                                                        FontStyle.Regular,
                                                                                                        FontScale.NoScale);
        /// <summary>
        /// Fixed 7pt bold font used only for the count badge, so badges do not grow with
        /// magnification.
        /// </summary>
        public Font FontBadge = FontManager.GetFont(FontFamilies.LucidaSans, 7f,
                                                                                                        FontStyle.Bold,
                                                                                                        FontScale.NoScale);
        #endregion

        /// <summary>
        /// Scroll offset in pixels subtracted from every row top in CalculateLayout; SetViewShift
        /// keeps it between 0 and total height minus control height.
        /// </summary>
        private int viewShift = 0;
        /// <summary>
        /// Every width calculation treats this as 0 unless it holds a visible scroll bar; the
        /// visible scroll bar control is verticalScrollBar.
        /// </summary>
        private WVScrollBar scrollBar = null;
        /// <summary>
        /// Receives the selected row's position and height during paint so the splitter can mirror
        /// the selection.
        /// </summary>
        private uSplitterVert splitter;
        private bool showNumbers = false;
        private bool hideSelection = false;
        /// <summary>
        /// Nodes listed here show their count as a badge instead of a " (n)" suffix.
        /// </summary>
        public List<ITreeNode> Nodes_GraphicNumber = new List<ITreeNode>();
        private ITreeNode dataSource;
        private ucFramedTextBox renameTextBox = null;
        private ITreeNode renamingNode = null;
        /// <summary>
        /// Renaming blocks mouse-move handling and makes the next mouse down commit the rename;
        /// MouseDownY arms a drag.
        /// </summary>
        private TreeMouseAction currentAction = TreeMouseAction.NoAction;
        private System.Timers.Timer fadeTimer;
        /// <summary>
        /// Spinner frame index, cycled 0 to 3 by AnimationTimer_Elapsed.
        /// </summary>
        private int processFrame = 0;
        private System.Timers.Timer animationTimer;
        private AnimationRefresh animationRefresh = null;
        private int itemHeight = 28;
        private int indentWidth = 18;
        /// <summary>
        /// Nodes in this list get a spinner frame painted at the left of their row.
        /// </summary>
        private List<object> processingNodes = new List<object>();
        /// <summary>
        /// Set after the first paint exception so only the first one reaches the log.
        /// </summary>
        private bool paintErrorLogged = false;
        /// <summary>
        /// Multiplier from SetFontMagnification; it feeds only the vertical text position computed
        /// for Item rows.
        /// </summary>
        private float textScale = 1f;
        /// <summary>
        /// Files per album key, reloaded on every paint and used for counts before falling back to
        /// a database query.
        /// </summary>
        private Dictionary<int, List<IThumbObject>> filesInGroups = null;
        /// <summary>
        /// One layout entry per node ever laid out; entries are kept across passes so Expanded
        /// persists, and only the DataSource setter clears them.
        /// </summary>
        private Dictionary<ITreeNode, NodeLayout> nodeLayouts = new Dictionary<ITreeNode, NodeLayout>();
        /// <summary>
        /// Only the first element is ever read as the selection; every setter clears the list
        /// before adding one node.
        /// </summary>
        private List<ITreeNode> selectedNodes = new List<ITreeNode>();
        /// <summary>
        /// Node whose row shows the fading ghost image; cleared when the user clicks that row.
        /// </summary>
        private ITreeNode newElementNode = null;
        /// <summary>
        /// Ghost opacity input: 0 draws the ghost fully opaque, 200 makes it mostly transparent.
        /// </summary>
        private int newElementAlpha = 255;
        private Bitmap newElementImage = null;
        /// <summary>
        /// Current drop target during a drag; set through the OverlappedDragNode property so the
        /// drag image and expand timer are handled.
        /// </summary>
        private ITreeNode overlappedDragNode = null;
        private ImageAttributes imageAttributes = new ImageAttributes();
        private ImageAttributes imageAttributesSelected = new ImageAttributes();
        /// <summary>
        /// Pixel offset added to the first row before the scroll shift is subtracted.
        /// </summary>
        private int topOffset = 0;
        /// <summary>
        /// Only Left is used, scaled for DPI, as the indent of top-level rows.
        /// </summary>
        public Padding PaddingStable = new Padding(16, 2, 0, 0);
        /// <summary>
        /// Child-to-parent map rebuilt from the data source by BuildParentMap before each use.
        /// </summary>
        private Dictionary<ITreeNode, ITreeNode> parentMap;
        #region Windows Forms
        private IContainer components = null;
        private WVScrollBar verticalScrollBar;
        private ContextMenuStrip contextMenuView = null;
        private ToolStripMenuItem menuFoldersLayoutTitle = null;
        private ToolStripMenuItem menuLayoutTree = null;
        private ToolStripMenuItem menuLayoutList = null;
        private ToolStripSeparator viewSeparator1 = null;
        private ToolStripMenuItem menuCoverTitle = null;
        private ToolStripMenuItem menuCoverNothing = null;
        private ToolStripMenuItem menuCoverProgram = null;
        private ToolStripMenuItem menuCoverFirstImage = null;
        private ContextMenuStrip contextMenuAdd = null;
        private ToolStripMenuItem menuNewSmartAlbum = null;
        private ToolStripMenuItem menuNewSmartFolder = null;
        private ToolStripMenuItem menuNewSmartBoard = null;
        private ToolStripMenuItem menuNewLibrary = null;
        private ToolStripSeparator addSeparator = null;
        private ToolStripMenuItem menuSortAlbums = null;
        private ToolStripMenuItem menuSortAlbumsByName = null;
        private ToolStripMenuItem menuSortAlbumsOldest = null;
        private ToolStripMenuItem menuSortAlbumsNewest = null;
        private ToolStripSeparator viewSeparator2 = null;
        private ToolStripMenuItem menuSortFolders = null;
        private ToolStripMenuItem menuSortFoldersByName = null;
        private ToolStripMenuItem menuSortFoldersNewest = null;
        private ToolStripMenuItem menuSortFoldersOldest = null;
        private ToolStripMenuItem menuSortFoldersRecent = null;
        #endregion

        /// <summary>
        /// Holds the single bitmap shown under the cursor while dragging.
        /// </summary>
        private ImageList dragImageList;
        /// <summary>
        /// Non-null while a delayed expand is pending; StartExpandTimer will not start a second
        /// one.
        /// </summary>
        private System.Timers.Timer expandTimer;
        private Action expandRefresh;
        /// <summary>
        /// Together with mouseButton, separates drag movement from plain hover in OnMouseMove.
        /// </summary>
        private bool mouseIsDown;
        private Point mouseDownLocation;
        private Point mouseLocation;
        private MouseButtons mouseButton;

        /// <summary>
        /// Setting clamps the value and repaints at once; it does not move verticalScrollBar.
        /// </summary>
        public int ViewShift
        {
            get
            {
                return viewShift;
            }
            set
            {
                // The clamp needs the total content height, so a value past the end lands on the
                // last full page.
                SetViewShift(value);
                Refresh();
            }
        }

        /// <summary>
        /// When false, counts are still shown for duplicate nodes, which Paint_Item treats
        /// separately.
        /// </summary>
        public bool Show_Numbers
        {
            get { return showNumbers; }
            set { showNumbers = value; }
        }

        /// <summary>
        /// When true, selection fills and selected text colours are not drawn, though the selection
        /// itself is kept.
        /// </summary>
        public bool HideSelection
        {
            get { return hideSelection; }
            set { hideSelection = value; }
        }

        /// <summary>
        /// Drop-target node during drag and drop; changing it repaints the whole control with the
        /// drag image hidden so no trail is left behind.
        /// </summary>
        public ITreeNode OverlappedDragNode
        {
            get
            {
                return overlappedDragNode;
            }
            set
            {
                if (overlappedDragNode != value)
                {
                    // Hiding the drag image before painting and showing it after prevents the
                    // repaint from drawing over the image.
                    DragHelper.ImageList_DragShowNolock(false);

                    overlappedDragNode = value;

                    // Hovering a collapsed node starts the one-second expand timer; the node must
                    // already have a layout entry or the lookup throws.
                    if (value is not null)
                        if (!nodeLayouts[OverlappedDragNode].Expanded)
                            StartExpandTimer();

                    base.Invalidate(new Rectangle(0, 0, base.Width, base.Height));
                    DragHelper.ImageList_DragShowNolock(true);
                }
            }
        }
        /// <summary>
        /// Null when nothing is selected.
        /// </summary>
        public ITreeNode SelectedNode => selectedNodes.FirstOrDefault();

        /// <summary>
        /// Replacing the data source resets selection, drag target, scroll position and all stored
        /// layouts, so every node starts collapsed again.
        /// </summary>
        public ITreeNode DataSource
        {
            get
            {
                return dataSource;
            }
            set
            {
                dataSource = value;

                // Old nodes could otherwise stay selected or highlighted although they are no
                // longer in the tree.
                selectedNodes.Clear();
                overlappedDragNode = null;
                viewShift = 0;

                // Clearing drops the Expanded flags too, since they live in the layout entries.
                nodeLayouts.Clear();

                CalculateLayout();

                Refresh();
            }
        }

        /// <summary>
        /// Advances the spinner frame on each tick and repaints through the control's thread only
        /// while some node is being processed.
        /// </summary>
        private void AnimationTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            processFrame = processFrame + 1;
            // Wraps after frame 3, so frames run 0,1,2,3,0; Paint_Item falls back to frame 0 if
            // fewer images exist.
            if (processFrame > 3) processFrame = 0;

            // The timer raises this outside the UI message loop, so the repaint is marshalled with
            // Invoke.
            if (processingNodes.Count > 0)
                Invoke(animationRefresh);
        }

        /// <summary>
        /// Call once after construction: each call adds another ValueChanged handler to the scroll
        /// bar and re-enables the animation timer.
        /// </summary>
        public void Init(uSplitterVert splitter)
        {
            this.splitter = splitter;
            Palette.her();
            verticalScrollBar.ValueChanged += ScrollBar_ValueChanged;

            UpdateScrollBar();
            animationTimer.Enabled = true;
        }

        /// <summary>
        /// Repaints so hover-only glyphs, which are chosen from the live cursor position, disappear
        /// when the cursor leaves.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.Refresh();
        }

        /// <summary>
        /// Routes scroll bar movement through ViewShift so the value is clamped and the tree
        /// repainted.
        /// </summary>
        private void ScrollBar_ValueChanged(object sender, EventArgs e)
        {
            ViewShift = verticalScrollBar.Value;
        }

        /// <summary>
        /// Row height by kind: Node rows are itemHeight plus 4 scaled pixels, Folder rows take no
        /// space, Items take itemHeight; e.g. 28 gives Node 32 at 100% scale.
        /// </summary>
        private int GetNodeOwnHeight(TreeNodeDB node)
        {
            if (node.NodeKind == uTreeNodeKind.Node)
                return itemHeight + FontManager.ScaleInteger(4);

            if (node.NodeKind == uTreeNodeKind.Folder)
                return 0;

            return itemHeight;
        }

        /// <summary>
        /// Returns the pixel height of a node plus its visible descendants, using the same rules as
        /// LayoutNode so totals match the laid-out rows.
        /// </summary>
        private int GetNodeHeight(ITreeNode x_Node)
        {
            // Hidden TreeNodeBase nodes and their whole subtree contribute nothing.
            if (x_Node is TreeNodeBase)
                if (!(x_Node as TreeNodeBase).Visible)
                    return 0;

            int node_height = 0;

            TreeNodeDB uTreeNodeDB = DB.DBInstance.Executor.GetTreeNode(x_Node);

            // Leaves, and collapsed non-Folder nodes, count only their own row; the Expanded
            // lookup needs a layout entry from an earlier pass.
            if (uTreeNodeDB.GetNodes().Count == 0)
                return GetNodeOwnHeight(uTreeNodeDB);

            else
                if (!nodeLayouts[x_Node].Expanded && uTreeNodeDB.GetNodeKind() != uTreeNodeKind.Folder)
                return GetNodeOwnHeight(uTreeNodeDB);

            // Folders are always treated as open, so their zero-height row still adds all
            // children; e.g. a Folder with three 28px items gives 84.
            node_height = GetNodeOwnHeight(uTreeNodeDB);

            foreach (ITreeNode node in uTreeNodeDB.GetNodes().ToList())
                node_height = node_height + GetNodeHeight(node);

            return node_height;
        }

        /// <summary>
        /// Total scrollable height: the sum of top-level subtree heights plus 128 scaled pixels of
        /// slack at the bottom, or 0 without a data source.
        /// </summary>
        internal int GetTotalHeight()
        {
            int total_h = 0;
            if (dataSource is not null)
            {
                foreach (ITreeNode node in DB.DBInstance.Executor.GetTreeNode(dataSource).GetNodes().ToList())
                    total_h = total_h + GetNodeHeight(node);
                // The slack lets the last rows scroll a little above the bottom edge.
                total_h = total_h + FontManager.ScaleInteger(128);
            }

            return total_h;
        }

        /// <summary>
        /// Clamps a requested scroll offset into range; e.g. with total 1000 and Height 300, 800
        /// becomes 700, -5 becomes 0 and 400 stays 400.
        /// </summary>
        private void SetViewShift(int value)
        {
            // Content shorter than the control cannot scroll, so any request resets to 0.
            if (value < 0 || GetTotalHeight() < this.Height)
            {
                viewShift = 0;
                return;
            }

            // GetTotalHeight walks the whole tree through the executor on each call, and this
            // method may call it three times.
            if (value > GetTotalHeight() - this.Height)
            {
                viewShift = GetTotalHeight() - this.Height;
                return;
            }

            viewShift = value;
        }

        /// <summary>
        /// Rebuilds every row rectangle top-down from the data source, in client coordinates with
        /// the scroll offset already applied.
        /// </summary>
        private void CalculateLayout()
        {
            // Zeroing first leaves nodes that are no longer reached (collapsed parents, hidden
            // nodes) with empty bounds, which IsNodeVisible and HitTest treat as absent.
            foreach (NodeLayout layout in nodeLayouts.Values)
                layout.Bounds = new Rectangle();

            // Starting at topOffset minus the shift moves every row up by the scroll amount; e.g.
            // a shift of 56 puts the first row at -56.
            int top = topOffset - viewShift;
            if (dataSource is not null)
            {
                List<ITreeNode> nodes = DB.DBInstance.Executor.GetTreeNode(dataSource).GetNodes();
                for (int i = 0; i < nodes.Count; i++)
                {
                    LayoutNode(nodes[i], 0, top, out int node_height);
                    top += node_height;
                }
            }

            // Reports the tallest row bounds, which is 32 for a Node row at itemHeight 28 and 100%
            // scale.
            OnLayoutCalculated?.Invoke(this, nodeLayouts.Count > 0 ? nodeLayouts.Values.Max(_ => _.Bounds.Height) : 0);
        }

        /// <summary>
        /// True only if the node received non-empty bounds in the last layout pass; a row scrolled
        /// off-screen still counts, while a zero-height Folder row never does.
        /// </summary>
        public bool IsNodeVisible(ITreeNode node)
        {
            if (!nodeLayouts.ContainsKey(node))
                return false;

            var bounds = nodeLayouts[node].Bounds;

            return bounds.Width != 0 && bounds.Height != 0;
        }

        /// <summary>
        /// False for null, for nodes never laid out, and if reading the flag throws.
        /// </summary>
        public bool IsNodeExpanded(ITreeNode node)
        {
            bool result = false;

            if (node == null)
                return false;

            if (!nodeLayouts.ContainsKey(node))
                return false;

            try
            {
                result = nodeLayouts[node].Expanded;
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Lays out one node and, when open, its descendants, returning through node_height the
        /// pixels the subtree occupies.
        /// </summary>
        private void LayoutNode(ITreeNode x_Node, int node_left, int node_top, out int node_height)
        {
            if (x_Node is TreeNodeBase)
                if (!(x_Node as TreeNodeBase).Visible)
                {
                    // Hidden nodes get no bounds and take no space, so their zeroed rectangle from
                    // CalculateLayout stays empty.
                    node_height = 0;
                    return;
                }

            TreeNodeDB uTreeNodeDB = DB.DBInstance.Executor.GetTreeNode(x_Node);

            node_height = GetNodeOwnHeight(uTreeNodeDB);
            // Indent grows by indentWidth per depth level; e.g. scaled padding 16, depth 2 and
            // indent 18 give a left of 52.
            SetNodeBounds(x_Node, FontManager.ScaleInteger(PaddingStable.Left) + node_left * indentWidth, node_top, uTreeNodeDB);

            // Folders always lay out their children; other nodes only when expanded, so child tops
            // start right below the parent's own row.
            if (uTreeNodeDB.GetNodes()?.Count > 0)
                if (nodeLayouts[x_Node].Expanded || uTreeNodeDB.GetNodeKind() == uTreeNodeKind.Folder)
                    foreach (ITreeNode node in uTreeNodeDB.GetNodes().ToList())
                    {
                        // Each child starts below everything already placed, accumulated in
                        // node_height.
                        LayoutNode(node, node_left + 1, node_top + node_height, out int child_height);
                        node_height = node_height + child_height;
                    }
        }

        /// <summary>
        /// Creates or reuses the node's layout entry and fills its rectangle, left indent and label
        /// start for the node's kind.
        /// </summary>
        private void SetNodeBounds(ITreeNode x_Node, int node_left, int node_top, TreeNodeDB uTreeNodeDB)
        {
            var Bounds = new NodeLayout();

            // Reusing the entry keeps its Expanded flag; replacing it would collapse the node on
            // every pass.
            if (nodeLayouts.ContainsKey(x_Node))
                Bounds = nodeLayouts[x_Node];

            else
                nodeLayouts.Add(x_Node, Bounds);

            var ownHeight = GetNodeOwnHeight(uTreeNodeDB);

            switch (uTreeNodeDB.GetNodeKind())
            {
                case uTreeNodeKind.Folder:

                    Bounds.Left = node_left;
                    // Every row spans the full control width from x 0, so hit testing and fills
                    // cover the whole line.
                    Bounds.Bounds = new Rectangle(0, node_top, this.Width, ownHeight);
                    break;

                case uTreeNodeKind.Node:
                    Bounds.Left = node_left;
                    Bounds.Bounds = new Rectangle(0, node_top, this.Width, ownHeight);
                    break;

                case uTreeNodeKind.Item:
                    // Only the X value is used: the label starts 22 scaled pixels right of the
                    // indent, e.g. 52 + 22 = 74.
                    var Text_Location = new PointF(node_left + FontManager.ScaleInteger(22), node_top + 4 * textScale);

                    Bounds.Left = node_left;
                    Bounds.TextLeft = Convert.ToInt32(Text_Location.X);
                    Bounds.Bounds = new Rectangle(0, node_top, this.Width, ownHeight);
                    break;
            }

            // TreeNodeBase nodes add an extra indent of Padding steps; e.g. Padding 1 shifts Left
            // and TextLeft by 18.
            if (x_Node is TreeNodeBase node)
            {
                Bounds.Left += indentWidth * node.Padding;
                Bounds.TextLeft += indentWidth * node.Padding;
            }
        }

        /// <summary>
        /// Clears the background, recalculates layout, loads per-album file counts and paints every
        /// visible row from the top-level nodes down.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
                e.Graphics.Clear(Palette.BackgroundColor);

                // Layout is rebuilt on each paint so painting always matches the current tree and
                // scroll offset.
                CalculateLayout();

                // Resetting to -1 leaves the splitter without a selection marker unless a selected
                // row repaints it below.
                if (splitter is not null)
                    splitter.SelectionPosition = -1;

                if (dataSource is not null)
                {
                    // The counts are read inside a read session once per paint and shared by every
                    // row's number.
                    using (new DBSessionRead())
                        filesInGroups = DB.DBInstance.Executor.PictureFileParent_GetFilesInGroups(DB.DBInstance.Executor.Albums.Select(_ => _.Key).Distinct());

                    List<ITreeNode> nodes = DB.DBInstance.Executor.GetTreeNode(dataSource).GetNodes();
                    for (int i = 0; i < nodes.Count; i++)
                        PaintNodeRecursive(e.Graphics, nodes[i]);
                }

            }
            catch (Exception ex)
            {
                // Only the first exception is logged; later ones are swallowed without logging
                // while the flag stays set.
                if (!paintErrorLogged)
                {
                    uCoreServices.Logger.Logger.Append("Tree OnPaint " + ex.ToString());
                    paintErrorLogged = true;
                }
            }
        }

        /// <summary>
        /// Paints a node and recurses with the same visibility and expansion rules as LayoutNode,
        /// so only rows that have bounds are drawn.
        /// </summary>
        private void PaintNodeRecursive(Graphics e, ITreeNode x_Node)
        {
            if (x_Node is TreeNodeBase)
                if (!(x_Node as TreeNodeBase).Visible)
                    return;

            DrawNode(e, x_Node);

            TreeNodeDB uTreeNodeDB = DB.DBInstance.Executor.GetTreeNode(x_Node);

            if (uTreeNodeDB.GetNodes()?.Count > 0)
                if (nodeLayouts[x_Node].Expanded || uTreeNodeDB.GetNodeKind() == uTreeNodeKind.Folder)
                    foreach (ITreeNode node in uTreeNodeDB.GetNodes().ToList())
                        PaintNodeRecursive(e, node);
        }

        /// <summary>
        /// Dispatches painting on the node kind reported by the executor; other kinds draw nothing.
        /// </summary>
        protected void DrawNode(Graphics g, ITreeNode node)
        {
            TreeNodeDB uTreeNodeDB = DB.DBInstance.Executor.GetTreeNode(node);
            switch (uTreeNodeDB.GetNodeKind())
            {
                case uTreeNodeKind.Folder:
                    Paint_Folder(g, node);
                    break;

                case uTreeNodeKind.Node:
                    Paint_Node(g, node);
                    break;

                case uTreeNodeKind.Item:
                    Paint_Item(g, node, uTreeNodeDB);
                    break;
            }
        }

        /// <summary>
        /// Draws a Folder row: optional selection fill, splitter marker and the section title.
        /// </summary>
        private void Paint_Folder(Graphics e, ITreeNode k)
        {
            NodeLayout layout = nodeLayouts[k];
            TreeNodeDB uTreeNodeDB = DB.DBInstance.Executor.GetTreeNode(k);

            e.SmoothingMode = SmoothingMode.AntiAlias;
            e.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            if (selectedNodes.Contains(k))
                if (!HideSelection)
                {
                    e.FillRectangle(Palette.SelectionBrush, new Rectangle(layout.Bounds.X, layout.Bounds.Y, layout.Bounds.Width, layout.Bounds.Height));

                    // The splitter receives the selected row's top and height so it can draw a
                    // matching marker.
                    splitter.SelectionPosition = layout.Bounds.Y;
                    splitter.SelectionHeight = layout.Bounds.Height;
                }

            int text_h = Convert.ToInt32(FontSection.Height);
            // Title is centred vertically; e.g. row height 32 and text height 16 place it 8 pixels
            // below the row top.
            var text_position = new PointF(layout.Left, layout.Bounds.Y + (layout.Bounds.Height - text_h) / 2);
            e.DrawString(uTreeNodeDB.GetName(), FontSection, Palette.ItemTextBrush, new PointF(text_position.X + 4f, text_position.Y));
        }

        /// <summary>
        /// Draws a Node row: drop-target fill, the title near the bottom of the row and, while
        /// hovered, a customize glyph at the right edge.
        /// </summary>
        private void Paint_Node(Graphics e, ITreeNode k)
        {
            // Comparing as object checks reference identity, so only the exact instance under the
            // drag is highlighted.
            bool drop_target = (object)overlappedDragNode == (object)k;
            // Hover is read from the live cursor position, so glyphs change only when something
            // repaints, such as mouse movement or leaving the control.
            var hit = HitTest(this.PointToClient(Cursor.Position));

            TreeNodeDB uTreeNodeDB = DB.DBInstance.Executor.GetTreeNode(k);
            NodeLayout Offset = nodeLayouts[k];

            e.SmoothingMode = SmoothingMode.AntiAlias;
            e.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            Rectangle
                TitleBounds = new Rectangle(0, Offset.Bounds.Y, this.Width, Offset.Bounds.Height);

            if (overlappedDragNode == k)
                e.FillRectangle(Palette.DropTargetBrush, TitleBounds);

            int title_h = Convert.ToInt32(FontSection.Height);
            // Places the title near the bottom of the row: with height 32 and title height 16 the
            // top is Bounds.Y + 18.
            var title_position = new PointF(Offset.Left, Offset.Bounds.Y + (Offset.Bounds.Height - title_h + 2));

            e.DrawString(uTreeNodeDB.GetName(), FontSection, drop_target ? Palette.SelectedTextBrush : Palette.NodeTextBrush, new PointF(title_position.X, title_position.Y));

            // Only these three kinds of node can show a customize glyph.
            if (k is TreeNodeDB || k is ITreeNodeCustomizable || k == DB.DBInstance.Executor.RootFolder)
            {
                // Width of the optional scroll bar, or 0, so right-aligned glyphs stay clear of
                // it.
                int scrollBarWidth = (scrollBar is not null ? scrollBar.Visible ? scrollBar.Width : 0 : 0);
                // Glyph is drawn 28 scaled pixels in from the right edge of the row.
                int size_customize = FontManager.ScaleInteger(20) + FontManager.ScaleInteger(8);

                // For TreeNodeDB nodes the glyph depends on the hovered node being a
                // VirtualFolderNode, not on the hovered node being this one.
                if (k is TreeNodeDB customizableNode)
                {
                    if (customizableNode.Customizable)
                        if (hit is not null)
                            if (hit.ym is VirtualFolderNode)
                                e.DrawString("\uE713", Palette.FontCustomizeGlyph, Palette.GlyphBrush, Offset.Bounds.Right - size_customize - scrollBarWidth, title_position.Y);
                }
                else if (k == DB.DBInstance.Executor.RootFolder)
                {
                    // The root folder shows its glyph only while the cursor is over its own row.
                    if (k == hit.ym)
                        e.DrawString("\uE712", Palette.FontCustomizeGlyph, Palette.GlyphBrush, Offset.Bounds.Right - size_customize - scrollBarWidth, title_position.Y);
                }
                else if ((k as ITreeNodeCustomizable).Customizable)
                    if (k == hit.ym)
                        if (hit is not null)
                            if (hit.ym is Folder)
                                e.DrawString("\uE712", Palette.FontCustomizeGlyph, Palette.GlyphBrush, Offset.Bounds.Right - size_customize - scrollBarWidth, title_position.Y);
            }
        }

        /// <summary>
        /// Draws an Item row: selection, ghost, drop target, spinner, counts, root glyph, label,
        /// expander and icon, in that order so later parts paint on top.
        /// </summary>
        private void Paint_Item(Graphics e, ITreeNode k, TreeNodeDB uTreeNodeDB)
        {
            if (!nodeLayouts.ContainsKey(k))
                return;

            var Offset = nodeLayouts[k];

            // Skips rows outside the visible area; 32 pixels of margin above the top keep a partly
            // scrolled-off row drawn.
            if (Offset.Bounds.Y < -32 || Offset.Bounds.Y > this.Height)
                return;

            // Selected look is suppressed entirely when HideSelection is set.
            bool Item_selected = Enumerable.Contains(selectedNodes, k) && !HideSelection;
            bool drop_target = (object)overlappedDragNode == (object)k;
            var hit = HitTest(this.PointToClient(Cursor.Position));
            var child_text = uTreeNodeDB.GetName();
            var child_h = e.MeasureString(child_text, FontElement).Height;
            // Label is centred on the measured text height; e.g. row height 28 and text 14 give
            // Bounds.Y + 7.
            var child_xy = new PointF(Offset.TextLeft, Convert.ToInt32(Offset.Bounds.Y + (Offset.Bounds.Height - child_h) / 2f));

            // Label width runs to 4 pixels from the right edge; e.g. Width 243 and X 74 give 165.
            var max_w = Convert.ToInt32(this.Width - child_xy.X - 4);

            Rectangle child_r = new Rectangle(0, Offset.Bounds.Y, this.Width, Offset.Bounds.Height);

            e.SmoothingMode = SmoothingMode.HighQuality;
            e.InterpolationMode = InterpolationMode.Default;
            e.TextContrast = 1;

            if (Item_selected)
            {
                // Fill is inset 1 pixel at top and bottom so adjacent selected-looking rows do not
                // merge.
                e.FillRectangle(Palette.SelectionBrush, new Rectangle(child_r.X, child_r.Y + 1, child_r.Width, child_r.Height - 2));

                if (splitter is not null)
                {
                    splitter.SelectionPosition = child_r.Y + 1;
                    splitter.SelectionHeight = child_r.Height;

                    // The splitter is refreshed at once so its marker follows the selection during
                    // this paint.
                    splitter.Refresh();
                }
            }

            //Ghost item image.
            if (newElementNode == k)
            {
                // Sets the alpha scale of the shared colour matrix: alpha 0 gives 1 (opaque), 200
                // gives about 0.22.
                Palette.FadeMatrix[3][3] = 1f - (float)newElementAlpha / 255;

                using (var fadeAttributes = new ImageAttributes())
                {
                    fadeAttributes.SetColorMatrix(new ColorMatrix(Palette.FadeMatrix)
                                                              , ColorMatrixFlag.Default
                                                              , ColorAdjustType.Bitmap);

                    e.DrawImage(newElementImage,
                                new Rectangle(Offset.TextLeft - 5, Offset.Bounds.Y + (Offset.Bounds.Height - newElementImage.Height) / 2, newElementImage.Width, newElementImage.Height),
                                0, 0, newElementImage.Width, newElementImage.Height, GraphicsUnit.Pixel,
                                fadeAttributes);
                };
            }

            if (drop_target)
                e.FillRectangle(Palette.DropTargetBrush, child_r);

            // Frame index falls back to 0 when processFrame is beyond the available images.
            if (processingNodes.Contains(k))
                e.DrawImage(Palette.ProcessImages[processFrame < Palette.ProcessImages.Length ? processFrame : 0], 5, Offset.Bounds.Y + 3);

            // Counts are shown when numbering is on, and for duplicate nodes regardless of the
            // setting.
            if (Show_Numbers || k is TreeNodeBase && (k as TreeNodeBase).Tag is Calretec.Models.Node_Duplicates)
            {
                uCoreServices.TreeNodeNumber numbers = null;

                // Items whose Tag provides a count use the per-album file count when present, else
                // a database query whose failure leaves no number.
                if (k is TreeNodeBase && (k as TreeNodeBase).Tag is ITreeNodeItemsCount)
                {
                    if ((k as TreeNodeBase).Tag is IThumbObject && filesInGroups.ContainsKey(((k as TreeNodeBase).Tag as IThumbObject).ObjID))
                        numbers = new uCoreServices.TreeNodeNumber { Count = filesInGroups[((k as TreeNodeBase).Tag as IThumbObject).ObjID].Count };
                    else
                        try
                        {
                            numbers = DB.DBInstance.Executor.GetTreeNodeNumber((k as TreeNodeBase).Tag as ITreeNodeItemsCount);
                        }
                        catch { }
                }
                else if (k is TreeNodeBase && (k as TreeNodeBase).Tag is Calretec.Models.Node_Photos)
                    numbers = ((k as TreeNodeBase).Tag as Calretec.Models.Node_Photos).ItemsCount;
                else if (k is TreeNodeBase && (k as TreeNodeBase).Tag is Calretec.Models.Node_Faces)
                    ;
                else if (k is TreeNodeBase && (k as TreeNodeBase).Tag is Calretec.Models.Node_Duplicates)
                    numbers = ((k as TreeNodeBase).Tag as Calretec.Models.Node_Duplicates).ItemsCount;
                else if (k is ITreeNodeItemsCount)
                {
                    if (k is IThumbObject && filesInGroups.ContainsKey((k as IThumbObject).ObjID))
                        numbers = new uCoreServices.TreeNodeNumber { Count = filesInGroups[(k as IThumbObject).ObjID].Count };
                    else
                        try
                        {
                            numbers = DB.DBInstance.Executor.GetTreeNodeNumber(k as ITreeNodeItemsCount);
                        }
                        catch { }
                }

                // Zero counts show nothing.
                if (numbers is not null)
                    if (numbers.Count > 0)
                    {
                        // Groups digits in threes separated by spaces, so 1234567 shows as 1 234
                        // 567.
                        var number_part = numbers.Count.ToString("### ### ### ###");

                        // Text mode appends " (n)" to the label unless the node or number asks for
                        // a badge.
                        if (!Nodes_GraphicNumber.Contains(k) && !numbers.Graphical)
                        {
                            var additional_text = string.Format(" ({0})", number_part);
                            var full_text = child_text + additional_text;

                            var full_size = e.MeasureString(full_text, FontElement);
                            var additional_size = e.MeasureString(additional_text, FontElement);

                            // When the label plus suffix would run past the edge, the suffix is
                            // pinned 8 pixels from the right and the label width shrinks so the
                            // name gets an ellipsis instead.
                            if (child_xy.X + full_size.Width + 8f > this.Width)
                            {
                                max_w -= Convert.ToInt32(additional_size.Width);

                                e.DrawString(additional_text, FontElement, Item_selected ? Palette.SelectedTextBrush : Palette.ItemTextBrush, this.Width - additional_size.Width - 8f, child_xy.Y);
                            }
                            else
                                child_text += string.Format(" ({0})", number_part);
                        }

                        // Badge mode draws a pill at the right of the row instead of text.
                        if (Nodes_GraphicNumber.Contains(k) || numbers.Graphical)
                            PaintBadge(number_part, e, Offset.Bounds.Y);
                    }
            }


            e.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;


            // The root folder shows its glyph at the right edge while the cursor is over it.
            if (k == DB.DBInstance.Executor.RootFolder)
            {
                int scrollBarWidth = (scrollBar is not null ? scrollBar.Visible ? scrollBar.Width : 0 : 0);
                int size_customize = FontManager.ScaleInteger(20) + FontManager.ScaleInteger(8);

                if (k == hit.ym)
                    e.DrawString("\uE712", Palette.FontCustomizeGlyph, Palette.GlyphBrush, Offset.Bounds.Right - size_customize - scrollBarWidth, child_xy.Y);
            }

            using (StringFormat labelFormat = new StringFormat())
            {
                // Ellipsis trimming shortens the label inside the max_w rectangle.
                labelFormat.Trimming = StringTrimming.EllipsisPath;

                RectangleF child_label_r = new RectangleF(child_xy.X, child_xy.Y, max_w, child_h);

                e.TextContrast = 1;
                e.DrawString(child_text, FontElement, Item_selected || drop_target ? Palette.SelectedTextBrush : Palette.ItemTextBrush, child_label_r, labelFormat);
            }

            var children = uTreeNodeDB.GetNodes();

            // Expander glyph sits 14 scaled pixels left of the indent and reflects the stored
            // Expanded flag; leaves get none.
            if (children is not null && children.Count > 0)
                if (nodeLayouts[k].Expanded)
                    e.DrawString("\uE971", Palette.FontExpanderGlyph, Item_selected ? Palette.SelectedGlyphBrush : Palette.GlyphBrush, new Point(Offset.Left - FontManager.ScaleInteger(14), child_r.Y + (child_r.Height - Palette.FontExpanderGlyph.Height) / 2));
                else
                    e.DrawString("\uE972", Palette.FontExpanderGlyph, Item_selected ? Palette.SelectedGlyphBrush : Palette.GlyphBrush, new Point(Offset.Left - FontManager.ScaleInteger(14), child_r.Y + (child_r.Height - Palette.FontExpanderGlyph.Height) / 2));

            Image icon = null;

            // Because && binds tighter than ||, the cover setting is checked only for the program
            // timeline title; month and year items always ask for a cover.
            if (uTreeNodeDB.CollectionType == CollectionType.FolderTimelineMonth || uTreeNodeDB.CollectionType == CollectionType.FolderTimelineYear || uTreeNodeDB.CollectionType == CollectionType.PROGRAM_TIMELINE_TITLE && ProjectSettings.TreePanel.FoldersCover != Tree_FoldersCover.Nothing)
            {
                icon = OnAlbumMiniCoverRequested(k);

                if (icon is not null)
                {
                    var icon_font_size = FontManager.ScaleInteger(21);

                    Size icon_font_rect = new Size(icon_font_size, icon_font_size);
                    Point icon_font_parameters = new Point(Offset.Left - 4, Offset.Bounds.Y + (Offset.Bounds.Height - icon_font_rect.Height) / 2);

                    e.DrawImage(icon, new Rectangle(icon_font_parameters, icon_font_rect), 0, 0, icon.Width, icon.Height, GraphicsUnit.Pixel);
                    // A cover replaces the normal icon, so the method ends here.
                    return;
                }
            }

            int icon_x_shift = 0;
            pj fontIcon = null;
            // A font icon registered for the collection type takes precedence over image icons.
            global::fi.beh.TryGetValue(uTreeNodeDB.GetCollectionType(), out fontIcon);
            if (fontIcon == null)
            {
                if (icon == null)
                {
                    // Without a font icon, the image comes from the selected or normal icon map
                    // keyed by the same collection type.
                    icon = Item_selected ? global::fi.bev().bew()[uTreeNodeDB.GetCollectionType()] : global::fi.bev().ija()[uTreeNodeDB.GetCollectionType()];

                    // Large rows pull image icons 8 pixels left; font icons are pulled 4.
                    if (itemHeight > 32)
                        icon_x_shift = -8;
                }
            }
            else
                icon_x_shift = -4;

            // Image icons keep their own height; with no image the row height is used.
            var icon_size = icon?.Height ?? itemHeight;

            if (fontIcon != null)
                icon_size = Palette.her(fontIcon).Height;

            var icon_rect = new Size(icon_size, icon_size);
            var icon_params = new Point(Offset.Left + 5 + icon_x_shift, Offset.Bounds.Y + (Offset.Bounds.Height - icon_rect.Height) / 2);

            if (fontIcon != null)
            {
                // Font icons are centred on the label's line rather than on the row.
                icon_params = new Point(Offset.Left + 5 + icon_x_shift, Convert.ToInt32(child_xy.Y + (child_h - icon_rect.Height) / 2f) - 1);
                e.DrawString(fontIcon.die, Palette.her(fontIcon), Item_selected ? Palette.SelectedTextBrush : Palette.ItemTextBrush, icon_params);

                return;
            }

            e.DrawImage(icon, new Rectangle(icon_params, icon_rect), 0, 0, icon.Width, icon.Height, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Draws a count badge right-aligned in a row starting at the given top.
        /// </summary>
        private void PaintBadge(string number, Graphics g, int top)
        {
            int badgeHeight;
            int margin = FontManager.ScaleInteger(8);
            int
                badgeWidth;

            var textSize = g.MeasureString(number, FontBadge);

            // Height adds a quarter margin and width a full margin; e.g. text 20 by 12 at margin 8
            // gives a 28 by 14 badge.
            badgeHeight = Convert.ToInt32(textSize.Height + margin / 4);
            badgeWidth = Convert.ToInt32(textSize.Width + margin);

            int scrollBarWidth = (scrollBar is not null ? scrollBar.Visible ? scrollBar.Width : 0 : 0);

            // Badge ends one margin left of the scroll bar, e.g. 243 - 0 - 28 - 8 = 207.
            float badgeLeft = this.Width - scrollBarWidth - badgeWidth - margin;
            // Corner radii are half the badge height and the badge is centred on itemHeight, not
            // on the row's own bounds.
            GraphicsPath badgePath = global::mo.cuz(new RectangleF(badgeLeft, top + (itemHeight - badgeHeight) / 2, badgeWidth, badgeHeight), badgeHeight / 2, badgeHeight / 2, true, true, true, true);

            // Semi-transparent black, alpha 80, so the row background shows through.
            g.FillPath(new SolidBrush(Color.FromArgb(80, Color.Black)), badgePath);
            g.DrawString(number, FontBadge, Palette.BadgeTextBrush, badgeLeft + Convert.ToInt32((badgeWidth - textSize.Width) / 2f),
                            top + (itemHeight - textSize.Height) / 2f);
            badgePath.Dispose();
        }

        /// <summary>
        /// Delegates to HitTest, which uses the bounds from the last layout pass.
        /// </summary>
        public ITreeNode GetNodeAt(Point location)
        {
            return HitTest(location).yq();
        }

        /// <summary>
        /// Recalculates layout and syncs the optional scroll bar with the content height, resetting
        /// the shift when nothing needs scrolling.
        /// </summary>
        private void UpdateScrollBar()
        {
            CalculateLayout();

            var total_Height = GetTotalHeight();

            if (scrollBar is not null)
            {
                // Content shorter than the control hides the bar and scrolls back to the top.
                if (total_Height < this.Height)
                {
                    scrollBar.Visible = false;

                    viewShift = 0;
                }
                else
                {
                    scrollBar.Visible = true;
                    scrollBar.TotalSize = total_Height;
                    scrollBar.ViewSize = this.Height;
                    scrollBar.Value = viewShift;
                }
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateScrollBar();
        }

        /// <summary>
        /// Changes the stored flag only for nodes already laid out, but refreshes the scroll bar in
        /// every case.
        /// </summary>
        public void ExpandCollapsNode(ITreeNode node, bool expanded)
        {
            if (nodeLayouts.ContainsKey(node))
            {
                nodeLayouts[node].Expanded = expanded;

                CalculateLayout();
            }

            UpdateScrollBar();
        }

        /// <summary>
        /// Includes expanded nodes whose rows are currently hidden under a collapsed parent.
        /// </summary>
        internal List<ITreeNode> GetExpandedNodes()
        {
            return nodeLayouts.Where(_ => _.Value.Expanded).Select(_ => _.Key).ToList();
        }

        public void ExpandNode(ITreeNode node)
        {
            ExpandCollapsNode(node, true);
        }

        public void CollapseNode(ITreeNode node)
        {
            ExpandCollapsNode(node, false);
        }

        /// <summary>
        /// Only nodes with a layout entry can be renamed, because the edit box is placed from their
        /// bounds.
        /// </summary>
        public void RenameNode(ITreeNode node)
        {
            if (nodeLayouts.ContainsKey(node))
                BeginRename(node);
        }

        /// <summary>
        /// Overlays an edit box on the node's label and switches the control into renaming until
        /// ApplyRename or CancelRename runs.
        /// </summary>
        private void BeginRename(ITreeNode node)
        {
            var bounds = nodeLayouts[node].Bounds;

            // Box spans from the label to 18 pixels short of the right edge; e.g. width 243 and
            // TextLeft 74 give 151.
            ucFramedTextBox uc = new ucFramedTextBox
            {
                BackColor = Palette.RenameFrameColor,
                Location = new Point(nodeLayouts[node].TextLeft - 1, bounds.Top + 3),
                Size = new Size(bounds.Width - nodeLayouts[node].TextLeft - 18, Convert.ToInt32(bounds.Height - 4)),
            };

            uc.TextBoxControl.BackColor = Palette.BackgroundColor;
            uc.TextBoxControl.Font = FontElement;
            uc.TextBoxControl.ForeColor = Palette.RenameTextColor;
            uc.TextBoxControl.TextAlign = HorizontalAlignment.Left;
            uc.TextBoxControl.Text = DB.DBInstance.Executor.GetTreeNode(node).GetName();
            uc.TextBoxControl.SelectAll();
            uc.Parent = this;
            uc.TextBoxControl.Focus();

            // Enter and Escape end the edit; losing focus commits it.
            uc.TextBoxControl.KeyDown += new KeyEventHandler(RenameTextBox_KeyDown);
            uc.TextBoxControl.LostFocus += RenameTextBox_LostFocus;

            renameTextBox = uc;
            renamingNode = node;
            // While Renaming, mouse moves are ignored and the next mouse down commits the edit.
            currentAction = TreeMouseAction.Renaming;

            // Scrolling is disabled so rows cannot move away from the fixed edit box.
            verticalScrollBar.Enabled = false;
        }

        /// <summary>
        /// Commits only while still renaming; both ApplyRename and CancelRename clear the action
        /// before detaching the box, so focus loss during detaching does nothing.
        /// </summary>
        private void RenameTextBox_LostFocus(object sender, EventArgs e)
        {
            if (currentAction == TreeMouseAction.Renaming)
                ApplyRename();
        }

        /// <summary>
        /// Escape discards the edit and Enter commits it.
        /// </summary>
        private void RenameTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                CancelRename();

            if (e.KeyCode == Keys.Enter)
                ApplyRename();
        }

        /// <summary>
        /// Removes the box and restores focus and scrolling without asking subscribers.
        /// </summary>
        private void CancelRename()
        {
            currentAction = TreeMouseAction.NoAction;
            renameTextBox.Parent = null;
            renameTextBox = null;

            renamingNode = null;

            this.Focus();
            verticalScrollBar.Enabled = true;
        }

        /// <summary>
        /// Removes the box, passes the trimmed name to OnRenameNodeRequested and either reopens the
        /// edit or restores normal state.
        /// </summary>
        private void ApplyRename()
        {
            string newName = renameTextBox.TextBoxControl.Text.Trim();

            // Clearing the action before the box is detached stops the LostFocus handler from
            // applying the rename a second time.
            currentAction = TreeMouseAction.NoAction;
            renameTextBox.Parent = null;
            renameTextBox = null;

            bool renameAgain = false;

            // With no subscriber the edit ends and nothing is renamed by this control.
            if (OnRenameNodeRequested != null)
                renameAgain = OnRenameNodeRequested(renamingNode, newName);

            // A true result reopens the edit box on the same node, which keeps renamingNode set.
            if (renameAgain)
                BeginRename(renamingNode);
            else
            {
                renamingNode = null;

                this.Focus();
                Refresh();
                verticalScrollBar.Enabled = true;
            }
        }

        /// <summary>
        /// Lets callers commit a pending edit; it does nothing unless a rename is in progress.
        /// </summary>
        public void CompleteRename()
        {
            if (currentAction == TreeMouseAction.Renaming)
                ApplyRename();
        }

        /// <summary>
        /// Recalculates the scroll bar as well, since layout depends on the current state.
        /// </summary>
        public void Selection_Clear()
        {
            selectedNodes.Clear();

            UpdateScrollBar();
            this.Refresh();
        }

        /// <summary>
        /// Selects exactly one node, expands its ancestors and scrolls it into view; throws
        /// ArgumentException if the node is not in the current tree.
        /// </summary>
        public void Selection_SetByNode(ITreeNode node)
        {
            BuildParentMap();

            if (!parentMap.ContainsKey(node))
                throw new ArgumentException(global::jx.byw(-1980249645));

            selectedNodes.Clear();
            selectedNodes.Add(node);

            EnsureNodeVisible(selectedNodes[0]);

            UpdateScrollBar();
        }

        /// <summary>
        /// Depth-first, pre-order search for the first node whose stored object equals tag; returns
        /// null if none matches.
        /// </summary>
        internal ITreeNode FindNodeByTag(ITreeNode node, object tag)
        {
            ITreeNode found;
            if (DB.DBInstance.Executor.GetTreeNode(node).GetObject() == tag)
                return node;

            foreach (ITreeNode child in DB.DBInstance.Executor.GetTreeNode(node).GetNodes().ToList())
            {
                found = FindNodeByTag(child, tag);

                if (found is null)
                    continue;

                return found;
            }

            return null;
        }

        /// <summary>
        /// Recomputes layout after tree contents change, without repainting.
        /// </summary>
        public void RefreshDataSource()
        {
            CalculateLayout();
        }

        /// <summary>
        /// Selects the first node carrying the tag; an unknown tag or missing data source leaves
        /// the selection unchanged.
        /// </summary>
        public void Selection_SetByTag(object tag)
        {
            if (dataSource is not null)
            {
                var found = FindNodeByTag(dataSource, tag);

                if (found is not null)
                {
                    selectedNodes.Clear();
                    selectedNodes.Add(found);

                    EnsureNodeVisible(selectedNodes[0]);

                    UpdateScrollBar();
                }
            }
        }

        /// <summary>
        /// Expands every ancestor of the node and scrolls down when it sits too close to the
        /// bottom.
        /// </summary>
        private void EnsureNodeVisible(ITreeNode node)
        {
            BuildParentMap();

            if (parentMap == null || !parentMap.ContainsKey(node))
                return;

            var parent = parentMap[node];
            // Walks up through the map; the data source itself is not a key, so the walk ends
            // there.
            while (parent != null)
            {
                if (nodeLayouts.ContainsKey(parent))
                    nodeLayouts[parent].Expanded = true;

                parent = parentMap.ContainsKey(parent) ? parentMap[parent] : null;
            }

            CalculateLayout();

            // Scrolls until there is room for two rows below the node's top; e.g. Height 300, Y
            // 310, row 28 gives 310 + 56 > 300, so the shift grows by 66.
            if (nodeLayouts.ContainsKey(node) && (nodeLayouts[node].Bounds.Y + (nodeLayouts[node].Bounds.Height * 2) > this.Height))
                SetViewShift(ViewShift + (nodeLayouts[node].Bounds.Y - this.Height + nodeLayouts[node].Bounds.Height * 2));
        }

        /// <summary>
        /// Rebuilds the child-to-parent map from scratch, with top-level nodes mapped to the data
        /// source.
        /// </summary>
        private void BuildParentMap()
        {
            parentMap = new Dictionary<ITreeNode, ITreeNode>();

            TreeNodeDB root = DB.DBInstance.Executor.GetTreeNode(dataSource);
            for (int i = 0; i < root.Nodes.Count; i++)
                AddToParentMap(root.Nodes[i], dataSource);
        }

        private void AddToParentMap(ITreeNode node, ITreeNode parent)
        {
            // A node reached twice is logged and its subtree skipped, so the first parent found
            // wins.
            if (parentMap.ContainsKey(node))
            {
                TreeNodeDB duplicate = DB.DBInstance.Executor.GetTreeNode(node);
                uCoreServices.Logger.Logger.Append($"error on scanf {duplicate.GetName()}/{duplicate.GetNodeKind()}/{duplicate.CollectionType}");
                return;
            }

            parentMap.Add(node, parent);

            TreeNodeDB treeNode = DB.DBInstance.Executor.GetTreeNode(node);
            for (int i = 0; i < treeNode.Nodes.Count; i++)
            {
                // Null children stop the build with ArgumentNullException.
                if (treeNode.Nodes[i] is null)
                    throw new ArgumentNullException();

                AddToParentMap(treeNode.Nodes[i], node);
            }
        }

        /// <summary>
        /// One-shot step of the ghost fade: switches the timer off and lowers the ghost to about
        /// 22% opacity for the next paint.
        /// </summary>
        private void FadeTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            fadeTimer.Enabled = false;

            newElementAlpha = 200;
        }

        /// <summary>
        /// Marks a node as newly added: makes it visible, then paints an opaque ghost image on its
        /// row that the fade timer later dims; null clears the ghost.
        /// </summary>
        public void Set_NewElement(ITreeNode node)
        {
            var new_node = node;

            if (new_node is null)
            {
                newElementNode = null;
                return;
            }

            // Painting once here lays out and loads counts so the node's bounds exist before the
            // lookup below.
            CalculateLayout();

            using (var graphics = CreateGraphics())
            {
                OnPaint(new PaintEventArgs(graphics, ClientRectangle));
            }

            BuildParentMap();

            // Throws ArgumentException when the node is not in the current tree.
            if (!parentMap.ContainsKey(new_node))
                throw new ArgumentException(global::jx.byw(-1980249645));

            EnsureNodeVisible(new_node);

            NodeLayout new_layout;
            // Drive nodes are matched by Path among the laid-out nodes, so another instance of the
            // same drive supplies the row; no match leaves the ghost unset.
            if (new_node is Calretec.UI.DriveNode)
            {
                var x = nodeLayouts.Keys.Where(_ => _ is Calretec.UI.DriveNode).FirstOrDefault(_ => (_ as Calretec.UI.DriveNode).Path == (new_node as Calretec.UI.DriveNode).Path);
                if (x == null)
                    return;

                new_layout = nodeLayouts[x];
            }
            else
                new_layout = nodeLayouts[new_node];

            // Ghost width is the space right of the label less 8, at least 32; e.g. Width 243 and
            // TextLeft 74 give 161.
            newElementImage = Palette.her(Math.Max(32, Width - new_layout.TextLeft - 8));

            newElementNode = new_node;

            // Alpha 0 makes the ghost start fully opaque.
            newElementAlpha = 0;

            fadeTimer.Enabled = true;

            Refresh();
        }

        /// <summary>
        /// Applies magnification level val, which indexes both font size tables, so only 0 to 3 are
        /// valid; other values make the array lookup throw.
        /// </summary>
        public void SetFontMagnification(int val)
        {
            FontElement = FontManager.GetFont(FontManager.DPIScaleFactor > 1 ? FontFamilies.LucidaSans : FontFamilies.LucidaSans, (float)Palette.FontSizes[val],
                                                                                                        FontStyle.Regular,
                                                                                                        FontScale.NoScale);
            FontSection = FontManager.GetFont(FontManager.DPIScaleFactor > 1 ? FontFamilies.LucidaSans : FontFamilies.LucidaSans, (float)Palette.FontSizesLarge[val],
                                                                                                        FontStyle.Regular,
                                                                                                        FontScale.NoScale);

            // Row height and text scale grow with the level; e.g. level 2 gives 11pt items, 12pt
            // titles, 32 scaled pixels per row and a 1.2 text factor.
            switch (val)
            {
                case 0:
                    itemHeight = FontManager.ScaleInteger(28);
                    textScale = FontManager.DPIScaleFactor * 1f;
                    break;

                case 1:
                    itemHeight = FontManager.ScaleInteger(30);
                    textScale = FontManager.DPIScaleFactor * 1.1f;
                    break;

                case 2:
                    itemHeight = FontManager.ScaleInteger(32);
                    textScale = FontManager.DPIScaleFactor * 1.2f;
                    break;

                case 3:
                    itemHeight = FontManager.ScaleInteger(34);
                    textScale = FontManager.DPIScaleFactor * 1.5f;
                    break;
            }

            this.Refresh();
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            OnAddButtonClick?.Invoke(this, null);
        }

        /// <summary>
        /// Layout choices save the setting and notify subscribers; cover choices only save the
        /// setting, which Paint_Item reads on the next paint.
        /// </summary>
        private void ViewMenuItem_Click(object sender, EventArgs e)
        {
            if (sender == menuLayoutList)
            {
                ProjectSettings.TreePanel.LayoutNested = false;
                OnFoldersLayoutChange?.Invoke(null, null);
            }
            else if (sender == menuLayoutTree)
            {
                ProjectSettings.TreePanel.LayoutNested = true;
                OnFoldersLayoutChange?.Invoke(null, null);
            }
            else if (sender == menuCoverNothing)
                ProjectSettings.TreePanel.FoldersCover = Tree_FoldersCover.Nothing;

            else if (sender == menuCoverProgram)
                ProjectSettings.TreePanel.FoldersCover = Tree_FoldersCover.FirstProgram;

            else if (sender == menuCoverFirstImage)
                ProjectSettings.TreePanel.FoldersCover = Tree_FoldersCover.FirstImage;

            Refresh();
        }

        /// <summary>
        /// Each add-menu entry forwards its Node_Add value as int with a null sender.
        /// </summary>
        private void NewSmartAlbum_Click(object sender, EventArgs e)
        {
            OnAddItemButtonClick?.Invoke(null, (int)Calretec.Models.Node_Add.NewAlbum);
        }

        private void NewSmartFolder_Click(object sender, EventArgs e)
        {
            OnAddItemButtonClick?.Invoke(null, (int)Calretec.Models.Node_Add.NewFolder);
        }

        private void NewSmartBoard_Click(object sender, EventArgs e)
        {
            OnAddItemButtonClick?.Invoke(null, (int)Calretec.Models.Node_Add.NewBoard);
        }

        private void NewLibrary_Click(object sender, EventArgs e)
        {
            OnAddItemButtonClick?.Invoke(null, (int)Calretec.Models.Node_Add.NewLiveCollection);
        }

        /// <summary>
        /// Album sorting only stores the setting and repaints.
        /// </summary>
        private void SortAlbumsByName_Click(object sender, EventArgs e)
        {
            ProjectSettings.TreePanel.AlbumsSort = Tree_SortAlbums.ByName;
            Refresh();
        }

        private void SortAlbumsOldest_Click(object sender, EventArgs e)
        {
            ProjectSettings.TreePanel.AlbumsSort = Tree_SortAlbums.ByOldest;
            Refresh();
        }

        private void SortAlbumsNewest_Click(object sender, EventArgs e)
        {
            ProjectSettings.TreePanel.AlbumsSort = Tree_SortAlbums.ByNewest;
            Refresh();
        }

        private void SortFoldersByName_Click(object sender, EventArgs e)
        {
            ProjectSettings.TreePanel.FoldersSort = Tree_SortAlbums.ByName;
            // Folder sorting also rebuilds the folders tree so the new order shows up in the data.
            DB.DBInstance.ExecCommand(new uStorage.Command.RebuildFoldersTree(true, ProjectSettings.TreePanel.LayoutNested));
            Refresh();
        }

        private void SortFoldersNewest_Click(object sender, EventArgs e)
        {
            ProjectSettings.TreePanel.FoldersSort = Tree_SortAlbums.ByNewest;
            DB.DBInstance.ExecCommand(new uStorage.Command.RebuildFoldersTree(true, ProjectSettings.TreePanel.LayoutNested));
            Refresh();
        }

        private void SortFoldersOldest_Click(object sender, EventArgs e)
        {
            ProjectSettings.TreePanel.FoldersSort = Tree_SortAlbums.ByOldest;
            DB.DBInstance.ExecCommand(new uStorage.Command.RebuildFoldersTree(true, ProjectSettings.TreePanel.LayoutNested));
            Refresh();
        }

        private void SortFoldersRecent_Click(object sender, EventArgs e)
        {
            ProjectSettings.TreePanel.FoldersSort = Tree_SortAlbums.ByMostRecentlyUsed;
            DB.DBInstance.ExecCommand(new uStorage.Command.RebuildFoldersTree(true, ProjectSettings.TreePanel.LayoutNested));
            Refresh();
        }

        /// <summary>
        /// Disposes the designer container that owns the context menus.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the scroll bar and the view and add context menus and wires their click handlers;
        /// texts of the sort entries and the add entries are replaced when the menus are shown.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            verticalScrollBar = new WVScrollBar();
            contextMenuView = new ContextMenuStrip(components);
            menuFoldersLayoutTitle = new ToolStripMenuItem();
            menuLayoutList = new ToolStripMenuItem();
            menuLayoutTree = new ToolStripMenuItem();
            viewSeparator1 = new ToolStripSeparator();
            menuCoverTitle = new ToolStripMenuItem();
            menuCoverNothing = new ToolStripMenuItem();
            menuCoverProgram = new ToolStripMenuItem();
            menuCoverFirstImage = new ToolStripMenuItem();
            contextMenuAdd = new ContextMenuStrip(components);
            menuNewSmartAlbum = new ToolStripMenuItem();
            menuNewSmartFolder = new ToolStripMenuItem();
            menuNewSmartBoard = new ToolStripMenuItem();
            menuNewLibrary = new ToolStripMenuItem();
            addSeparator = new ToolStripSeparator();
            menuSortAlbums = new ToolStripMenuItem();
            menuSortAlbumsByName = new ToolStripMenuItem();
            menuSortAlbumsOldest = new ToolStripMenuItem();
            menuSortAlbumsNewest = new ToolStripMenuItem();
            viewSeparator2 = new ToolStripSeparator();
            menuSortFolders = new ToolStripMenuItem();
            menuSortFoldersByName = new ToolStripMenuItem();
            menuSortFoldersNewest = new ToolStripMenuItem();
            menuSortFoldersOldest = new ToolStripMenuItem();
            menuSortFoldersRecent = new ToolStripMenuItem();
            contextMenuView.SuspendLayout();
            contextMenuAdd.SuspendLayout();
            SuspendLayout();
            // 
            // verticalScrollBar
            // 
            verticalScrollBar.AllowDrop = true;
            verticalScrollBar.Dock = DockStyle.Right;
            verticalScrollBar.Location = new Point(227, 0);
            verticalScrollBar.Name = "verticalScrollBar";
            verticalScrollBar.Size = new Size(16, 298);
            verticalScrollBar.TabIndex = 33;
            verticalScrollBar.TabStop = false;
            verticalScrollBar.TotalSize = 10;
            verticalScrollBar.Value = 0;
            verticalScrollBar.ViewSize = 1;
            // 
            // contextMenuView
            // 
            contextMenuView.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
            contextMenuView.Items.AddRange(new ToolStripItem[] { menuFoldersLayoutTitle, menuLayoutList, menuLayoutTree, viewSeparator1, menuCoverTitle, menuCoverNothing, menuCoverProgram, menuCoverFirstImage, viewSeparator2, menuSortFolders });
            contextMenuView.Name = "_contextMenuVeiw";
            contextMenuView.Size = new Size(181, 214);
            // 
            // menuFoldersLayoutTitle
            // 
            menuFoldersLayoutTitle.Enabled = false;
            menuFoldersLayoutTitle.Name = "menuFoldersLayoutTitle";
            menuFoldersLayoutTitle.Size = new Size(163, 22);
            menuFoldersLayoutTitle.Text = "Sort Folders";
            // 
            // menuLayoutList
            // 
            menuLayoutList.Image = global::jn.bxg();
            menuLayoutList.Name = "menuLayoutList";
            menuLayoutList.Size = new Size(163, 22);
            menuLayoutList.Text = "List";
            menuLayoutList.Click += ViewMenuItem_Click;
            // 
            // menuLayoutTree
            // 
            menuLayoutTree.Image = global::jn.bxd();
            menuLayoutTree.Name = "menuLayoutTree";
            menuLayoutTree.Size = new Size(163, 22);
            menuLayoutTree.Text = "Tree";
            menuLayoutTree.Click += ViewMenuItem_Click;
            // 
            // viewSeparator1
            // 
            viewSeparator1.Name = "viewSeparator1";
            viewSeparator1.Size = new Size(160, 6);
            // 
            // menuCoverTitle
            // 
            menuCoverTitle.Enabled = false;
            menuCoverTitle.Name = "menuCoverTitle";
            menuCoverTitle.Size = new Size(163, 22);
            menuCoverTitle.Text = "Sort Albums";
            // 
            // menuCoverNothing
            // 
            menuCoverNothing.Image = global::jn.bxc();
            menuCoverNothing.Name = "menuCoverNothing";
            menuCoverNothing.Size = new Size(163, 22);
            menuCoverNothing.Text = "No Cover (text only)";
            menuCoverNothing.Click += ViewMenuItem_Click;
            // 
            // menuCoverProgram
            // 
            menuCoverProgram.Image = global::jn.bxf();
            menuCoverProgram.Name = "menuCoverProgram";
            menuCoverProgram.Size = new Size(163, 22);
            menuCoverProgram.Text = "Program Icon";
            menuCoverProgram.Click += ViewMenuItem_Click;
            // 
            // menuCoverFirstImage
            // 
            menuCoverFirstImage.Image = global::jn.bxe();
            menuCoverFirstImage.Name = "menuCoverFirstImage";
            menuCoverFirstImage.Size = new Size(163, 22);
            menuCoverFirstImage.Text = "First Image";
            menuCoverFirstImage.Click += ViewMenuItem_Click;
            // 
            // contextMenuAdd
            // 
            contextMenuAdd.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
            contextMenuAdd.Items.AddRange(new ToolStripItem[] { menuNewSmartAlbum, menuNewSmartFolder, menuNewSmartBoard, menuNewLibrary, addSeparator, menuSortAlbums });
            contextMenuAdd.Name = "contextMenuAdd";
            contextMenuAdd.Size = new Size(191, 120);
            // 
            // menuNewSmartAlbum
            // 
            menuNewSmartAlbum.Name = "menuNewSmartAlbum";
            menuNewSmartAlbum.Size = new Size(190, 22);
            menuNewSmartAlbum.Text = "New Smart Album";
            menuNewSmartAlbum.Click += NewSmartAlbum_Click;
            // 
            // menuNewSmartFolder
            // 
            menuNewSmartFolder.Name = "menuNewSmartFolder";
            menuNewSmartFolder.Size = new Size(190, 22);
            menuNewSmartFolder.Text = "New Smart Folder";
            menuNewSmartFolder.Click += NewSmartFolder_Click;
            // 
            // menuNewSmartBoard
            // 
            menuNewSmartBoard.Name = "menuNewSmartBoard";
            menuNewSmartBoard.Size = new Size(190, 22);
            menuNewSmartBoard.Text = "New Smart Board";
            menuNewSmartBoard.Click += NewSmartBoard_Click;
            // 
            // menuNewLibrary
            // 
            menuNewLibrary.Name = "menuNewLibrary";
            menuNewLibrary.Size = new Size(190, 22);
            menuNewLibrary.Text = "New Dynamic Library";
            menuNewLibrary.Click += NewLibrary_Click;
            // 
            // addSeparator
            // 
            addSeparator.Name = "addSeparator";
            addSeparator.Size = new Size(187, 6);
            // 
            // menuSortAlbums
            // 
            menuSortAlbums.DropDownItems.AddRange(new ToolStripItem[] { menuSortAlbumsByName, menuSortAlbumsOldest, menuSortAlbumsNewest });
            menuSortAlbums.Name = "menuSortAlbums";
            menuSortAlbums.Size = new Size(190, 22);
            menuSortAlbums.Text = "Sort Albums/Boards/Folders";
            // 
            // menuSortAlbumsByName
            // 
            menuSortAlbumsByName.Name = "menuSortAlbumsByName";
            menuSortAlbumsByName.Size = new Size(180, 22);
            menuSortAlbumsByName.Text = "By Name";
            menuSortAlbumsByName.Click += SortAlbumsByName_Click;
            // 
            // menuSortAlbumsOldest
            // 
            menuSortAlbumsOldest.Name = "menuSortAlbumsOldest";
            menuSortAlbumsOldest.Size = new Size(180, 22);
            menuSortAlbumsOldest.Text = "Oldest";
            menuSortAlbumsOldest.Click += SortAlbumsOldest_Click;
            // 
            // menuSortAlbumsNewest
            // 
            menuSortAlbumsNewest.Name = "menuSortAlbumsNewest";
            menuSortAlbumsNewest.Size = new Size(180, 22);
            menuSortAlbumsNewest.Text = "Newest";
            menuSortAlbumsNewest.Click += SortAlbumsNewest_Click;
            // 
            // viewSeparator2
            // 
            viewSeparator2.Name = "viewSeparator2";
            viewSeparator2.Size = new Size(160, 6);
            // 
            // menuSortFolders
            // 
            menuSortFolders.DropDownItems.AddRange(new ToolStripItem[] { menuSortFoldersByName, menuSortFoldersNewest, menuSortFoldersOldest, menuSortFoldersRecent });
            menuSortFolders.Name = "menuSortFolders";
            menuSortFolders.Size = new Size(180, 22);
            menuSortFolders.Text = "Sort Folders";
            // 
            // menuSortFoldersByName
            // 
            menuSortFoldersByName.Name = "menuSortFoldersByName";
            menuSortFoldersByName.Size = new Size(216, 22);
            menuSortFoldersByName.Text = "By Name";
            menuSortFoldersByName.Click += SortFoldersByName_Click;
            // 
            // menuSortFoldersNewest
            // 
            menuSortFoldersNewest.Name = "menuSortFoldersNewest";
            menuSortFoldersNewest.Size = new Size(216, 22);
            menuSortFoldersNewest.Text = "Newest";
            menuSortFoldersNewest.Click += SortFoldersNewest_Click;
            // 
            // menuSortFoldersOldest
            // 
            menuSortFoldersOldest.Name = "menuSortFoldersOldest";
            menuSortFoldersOldest.Size = new Size(216, 22);
            menuSortFoldersOldest.Text = "Oldest";
            menuSortFoldersOldest.Click += SortFoldersOldest_Click;
            // 
            // menuSortFoldersRecent
            // 
            menuSortFoldersRecent.Name = "menuSortFoldersRecent";
            menuSortFoldersRecent.Size = new Size(216, 22);
            menuSortFoldersRecent.Text = "Most Recent Changed";
            menuSortFoldersRecent.Click += SortFoldersRecent_Click;
            // 
            // uTreeView2
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(verticalScrollBar);
            Name = "uTreeView2";
            Size = new Size(243, 298);
            contextMenuView.ResumeLayout(false);
            contextMenuAdd.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Builds a small caption image of the node name and runs a modal drag with the node as
        /// data.
        /// </summary>
        private void StartDrag(ITreeNode node)
        {
            if (node is null)
                return;

            TreeNodeDB uTreeNodeDB;
            SizeF textSize;

            // The image is 20 pixels high and at most 255 wide.
            var dragImage = new Bitmap(Math.Min(this.Width, 255), 20);

            using (Graphics g = Graphics.FromImage(dragImage))
            {
                // Copy mode makes Clear replace pixels; the switch back to SourceOver lets text
                // blend onto that background.
                g.CompositingMode = CompositingMode.SourceCopy;
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.TextContrast = 0;
                g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                g.Clear(Color.WhiteSmoke);

                g.CompositingMode = CompositingMode.SourceOver;

                g.DrawRectangle(new Pen(Color.DimGray), new Rectangle(0, 0, dragImage.Width - 1, 19));

                uTreeNodeDB = DB.DBInstance.Executor.GetTreeNode(node);
                textSize = g.MeasureString(uTreeNodeDB.GetName(), FontElement);

                g.DrawString(uTreeNodeDB.GetName(), FontElement, Brushes.Black, (dragImage.Width - textSize.Width) / 2f, (20f - textSize.Height) / 2f + 2f);
            }

            dragImageList.Images.Clear();
            dragImageList.ImageSize = new Size(dragImage.Width, dragImage.Height);
            dragImageList.Images.Add(dragImage);

            // The drag only starts when the image list accepts the image.
            if (DragHelper.ImageList_BeginDrag(dragImageList.Handle, 0, 0, 0))
            {
                OnDragStart?.Invoke(this, System.EventArgs.Empty);
                // DoDragDrop blocks until the drop ends, so the steps below run after the drag is
                // over.
                DoDragDrop(node, DragDropEffects.Copy);
                DragHelper.ImageList_EndDrag();
                currentAction = TreeMouseAction.NoAction;
                // The button release is consumed by the drag loop, so mouse state is reset here.
                mouseIsDown = false;
                OnDragFinish?.Invoke(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Starts a one-second, one-shot expand timer unless one is already pending.
        /// </summary>
        private void StartExpandTimer()
        {
            if (expandTimer == null)
            {
                expandTimer = new System.Timers.Timer(1000);
                expandTimer.AutoReset = false;
                expandTimer.Elapsed += ExpandTimer_Elapsed;
                expandTimer.Start();
            }
        }

        /// <summary>
        /// Repaints and resyncs the scroll bar after a drag-triggered expand.
        /// </summary>
        private void RefreshAfterExpand()
        {
            base.Invalidate(new Rectangle(0, 0, base.Width, base.Height));

            UpdateScrollBar();
            this.Refresh();
        }

        /// <summary>
        /// Runs on the control's thread when the expand timer fires and expands whatever node is
        /// under the drag at that moment.
        /// </summary>
        private void ExpandOverlappedNode()
        {
            expandTimer.Stop();
            // Clearing the field lets the next hovered node start a new timer.
            expandTimer = null;

            if (overlappedDragNode is not null)
            {
                // Drag image is hidden during the repaint so it is not drawn over.
                DragHelper.ImageList_DragShowNolock(false);

                nodeLayouts[overlappedDragNode].Expanded = true;
                EnsureNodeVisible(overlappedDragNode);

                expandRefresh = new Action(RefreshAfterExpand);
                Invoke(expandRefresh);

                DragHelper.ImageList_DragShowNolock(true);
            }
        }

        /// <summary>
        /// Timer callbacks arrive outside the message loop, so the expand is marshalled with
        /// Invoke.
        /// </summary>
        private void ExpandTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            Invoke(new Action(ExpandOverlappedNode));
        }

        /// <summary>
        /// F2 starts renaming the selected Item when subscribers allow it; Delete asks subscribers
        /// to delete the selected Item unless it is a virtual folder or built-in.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            if (e.KeyCode == Keys.F2)
            {
                if (selectedNodes.Count > 0)
                {
                    // Calls OnRenameNodeIsAvailable directly, so F2 on an Item needs a subscriber.
                    if (DB.DBInstance.Executor.GetTreeNode(selectedNodes[0]).GetNodeKind() == uTreeNodeKind.Item)
                        if (OnRenameNodeIsAvailable(selectedNodes[0]))
                        {
                            BeginRename(selectedNodes[0]);
                        }
                    // With a selection, F2 ends key handling even when no rename starts.
                    return;
                }
            }

            if (e.KeyCode == Keys.Delete)
            {
                if (selectedNodes.Count > 0)
                {
                    TreeNodeDB uTreeNodeDB = DB.DBInstance.Executor.GetTreeNode(selectedNodes[0]);
                    if (!(uTreeNodeDB is VirtualFolderNode))
                    {
                        if (uTreeNodeDB.GetNodeKind() == uTreeNodeKind.Item)
                        {
                            // Built-in physical nodes are never offered for deletion.
                            if (!(selectedNodes[0] is DbPhysical) || !((selectedNodes[0] as DbPhysical).BuiltIn))
                                OnDeleteNodeRequested?.Invoke(selectedNodes[0]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the first laid-out row containing the point and flags which zone was hit; returns
        /// a result with no node when nothing is hit.
        /// </summary>
        private NodeBoundsInfo HitTest(Point point)
        {
            var result = new NodeBoundsInfo();
            int scrollBarOffset = (scrollBar is not null ? scrollBar.Visible ? scrollBar.Width : 0 : 0);

            foreach (ITreeNode key in nodeLayouts.Keys)
            {
                // Empty rectangles contain no point, so hidden and zero-height rows are never hit.
                if (nodeLayouts[key].Bounds.Contains(point))
                {
                    result.ym = key;
                    // Left zone: up to 5 pixels past the indent, where the expander glyph sits.
                    result.yn = point.X < nodeLayouts[key].Left + 5;
                    // Set when the point lies within 5 pixels of the row top.
                    result.yo = point.Y < nodeLayouts[key].Bounds.Y + 5;
                    // Right zone: the last 24 scaled pixels before the scroll bar, where the
                    // glyphs are drawn.
                    result.yp = point.X > nodeLayouts[key].Bounds.Right - FontManager.ScaleInteger(24) - scrollBarOffset;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Records press state and arms a drag only when pressing the left button on an already
        /// selected, non-built-in node.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // The press that ends a rename is consumed, so it neither selects nor starts a drag.
            if (currentAction == TreeMouseAction.Renaming)
            {
                currentAction = TreeMouseAction.NoAction;
                ApplyRename();
                return;
            }

            mouseIsDown = true;
            mouseDownLocation = mouseLocation = e.Location;
            mouseButton = e.Button;

            if (mouseButton == MouseButtons.Left)
            {
                var hit = HitTest(mouseLocation);

                if (hit.ym is not null)
                {
                    var readOnly = hit.ym is DbPhysical && (hit.ym as DbPhysical).BuiltIn;

                    // Drag needs the node selected first, so pressing an unselected row only
                    // prepares a normal click.
                    currentAction = selectedNodes.Contains(hit.ym) && !readOnly ? TreeMouseAction.MouseDownY : TreeMouseAction.NoAction;
                }
            }
        }

        /// <summary>
        /// Starts a drag after the armed press moves more than 4 pixels on either axis; otherwise
        /// repaints for hover glyphs.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            mouseLocation = e.Location;

            if (currentAction == TreeMouseAction.Renaming)
                return;

            if (mouseIsDown && mouseButton == MouseButtons.Left)
            {
                // e.g. moving 5 pixels sideways from the press point starts the drag of the node
                // under the press point.
                if (currentAction == TreeMouseAction.MouseDownY)
                    if (Math.Abs(mouseLocation.X - mouseDownLocation.X) > 4 || Math.Abs(mouseLocation.Y - mouseDownLocation.Y) > 4)
                    {
                        StartDrag(HitTest(mouseDownLocation).ym);
                        return;
                    }
            }
            else
            {
                // Folder-type rows repaint immediately so their hover glyph tracks the cursor;
                // other rows only invalidate.
                var hit = HitTest(this.PointToClient(Cursor.Position));
                if (hit is not null)
                {
                    if (hit.ym is VirtualFolderNode || hit.ym is Folder)
                    {
                        Refresh();
                        return;
                    }
                }

                Invalidate();
            }
        }

        /// <summary>
        /// Clears press state so later moves count as hover.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            mouseIsDown = false;
            mouseButton = MouseButtons.None;
        }

        /// <summary>
        /// Handles clicks in priority order: root add zone, rename on a selected label, selection,
        /// expander, customize zone, then the click event.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            var hit = HitTest(e.Location);
            if (hit.ym is not null)
            {
                TreeNodeDB treeNode = DB.DBInstance.Executor.GetTreeNode(hit.ym);

                if (e.Button == MouseButtons.Left)
                {
                    // Clicking the root's right zone opens the add menu without selecting.
                    if (hit.ym == DB.DBInstance.Executor.RootFolder && hit.yp)
                    {
                        ShowAddMenu(treeNode, e);
                        return;
                    }

                    // A second click on the label of the selected Item starts renaming if allowed
                    // and skips the click event either way.
                    if (selectedNodes.Contains(hit.ym))
                        if (e.Location.X > nodeLayouts[hit.ym].TextLeft)
                        {
                            if (treeNode.GetNodeKind() == uTreeNodeKind.Item && !(treeNode is VirtualFolderNode))
                            {
                                if (OnRenameNodeIsAvailable?.Invoke(hit.ym) ?? false)
                                {
                                    BeginRename(hit.ym);
                                }
                                return;
                            }
                        }

                    if (treeNode.GetNodeKind() == uTreeNodeKind.Item || treeNode.GetNodeKind() == uTreeNodeKind.Node || treeNode.GetNodeKind() == uTreeNodeKind.Folder)
                    {
                        selectedNodes.Clear();
                        selectedNodes.Add(hit.ym);
                    }

                    // Only Item rows toggle from the left zone; folders and nodes keep their
                    // state.
                    if (treeNode.GetNodeKind() != uTreeNodeKind.Folder && treeNode.GetNodeKind() != uTreeNodeKind.Node && hit.yn)
                    {
                        nodeLayouts[hit.ym].Expanded = !nodeLayouts[hit.ym].Expanded;
                        UpdateScrollBar();
                    }

                    // Customizable rows open the view menu from their right zone instead of
                    // raising the click event.
                    if (treeNode.Customizable && hit.yp)
                    {
                        ShowViewMenu(treeNode, e);
                        return;
                    }

                    OnNodeMouseClick?.Invoke(hit.ym);
                }

                if (e.Button == MouseButtons.Right)
                {
                    if (treeNode.GetNodeKind() == uTreeNodeKind.Item || treeNode.GetNodeKind() == uTreeNodeKind.Node || treeNode.GetNodeKind() == uTreeNodeKind.Folder)
                    {
                        // Customizable rows show the view menu without changing the selection.
                        if (treeNode.Customizable)
                            ShowViewMenu(treeNode, e);
                        else
                        {
                            selectedNodes.Clear();
                            selectedNodes.Add(hit.ym);

                            OnContextMenuRequested?.Invoke(hit.ym);
                        }
                    }
                };

                // Clicking the ghost row ends the ghost highlight.
                if (hit.ym == newElementNode)
                    newElementNode = null;
            }

            Refresh();
        }

        /// <summary>
        /// Scrolls 64 pixels per wheel event in the wheel's direction, whatever the size of the
        /// delta.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            SetViewShift(viewShift + Math.Sign(e.Delta) * -64);

            // Keeps the scroll bar thumb in step with the clamped shift.
            verticalScrollBar.Value = ViewShift;

            Refresh();
        }

        /// <summary>
        /// Selects the row and toggles expansion for any non-Folder row, wherever on the row the
        /// double click lands.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            var hit = HitTest(e.Location);
            if (hit.ym is not null)
            {
                TreeNodeDB uTreeNodeDB = DB.DBInstance.Executor.GetTreeNode(hit.ym);

                if (e.Button == MouseButtons.Left)
                {
                    if (uTreeNodeDB.GetNodeKind() == uTreeNodeKind.Item || uTreeNodeDB.GetNodeKind() == uTreeNodeKind.Node || uTreeNodeDB.GetNodeKind() == uTreeNodeKind.Folder)
                    {
                        selectedNodes.Clear();
                        selectedNodes.Add(hit.ym);
                    }

                    if (uTreeNodeDB.GetNodeKind() != uTreeNodeKind.Folder)
                    {
                        nodeLayouts[hit.ym].Expanded = !nodeLayouts[hit.ym].Expanded;
                        UpdateScrollBar();
                    }
                }
            }

            Refresh();
        }

        /// <summary>
        /// Opens the view menu 16 pixels below the click with check marks matching the saved
        /// settings.
        /// </summary>
        private void ShowViewMenu(TreeNodeDB node, MouseEventArgs e)
        {
            var menuLocation = e.Location;
            menuLocation.Offset(0, Convert.ToInt32(16));

            menuLayoutList.Checked = ProjectSettings.TreePanel.LayoutNested == false;
            menuLayoutTree.Checked = ProjectSettings.TreePanel.LayoutNested == true;
            menuCoverNothing.Checked = ProjectSettings.TreePanel.FoldersCover == Tree_FoldersCover.Nothing;
            menuCoverProgram.Checked = ProjectSettings.TreePanel.FoldersCover == Tree_FoldersCover.FirstProgram;
            menuCoverFirstImage.Checked = ProjectSettings.TreePanel.FoldersCover == Tree_FoldersCover.FirstImage;

            menuSortFolders.Text = uPhoto.TR.Tree.Sort;
            menuSortFoldersByName.Text = uPhoto.TR.Tree.ByName;
            menuSortFoldersOldest.Text = uPhoto.TR.Tree.Oldest;
            menuSortFoldersNewest.Text = uPhoto.TR.Tree.Newest;
            menuSortFoldersRecent.Text = uPhoto.TR.Tree.RecentChanged;

            // Folder sort entries are enabled only in List layout.
            menuSortFoldersByName.Enabled =
            menuSortFoldersOldest.Enabled =
            menuSortFoldersNewest.Enabled =
            menuSortFoldersRecent.Enabled = menuLayoutList.Checked;

            contextMenuView.Show(this, menuLocation);
        }

        /// <summary>
        /// Opens the add menu 64 pixels left of and 16 below the click, taking item texts from the
        /// application's menu map.
        /// </summary>
        private void ShowAddMenu(TreeNodeDB node, MouseEventArgs e)
        {
            var menuLocation = e.Location;
            menuLocation.Offset(-64, Convert.ToInt32(16));

            menuNewSmartAlbum.Text = Calretec.Models.ApplicationModel.CurrentModel.Menu_Form_Map[Calretec.MainWindow.ContextMenu_NewSmartAlbum].MenuItem.Text;
            menuNewSmartAlbum.Image = global::fi.bev().bes;

            menuNewSmartFolder.Text = Calretec.Models.ApplicationModel.CurrentModel.Menu_Form_Map[Calretec.MainWindow.ContextMenu_NewSmartFolder].MenuItem.Text;
            menuNewSmartFolder.Image = global::fi.bev().bet;

            menuNewSmartBoard.Text = Calretec.Models.ApplicationModel.CurrentModel.Menu_Form_Map[Calretec.MainWindow.ContextMenu_NewSmartBoard].MenuItem.Text;
            menuNewSmartBoard.Image = global::fi.bev().ber;

            menuNewLibrary.Text = Calretec.Models.ApplicationModel.CurrentModel.Menu_Form_Map["Collections_NewCollection.Lib"].MenuItem.Text;
            menuNewLibrary.Image = global::fi.bev().beu;

            menuSortAlbums.Text = uPhoto.TR.Tree.Sort;
            menuSortAlbumsByName.Text = uPhoto.TR.Tree.ByName;
            menuSortAlbumsOldest.Text = uPhoto.TR.Tree.Oldest;
            menuSortAlbumsNewest.Text = uPhoto.TR.Tree.Newest;

            contextMenuAdd.Show(this, menuLocation);
        }

        internal sealed partial class Palette
        {
            /// <summary>
            /// Point sizes per magnification level 0 to 3.
            /// </summary>
            internal static readonly int[] FontSizes = new int[] { 9, 10, 11, 12 };
            internal static readonly int[] FontSizesLarge = new int[] { 10, 11, 12, 14 };

            internal static Image[] IconImages;

            /// <summary>
            /// Spinner frames, indexed by processFrame.
            /// </summary>
            internal static Image[] ProcessImages;

            /// <summary>
            /// Theme colours are read once when Palette is first used, so later theme changes do
            /// not reach these fields.
            /// </summary>
            internal static readonly Color BackgroundColor = Calretec.WinUI.Theme.Current.SolidBackgroundFillColorBaseBrush.Color();
            internal static readonly Color NodeTextColor = Calretec.WinUI.Theme.Current.TextFillColorPrimaryBrush.Color();
            internal static readonly Color ItemTextColor = Calretec.WinUI.Theme.Current.TextFillColorPrimaryBrush.Color();
            internal static readonly Color LightColor = Color.FromArgb(255, 255, 255);
            internal static readonly Color RenameFrameColor = Color.FromArgb(113, 125, 141);
            internal static readonly Color BadgeTextColor = Color.White;
            internal static readonly Color RenameTextColor = Color.Black;
            internal static readonly SolidBrush NodeTextBrush = new SolidBrush(NodeTextColor);
            internal static readonly SolidBrush ItemTextBrush = new SolidBrush(ItemTextColor);
            internal static readonly SolidBrush SelectedTextBrush = new SolidBrush(Calretec.WinUI.Theme.Current.TextOnAccentFillColorPrimaryBrush.Color());
            internal static readonly SolidBrush SelectionBrush = new SolidBrush(Calretec.WinUI.Theme.Current.AccentFillColorSecondaryBrush.Color());
            internal static readonly SolidBrush BadgeTextBrush = new SolidBrush(BadgeTextColor);
            internal static readonly SolidBrush GlyphBrush = new SolidBrush(Calretec.WinUI.Theme.Current.TextFillColorPrimaryBrush.Color());
            internal static readonly SolidBrush SelectedGlyphBrush = new SolidBrush(Calretec.WinUI.Theme.Current.TextOnAccentFillColorPrimaryBrush.Color());

            

            /// <summary>
            /// Fill for the row under a drag.
            /// </summary>
            internal static readonly Brush DropTargetBrush = Brushes.RoyalBlue;

            internal static readonly Font FontVerdanaBold = FontManager.GetFont(FontFamilies.Verdana, 8f, FontStyle.Bold, FontScale.NoScale);
            internal static readonly Font FontLucida = FontManager.GetFont(FontFamilies.LucidaSans, 9f, FontStyle.Regular, FontScale.NoScale);
            internal static readonly Font FontArialItalic = FontManager.GetFont(FontFamilies.Arial, 8f, FontStyle.Italic, FontScale.NoScale);

            internal static readonly Font FontPaintIcons = FontManager.GetFont(FontFamilies.PaintFluentIcons, 10f, FontStyle.Regular, FontScale.NoScale);
            internal static readonly Font FontPhotosIcons = FontManager.GetFont(FontFamilies.PhotosFluentIcons, 10f, FontStyle.Regular, FontScale.NoScale);
            internal static readonly Font FontSegoeIcons = FontManager.GetFont(FontFamilies.SegoeFluentIcons, 10f, FontStyle.Regular, FontScale.NoScale);

            internal static readonly Font FontCustomizeGlyph = FontManager.GetFont(FontFamilies.SegoeFluentIcons, 14f, FontStyle.Regular, FontScale.NoScale);
            internal static readonly Font FontExpanderGlyph = FontManager.GetFont(FontFamilies.SegoeFluentIcons, 9f, FontStyle.Regular, FontScale.NoScale);

            /// <summary>
            /// Identity colour matrix; Paint_Item overwrites the alpha entry before each ghost
            /// draw, and the array is shared by every tree instance.
            /// </summary>
            internal static readonly float[][] FadeMatrix = new float[][]{
                new float[]{1, 0,  0,  0, 0},
                new float[]{0, 1,  0,  0, 0},
                new float[]{0, 0,  1,  0, 0},
                new float[]{0, 0,  0,  1, 0},
                new float[]{0, 0,  0,  0, 1}
            };
        }

        /// <summary>
        /// Signature of the repaint invoked from the animation timer.
        /// </summary>
        private delegate void AnimationRefresh();

        /// <summary>
        /// Per-node layout record kept in nodeLayouts across layout passes.
        /// </summary>
        private sealed class NodeLayout
        {
            /// <summary>
            /// Row rectangle in client coordinates after scrolling; empty when the node was not
            /// laid out in the last pass.
            /// </summary>
            public Rectangle Bounds;
            /// <summary>
            /// X of the indent, used for the expander, icon and title.
            /// </summary>
            public int Left;
            /// <summary>
            /// X where the label starts, used for painting, click zones and the rename box.
            /// </summary>
            public int TextLeft;
            /// <summary>
            /// Survives layout passes because entries are reused; cleared only when DataSource is
            /// replaced.
            /// </summary>
            public bool Expanded;
        }

        #region Delegates
        public delegate void NodeMouseClick(ITreeNode Node);
        public delegate void NodeContextMenu(ITreeNode Node);
        /// <summary>
        /// Return true to reopen the rename box on the node.
        /// </summary>
        public delegate bool RenameNodeRequested(ITreeNode node, string newName);
        public delegate bool RenameNodeIsAvailable(ITreeNode node);
        public delegate void DeleteNodeRequested(ITreeNode node);
        /// <summary>
        /// Return null to keep the row's normal icon.
        /// </summary>
        public delegate Bitmap AlbumMiniCoverRequested(ITreeNode node);
        #endregion
    }
}
