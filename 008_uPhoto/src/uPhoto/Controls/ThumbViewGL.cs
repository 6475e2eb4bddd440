/*
 * Thumbnail grid control that draws through a renderer object and takes its input from pointer,
 * tap and drag events on SwapChainHost. The constructor wires those events and creates the
 * renderer, NavigatedTo subscribes to message-bus notifications, and OnLoad initializes the
 * renderer before computing geometry. Hit testing turns screen points into thumbnails, groups and
 * hotspots. Rubber-band selection finds the thumbnails a rectangle overlaps or contains, and
 * scroll helpers turn a thumbnail's or group's NativeY into a scroll offset. ViewModel.Thumbs,
 * ViewModel.Selection, ViewModel.DrawFlags and bmClass.Settings are the state these methods share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Input;
using Calretec.BusinessLogic;
using Calretec.BusinessLogic.OrthoView;
using Calretec.Models;
using Calretec.UI;
using Calretec.ViewModels;
using Calretec.WinUI;
using Calretec.WinUI.Infrastructure;
using Calretec.WinUI.ViewModels;
using System.Drawing;
using System.Reactive.Linq;
using uCoreServices;
using uCoreServices.Enumerations;
using uCoreServices.Interfaces;
using uCoreServices.Logger;
using uStorage.Data;
using uStorage.Data.Albums;
using uStorage.ViewModel;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
namespace uPhoto.Controls
{
    public partial class ThumbViewGL : ThumbsView, IDisposable, IThumbnailsView, IKeyEventReceiver
    {
        /// <summary>
        /// Backing delegate for OnViewShiftChanged; the add and remove accessors below update it.
        /// </summary>
        private EventHandler? OnViewShiftChanged2;
        private EventHandler? viewShiftChangedHandler;

        /// <summary>
        /// Subscribing and unsubscribing are lock-free: each accessor reads the current delegate,
        /// builds the combined or reduced one, and stores it with CompareExchange only if the field
        /// still holds what was read. If another thread changed it in between, CompareExchange
        /// returns the newer value and the loop retries from that value.
        /// </summary>
        public event EventHandler OnViewShiftChanged
        {
            add
            {
                EventHandler? eventHandler = OnViewShiftChanged2;
                EventHandler? eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref OnViewShiftChanged2, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            remove
            {
                EventHandler? eventHandler = OnViewShiftChanged2;
                EventHandler? eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref OnViewShiftChanged2, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }

        /// <summary>
        /// Reads ApplicationModel.CurrentModel on every access, so a replaced current model is seen
        /// at once.
        /// </summary>
        public ApplicationModel Model => ApplicationModel.CurrentModel;

        private static string TRControl() => uPhoto.TR.Get("Control", "Control");

        private ThumbRenderBase render1;
        private ThumbRenderBase render2;
        private ThumbRenderBase render3;
        private ThumbRenderBase render4;
        /// <summary>
        /// Renderer created in the constructor; its Settings carry ViewShift and RowsInterval, and
        /// OnLoad must call Initialize on it before geometry is computed.
        /// </summary>
        internal ThumbRenderBase bmClass;
        /// <summary>
        /// Set only in OnLoad; ThumbViewGL_SizeChanged checks it so geometry is not recalculated
        /// before the renderer is initialized.
        /// </summary>
        bool loaded;
        void UpdateViewPort()
        {
            uCoreServices.DataContext.Instance.UpdateViewPort(this);
        }
        List<PersonItem> bookedPeople = new List<PersonItem>();
        /// <summary>
        /// The first visible thumbnail is captured before the flag changes, because
        /// RecalculateGeometry moves every thumbnail. Scrolling back to the captured one keeps the
        /// same item near the top after the layout switch. The row interval is refreshed first so
        /// the new geometry uses it.
        /// </summary>
        internal void SetSquareMode(bool squareMode)
        {
            bmClass.Settings.RowsInterval = DialogClosures.GetRowInterval();
            ThumbInfo? first = ViewModel.GetFirstVisibleThumbnail();
            ViewModel.DrawFlags.SquareMode = squareMode;
            RecalculateGeometry();
            SetFirstVisibleThumbnail(first);
            MasterGrid_PointerMoved(true);
        }
        /// <summary>
        /// Maps the bool flag to the strings "Yes" and "No". The setter treats any value other than
        /// exactly "Yes" as false, and repaints through MasterGrid_PointerMoved only when the flag
        /// actually changes.
        /// </summary>
        public string Faces_ShowFullPhotos
        {
            get
            {
                if (ViewModel.DrawFlags.Faces_ShowFullPhotos)
                    return "Yes";
                return "No";
            }
            set
            {
                var v = value == "Yes";
                if (ViewModel.DrawFlags.Faces_ShowFullPhotos != v)
                {
                    ViewModel.DrawFlags.Faces_ShowFullPhotos = v;
                    MasterGrid_PointerMoved();
                }
            }
        }
        /// <summary>
        /// Marks taps as handled so they do not travel further up the visual tree.
        /// </summary>
        private void MasterGrid_Tapped(object? sender, TappedRoutedEventArgs e)
        {
            e.Handled = true;
        }

        public ThumbViewGL(ThumbsViewModel m) : base(m)
        {
            InitializeComponent();
            bmClass = new ThumbRender(m);
            SwapChainHost.SizeChanged += MasterGrid_SizeChanged;
            SwapChainHost.PointerMoved += OnGridPointerMoved;
            SwapChainHost.PointerPressed += OnGridPointerPressed;
            SwapChainHost.PointerReleased += OnGridPointerReleased;
            SwapChainHost.PointerWheelChanged += OnGridPointerWheelChanged;
            SwapChainHost.DoubleTapped += OnGridDoubleTapped;
            SwapChainHost.PointerExited += MasterGrid_PointerExited;
            SwapChainHost.Tapped += MasterGrid_Tapped;
            SwapChainHost.DragEnter += SwapChainHost_OnDragEnter;
            SwapChainHost.DragStarting += SwapChainHost_DragStarting;
            SwapChainHost.DragOver += SwapChainHost_DragOver;
            SwapChainHost.Drop += SwapChainHost_DragDrop;
            SwapChainHost.DropCompleted += SwapChainHost_DropCompleted;
            // Pushes the current settings through ThumbSettings.Update with its default flag of
            // false.
            Ok_Click();

        }
        Point mouse_down;
        Point pt1;
        bool Captured;
        System.Windows.Forms.MouseButtons MouseButton;
        Microsoft.UI.Xaml.Controls.TextBox teEdit;
        PersonsDropdown dropdown;
        bool FontsLoaded;
        bool GroupFontRenderer;
        bool userFillingDoubleClick;
        List<ThumbInfo> cache_about_selection;
        ThumbInfo cache_about_selection_thumb;
        /// <summary>
        /// Every message type goes to an overload of Receive. ObserveOnDispatcher delivers each one
        /// on the dispatcher thread, so handlers may touch UI state. After subscribing, the view
        /// scrolls back to the ViewShift stored in the renderer settings.
        /// </summary>
        public override void NavigatedTo()
        {
            base.NavigatedTo();

            Subscriptions.Add(
                Messages.Instance
                    .Observe<ThumbnailsViewRefresh>()
                    .ObserveOnDispatcher()
                    .Subscribe(Receive));
            Subscriptions.Add(
                Messages.Instance
                    .Observe<ThumbnailsViewOptionsRefresh>()
                    .ObserveOnDispatcher()
                    .Subscribe(Receive));
            Subscriptions.Add(
                Messages.Instance
                    .Observe<Layout_Square_Toggle>()
                    .ObserveOnDispatcher()
                    .Subscribe(Receive));
            Subscriptions.Add(
                Messages.Instance
                    .Observe<RemoveThumbnails>()
                    .ObserveOnDispatcher()
                    .Subscribe(Receive));
            Subscriptions.Add(
                Messages.Instance
                    .Observe<ThumbnailsClearThumbs>()
                    .ObserveOnDispatcher()
                    .Subscribe(Receive));
            Subscriptions.Add(
                Messages.Instance
                    .Observe<ThumbnailsUpdateThumbnail>()
                    .ObserveOnDispatcher()
                    .Subscribe(Receive));
            Subscriptions.Add(
                Messages.Instance
                    .Observe<ThumbnailsSetRowInterval>()
                    .ObserveOnDispatcher()
                    .Subscribe(Receive));
            Subscriptions.Add(
                Messages.Instance
                    .Observe<ThumbnailsSetFirstVisibleThumbnail>()
                    .ObserveOnDispatcher()
                    .Subscribe(Receive));
            Subscriptions.Add(
                Messages.Instance
                    .Observe<ThumbnailsSetSelection>()
                    .ObserveOnDispatcher()
                    .Subscribe(Receive));
            Subscriptions.Add(
                Messages.Instance
                    .Observe<ThumbnailsViewRefreshWithThumbnails>()
                    .ObserveOnDispatcher()
                    .Subscribe(Receive));
            Subscriptions.Add(
                Messages.Instance
                    .Observe<ThumbnailsSetFacesViewMode>()
                    .ObserveOnDispatcher()
                    .Subscribe(Receive));
            ScrollToOffset(bmClass.Settings.ViewShift);
        }

        /// <summary>
        /// Thumbnails are released before the base navigation logic runs; the message subscriptions
        /// are cleared last.
        /// </summary>
        public override void NavigatedFrom()
        {
            ReleaseThumbnails();
            base.NavigatedFrom();
            Subscriptions.Clear();
        }
        /// <summary>
        /// Disposes the subscriptions, resets the visual instances through Finit, and drops the
        /// MasterGrid reference.
        /// </summary>
        public void Dispose()
        {
            Subscriptions.Dispose();
            Finit();
            MasterGrid = null;
        }
        public void Finit()
        {
            ResetVisualInstances();
        }


        /// <summary>
        /// The order matters: loaded is set, the renderer is initialized, geometry is computed, and
        /// only then is the view refreshed and ThumbnailsViewHasLoaded published, so listeners get
        /// a laid-out view.
        /// </summary>
        public override void OnLoad(RoutedEventArgs e)
        {
            loaded = true;
            bmClass.Initialize();

            RecalculateGeometry();
            base.Refresh();
            Messages.Instance.Publish(new ThumbnailsViewHasLoaded(this));
        }

        /// <summary>
        /// Stores the scroll position reported by the scroll view as the current view shift.
        /// </summary>
        public override void OnScrollViewChanged(int offset)
        {
            ViewShift = offset;
        }

        /// <summary>
        /// Size changes of the host element only refresh the view; size changes of the control
        /// itself recalculate geometry, in ThumbViewGL_SizeChanged.
        /// </summary>
        private void MasterGrid_SizeChanged(object? sender, SizeChangedEventArgs e)
        {
            Refresh();
        }
        public void ClearThumbs()
        {
            ResetVisualInstances();
        }
        /// <summary>
        /// The flag is passed unchanged to ThumbSettings.Update; every call in this class passes
        /// false.
        /// </summary>
        private void Ok_Click(bool m = false)
        {
            ThumbSettings.Update(m);

        }


        /// <summary>
        /// Hooks the control's own SizeChanged here rather than in the constructor.
        /// </summary>
        public override void OnConstructed()
        {
            SizeChanged += ThumbViewGL_SizeChanged;
        }
        /// <summary>
        /// Recalculates geometry at the stored ViewShift, and only after OnLoad has run.
        /// </summary>
        private void ThumbViewGL_SizeChanged(object? sender, SizeChangedEventArgs e)
        {
            if (loaded)
            {
                RecalculateGeometry(bmClass.Settings.ViewShift);
            }
        }

        /// <summary>
        /// Returns a rectangle with the same X, Y, Width and Height as the input.
        /// </summary>
        private Rectangle ToRectangle(Rectangle r)
        {
            return new Rectangle(r.X, r.Y, r.Width, r.Height);
        }

        #region ThumbsViewGL_SelectionRectangle


        /// <summary>
        /// Only visible thumbnails are tested against ViewModel.SelectionRect. With m false any
        /// overlap selects a thumbnail; with m true the whole frame must lie inside. For a
        /// selection of (0,0,100,100) and a frame of (90,90,20,20), the thumbnail is picked when m
        /// is false but not when m is true.
        /// </summary>
        private List<ThumbInfo> FillContent(bool m)
        {
            List<ThumbInfo> result = new List<ThumbInfo>();
            foreach (var t in ViewModel.Thumbs.Where(t => t.IsVisible))
            {
                if (!m)
                {
                    if (ToRectangle(ViewModel.SelectionRect).IntersectsWith(ThumbInfo.GetFrame(t, RenderResizeEffect.Normal)))
                        result.Add(t);
                }
                else
                if (ToRectangle(ViewModel.SelectionRect).Contains(ThumbInfo.GetFrame(t, RenderResizeEffect.Normal)))
                    result.Add(t);
            }
            return result;
        }
        /// <summary>
        /// Thumbnails are tested in list order and the first hit ends the loop. A hit can come from
        /// the frame or from the label rectangle, whose height grows by 4 when it is non-zero.
        /// Groups are then tested on their own, in this order: title, subtitle, triangle, whole
        /// rectangle. The first group matching any of these ends that loop.
        /// </summary>
        private ThumbInfosss FillContentThumbs(Point pt1)
        {
            ThumbInfo selected = null;
            Rectangle f = default, text = default;
            var result = new ThumbInfosss();
            foreach (var t in ViewModel.Thumbs.Where(t => t.IsVisible))
            {
                selected = t;
                var SquareMode = ViewModel.DrawFlags.SquareMode;
                // Albums always use the squared frame; other objects use it only in square mode.
                var rect = ThumbInfo.GetFrame(selected, SquareMode || selected.DBObject is AlbumBase ? RenderResizeEffect.Squared : RenderResizeEffect.Normal);
                f = rect;
                var tx = selected.TextRectangle;
                tx.Height += tx.Height > 0 ? 4 : 0;
                text = tx;

                if (selected.DBObject is FaceViewModel)
                {
                    // For faces shown with the SELECTION_FACE effect, the label area is a 24-pixel
                    // strip directly below the frame.
                    if (selected.EffectType == SpecialEffect.SELECTION_FACE)
                    {
                        text = new Rectangle(f.Left, f.Bottom, f.Width, 24);
                    }
                }
                if (f.Contains(pt1))
                {
                    result.ThumbRect_Object = selected;
                    result.TextRect_Select = text.Contains(pt1);
                    if (selected.EffectType == SpecialEffect.CURSOR_TAG)
                    {
                        // The tag hotspot is the bottom 32 pixels of DrawRect. A point inside it
                        // also counts as a label hit.
                        var cursor = new Rectangle(selected.DrawRect.X, selected.DrawRect.Bottom - 32, selected.DrawRect.Width, 32);
                        if (cursor.Contains(pt1))
                        {
                            result.TagsRect_Parent = true;
                            result.TextRect_Select = true;
                        }
                    }
                    var rect1 = ThumbInfo.GetFrame(selected, RenderResizeEffect.Normal);
                    var size = FontManager.ScaleInteger(16);
                    // The favorite hotspot is a scaled 16-pixel square, 8 pixels in from the left
                    // and bottom of the normal frame. For a frame of (100,200,150,150) at a scale
                    // of 1 it is (108,326,16,16); Person objects use a scaled 24-pixel square in
                    // the bottom-right corner instead.
                    var ff = new Rectangle(rect1.X + 8, rect1.Bottom - size - 8, size, size);
                    if (selected.DBObject is Person)
                    {
                        ff = new Rectangle(rect1.Right - FontManager.ScaleInteger(24), rect1.Bottom - FontManager.ScaleInteger(24), FontManager.ScaleInteger(24), FontManager.ScaleInteger(24));
                    }
                    // The preview flag is raised only for objects that implement IFavoritedObject.
                    result.Preview_Show = ff.Contains(pt1) && selected.DBObject is IFavoritedObject;
                    break;
                }

                if (text.Contains(pt1))
                {
                    result.ThumbRect_Object = selected;
                    result.TextRect_Select = true;
                    break;
                }
            }
            foreach (var selected1 in ViewModel.Groups)
            {
                if (selected1.TextRectangle.Contains(pt1))
                {
                    result.GroupTitle_Object = selected1;
                    break;
                }
                if (selected1.SubTitleRectangle.Contains(pt1))
                {
                    result.GroupSubTitle_Object = selected1;
                    break;
                }
                if (selected1.TriangleRectangle.Contains(pt1))
                {
                    result.GroupOpener_Object = selected1;
                    break;
                }
                if (selected1.DrawRect.Contains(pt1))
                {
                    result.GroupRect_Object = selected1;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// A null thumbnail is ignored. Otherwise the view scrolls to 32 pixels above the
        /// thumbnail's NativeY, so a NativeY of 500 gives an offset of 468.
        /// </summary>
        public void SetFirstVisibleThumbnail(ThumbInfo info)
        {
            if (info is not null)
                ScrollToOffset(info.NativeY - 32);
        }
        /// <summary>
        /// Scrolls only when the object's thumbnail is not fully on screen. The thumbnail is found
        /// by reference equality on DBObject; if none matches, nothing happens.
        /// </summary>
        private void Scroll(IThumbObject o)
        {
            if (!IsVisibleThumbnail(o))
            {
                var source = ViewModel.Thumbs.FirstOrDefault(t => o == t.DBObject);
                if (source is not null)
                    SetFirstVisibleThumbnail(source);
            }
        }
        /// <summary>
        /// TopToTop puts the group's top at the top of the view, TopToCenter puts its top at
        /// mid-height, and the default centers the whole group. With PixelsHeight 800, NativeY 2000
        /// and Height 300, the offsets are 2000, 1600 and 1750.
        /// </summary>
        public void SetFirstVisibleGroup(GroupInfo group, ScrollToGroup position)
        {
            int r1;
            switch (position)
            {
                case ScrollToGroup.TopToTop:
                    r1 = group.NativeY;
                    break;
                case ScrollToGroup.TopToCenter:
                    r1 = group.NativeY - Convert.ToInt32(PixelsHeight / 2);
                    break;
                default:
                    r1 = group.NativeY - Convert.ToInt32(PixelsHeight / 2) + group.Height / 2;
                    break;
            }
            var y1 = r1;
            ScrollToOffset(y1);
        }
        /// <summary>
        /// Uses on-screen DrawRect coordinates. It is true only when the top is strictly below 0
        /// and the bottom is at most PixelsHeight, so a thumbnail whose top sits exactly at 0
        /// counts as not visible. An unknown object also returns false.
        /// </summary>
        public bool IsVisibleThumbnail(IThumbObject thumb)
        {
            var source = ViewModel.Thumbs.Where(x => x.DBObject == thumb).FirstOrDefault();
            if (source is not null)
            {
                if (source.DrawRect.Y > 0)
                    return source.DrawRect.Bottom <= PixelsHeight;
            }
            return false;
        }
        #endregion
        /// <summary>
        /// When x is true, every thumbnail is selected and m is ignored. A null or empty m clears
        /// the selection. Otherwise thumbnails are matched to m by DBObject through a hash set,
        /// which avoids a linear search for each thumbnail.
        /// </summary>
        private void FillSelection(IList<IThumbObject>? m, bool x)
        {
            if (x)
            {
                ViewModel.Selection.SetContent(ViewModel.Thumbs);
            }
            else if (m is null || !m.Any())
            {
                ViewModel.Selection.Clear();
            }
            else
            {
                var hash = m.ToHashSet();
                ViewModel.Selection.SetContent(ViewModel.Thumbs.Where(s => hash.Contains(s.DBObject)));
            }
            Refresh();
            Ok_Click(false);
        }
        /// <summary>
        /// Frees the replacer's image and clears it on the view model, then publishes a null
        /// replacer to the context.
        /// </summary>
        public void DropEventReplacer()
        {
            ViewModel?.EventReplacer?.glImage.Free();
            if (ViewModel is not null)
                ViewModel.EventReplacer = null;
            Messages.Instance.Publish(new ContextSetEventReplacer(null));

        }
        /// <summary>
        /// The next thumbnail to select is read before removal: the one at one past the highest
        /// removed Index. Removing indices 3 and 5 from 10 thumbnails reads Thumbs[6]. If the
        /// removed items reach the end of the list, the last remaining thumbnail is selected
        /// instead. Objects with no matching thumbnail are skipped, and if nothing matches, the
        /// method returns without changes.
        /// </summary>
        public void RemoveThumbnails(List<IThumbObject> objects)
        {
            ThumbInfo selected = default;
            if (objects.Count == 0)
                return;
            var source = new List<ThumbInfo>();
            foreach (var thumb in ViewModel.Thumbs)
            {
                selected = thumb;
                if (!objects.Contains(selected.DBObject))
                    continue;
                source.Add(selected);
            }
            if (source.Count == 0)
                return;
            ThumbInfo? thumbInfo = null;
            var num1 = source.Select(x => x.Index).Max() + 1;
            if (ViewModel.Thumbs.Count > num1)
            {
                try
                {
                    thumbInfo = ViewModel.Thumbs[num1];
                }
                catch (Exception)
                {
                    Logger.Append($"BaseViewModel.ItemIdx > req_idx:{num1} > ThumbInfos.Count:{ViewModel.Thumbs.Count}");
                }
            }
            // Removal happens while holding a lock on the Thumbs list itself.
            lock (ViewModel.Thumbs)
            {
                foreach (var t in source)
                    RemoveThumb(t);
            }

            if (thumbInfo is not null)
            {
                if (!ViewModel.Selection.Contains(thumbInfo))
                    ViewModel.Selection.Add(thumbInfo);
            }
            else if (ViewModel.Thumbs.Count > 0)
                ViewModel.Selection.Add(ViewModel.Thumbs.Last());
            // Geometry is rebuilt at the current ViewShift so the remaining thumbnails close the
            // gaps before the repaint.
            RecalculateGeometry(ViewShift);
            Refresh();
        }

        /// <summary>
        /// Returns the first thumbnail whose DBObject is the same reference as the element, or
        /// null.
        /// </summary>
        internal ThumbInfo? GetThumbAt(IThumbObject element)
        {
            return ViewModel.Thumbs.FirstOrDefault(t => t.DBObject == element);
        }
    }
}
