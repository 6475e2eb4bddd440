/*
 * Keeps the thumbnail view's pictures, scroll geometry, drag-and-drop and keyboard input in step
 * with its view model and the shared size settings in bmClass.Settings. RefreshThumbnails fills
 * each thumb's GL image from several caches in parallel, then queues the thumbs it could not load
 * for file repair. Size, density and view-shift changes go through RecalculateGeometry, which
 * reapplies sizes, clamps the shift, lays out groups and resizes the scroll world. A drag starts
 * in StartThumbDrag, which stores the dragged thumb before DragStarting reads it, and the prefixed
 * text payload built there is what the DragOver, DragEnter and DragDrop handlers recognise. Key
 * events are turned into Windows Forms key codes plus modifiers before OnKeyDown handles slideshow
 * navigation, select-all, rename and group selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GLGDIPlus;
using GraphicProcessor.GDI;
using Calretec.BusinessLogic;
using Calretec.UI;
using Calretec.ViewModels;
using Calretec.WinUI;
using Calretec.WinUI.Infrastructure;
using uCoreServices;
using uCoreServices.Interfaces;
using uStorage;
using uStorage.Data;
using Windows.ApplicationModel.DataTransfer;
using Windows.Graphics.Imaging;
using Windows.Storage;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media.Imaging;

namespace uPhoto.Controls
{
    using DI = System.Drawing.Image;
    using BitmapImage = System.Windows.Media.Imaging.BitmapImage;
    using BitmapSource = System.Windows.Media.Imaging.BitmapSource;
    using DP = System.Drawing.Point;
    using RK = Windows.System.VirtualKey;
    using FK = System.Windows.Forms.Keys;
    using PT = Windows.Foundation.Point;

    public partial class ThumbViewGL : ThumbsView, IDisposable, IThumbnailsView, IKeyEventReceiver
    {
        /// <summary>
        /// Replaces the group list from values, then fills each group with the ThumbInfo objects
        /// already in ViewModel.Thumbs, matched by DBObject, so no new thumbs are created.
        /// </summary>
        public void UpdateThumbnailsInGroups(ThumbnailsSet values)
        {
            UpdateGroupImages();

            ViewModel.Groups.SetContent(values.Groups);

            // When two thumbs share one DBObject, the first in ViewModel.Thumbs is kept and later
            // duplicates are skipped.
            var thumbsDictionary = new Dictionary<IThumbObject, ThumbInfo>();
            foreach (ThumbInfo thumb in ViewModel.Thumbs)
            {
                if (!thumbsDictionary.ContainsKey(thumb.DBObject))
                {
                    thumbsDictionary.Add(thumb.DBObject, thumb);
                }
            }

            foreach (GroupInfo item in ViewModel.Groups)
            {
                // Every object listed for a group must have a thumb in ViewModel.Thumbs, or the
                // dictionary indexer below throws KeyNotFoundException.
                List<IThumbObject> thumbObjects = values.Thumbnails[item];

                for (int j = 0; j < thumbObjects.Count; j++)
                {
                    ThumbInfo t = thumbsDictionary[thumbObjects[j]];

                    item.Thumbnails.Add(t);
                }
            }

            Refresh();
        }

        #region IThumbnailsView Members

        /// <summary>
        /// Sizes are recomputed before fonts reload, and the view-shift handler is raised with
        /// empty arguments only if one is attached.
        /// </summary>
        private void UpdateScreenFonts()
        {
            bmClass.UpdateSizes();

            ScreenFonts.Reload();

            viewShiftChangedHandler?.Invoke(this, EventArgs.Empty);
        }

        private void DrawGroup(ThumbInfo g, bool mouseHover, bool ctrlClick)
        {
            ThumbPainter.DrawGroupGD(ViewModel.DrawFlags, bmClass.Settings.ThumbSize, g, mouseHover, ctrlClick);
        }

        private void DrawGroup(ThumbInfo g, bool mouseHover)
        {
            ThumbPainter.DrawGroupGD(ViewModel.DrawFlags, ThumbSize, g, mouseHover);
        }

        private void UpdateGroupGLImage(GroupInfo g)
        {
            // The group icon is built once: it is skipped when already present or when the group
            // has no DB object, and the GDI image is disposed once the GLImage is made from it.
            if (g.glImage == null && g.DBObject != null)
            {
                using DI img = GroupIcons.GetGroupImage(g.DBObject, FontManager.ScaleInteger(32));
                g.glImage = new GLImage((System.Drawing.Bitmap)img, true, false);
            }
        }

        /// <summary>
        /// Tries each picture source in turn: cloud image, then the library cache, then the
        /// in-memory bitmap cache, and only if all three fail queues the thumb for repair. Thumbs
        /// that are not valid picture files try only the in-memory cache.
        /// </summary>
        internal void RefreshThumbnails(bool ignoreCache)
        {
            ThumbnailCache.Prepare();
            var lib = FilesLibrary.ForThumbSize(ThumbSize);

            System.Collections.Concurrent.ConcurrentBag<ThumbInfo> readFromCache = new System.Collections.Concurrent.ConcurrentBag<ThumbInfo>();
            System.Collections.Concurrent.ConcurrentBag<ThumbInfo> toRepair = new System.Collections.Concurrent.ConcurrentBag<ThumbInfo>();

            if (ViewModel.Thumbs.Count > 0)
            {
                // The range is cut into chunks of Count/16 items, at least 1, with at most 16
                // running at once. For 100 thumbs the chunk size is 6, giving 17 ranges; for 10
                // thumbs it is 1, giving ten single-item ranges.
                System.Threading.Tasks.Parallel.ForEach(System.Collections.Concurrent.Partitioner.Create(0, ViewModel.Thumbs.Count, Math.Max(ViewModel.Thumbs.Count / 16, 1)),
                    new System.Threading.Tasks.ParallelOptions { MaxDegreeOfParallelism = 16 }, rngPair =>
                {
                    // Each worker walks its own half-open range from Item1 up to Item2.
                    for (Int32 i = rngPair.Item1; i < rngPair.Item2; i++)
                    {
                        ThumbInfo thumb = ViewModel.Thumbs[i];
                        PictureFile pf = thumb.DBObject as PictureFile;

                        if (!readFromCache.Contains(thumb) && pf != null && ThumbInfo.IsPictureFileValid(pf))
                        {
                            DI pImg = null;
                            {
                                // A cloud image is used as returned, requested at the thumb's own
                                // width and height.
                                if ((pImg = lib.GetCloudImage(pf, this.ThumbSize, thumb.Width, thumb.Height)) != null)
                                {
                                    thumb.ChangeGLImage(pImg);
                                    readFromCache.Add(thumb);
                                }
                                else if ((pImg = lib.GetCachedImage(this.ThumbSize, pf, ignoreCache)) != null)
                                {
                                    // When the cache is ignored, the log line is handed to
                                    // ScheduleUIMessage instead of being written from the worker.
                                    if (ignoreCache)
                                    {
                                        this.ScheduleUIMessage(t => { System.Text.StringBuilder sb = new System.Text.StringBuilder(); sb.AppendLine("Cache was ignored: " + pf.GetFullFileName()); uCoreServices.Logger.Logger.Append(sb.ToString()); });
                                    }

                                    // While fewer than 50 thumbs are recorded, the cached image is
                                    // rescaled and converted. After that the thumb is still
                                    // recorded on the next line, but its image is left as it was.
                                    if (readFromCache.Count < 50)
                                    {
                                        // Scaling by ref may replace pImg. The bitmap is then
                                        // reloaded from the file path at the scaled width and
                                        // height, and the GDI image is disposed before conversion.
                                        ImageHelper.ScalePresentationImage(ref pImg, this.ThumbSize);

                                        BitmapImage image = UIHelpers.GetBitmapImage(pf.GetFullFileName(), pImg.Width, pImg.Height);

                                        pImg.Dispose();

                                        thumb.ChangeGLImage(GraphicProcessor.GDI.GDITools.ConvertBitmapSourceToSoftwareBitmap(MapControl.WPF.WPFExtensions.GetSourceBitmap(image)));
                                    }
                                    readFromCache.Add(thumb);
                                }
                                else if (GraphicProcessor.GDI.Images.TryGetCachedBitmap(thumb.DBObject, GraphicProcessor.Kernel.ImagesDepot.PreviewPow + 10 /*min thumbnail */, out BitmapSource pImgNow))
                                {
                                    thumb.ChangeGLImage(GraphicProcessor.GDI.GDITools.ConvertBitmapSourceToSoftwareBitmap(pImgNow));
                                    readFromCache.Add(thumb);
                                }
                                else
                                {
                                    // Only thumbs whose file yields a hash are queued for repair;
                                    // the others stay without an image.
                                    if (pf.TryCalculateHash(out string hash))
                                        toRepair.Add(thumb);
                                }
                            }
                        }
                        else if (!readFromCache.Contains(thumb) && GraphicProcessor.GDI.Images.TryGetCachedBitmap(thumb.DBObject, GraphicProcessor.Kernel.ImagesDepot.PreviewPow + 10 /*min thumbnail */, out BitmapSource cachedBitmap))
                        {
                            thumb.ChangeGLImage(GraphicProcessor.GDI.GDITools.ConvertBitmapSourceToSoftwareBitmap(cachedBitmap));
                            readFromCache.Add(thumb);
                        }
                    }
                });
            }
            // Repairs run one after another on the calling thread, after the parallel loop has
            // finished.
            toRepair.ForEach(FilesLibrary.Instance().RepairFile);

            // Group images are rebuilt from the thumbs that received an image in this pass.
            this.UpdateGroupImagesFromThumbs(readFromCache.ToList(), null);

            readFromCache.ForEach(thumb => thumb.glImage = thumb.glImage);
        }

        private void SwapChainHost_DragOver(object sender, Microsoft.UI.Xaml.DragEventArgs e)
        {
            // Only text payloads that start with SortHelper.Prefix are accepted, which is the form
            // DragStarting writes. Non-text data gives an empty string, fails the check and leaves
            // the drag unhandled. The text is read synchronously.
            if ((e.DataView.Contains(StandardDataFormats.Text) ? e.DataView.GetTextAsync().GetAwaiter().GetResult() : string.Empty).StartsWith(SortHelper.Prefix))
            {
                e.AcceptedOperation = DataPackageOperation.Copy;

                DragUIOverride x = e.DragUIOverride;
                // The drag visual comes from ZGlobalResources.DragIcon, which DragStarting
                // prepares, and the caption under it is hidden.
                SoftwareBitmap bmp = GraphicProcessor.GDI.GDITools.ConvertBitmapSourceToSoftwareBitmap(GraphicProcessor.GDI.GDITools.WPFFromBitmap(ZGlobalResources.DragIcon));

                x.SetContentFromSoftwareBitmap(bmp);

                x.IsCaptionVisible = false;

                e.Handled = true;
            }
        }

        private void SwapChainHost_OnDragEnter(object sender, Microsoft.UI.Xaml.DragEventArgs e)
        {
            // Uses the same prefix filter as DragOver, then hit-tests the thumb under the pointer
            // and asks DragDropCenter.CanDrop whether the drop is allowed.
            if ((e.DataView.Contains(StandardDataFormats.Text) ? e.DataView.GetTextAsync().GetAwaiter().GetResult() : string.Empty).StartsWith(SortHelper.Prefix))
            {
                e.AcceptedOperation = DataPackageOperation.Copy;
                e.Handled = true;

                PT point = e.GetPosition(this);
                object source = ZGlobalResources.DraggedObject(e);
                ThumbInfo target = null;
                {
                    target = GetThumbAtPoint(new DP(Convert.ToInt32(point.X), Convert.ToInt32(point.Y)));
                }

                Drag allowed = DragDropCenter.CanDrop(source, target, this);

                // Overrides the Copy set above with the answer from CanDrop.
                e.AcceptedOperation = (allowed == Drag.None) ? DataPackageOperation.None : DataPackageOperation.Copy;

                // The hover highlight is set only for the three results DragDrop acts on; any
                // other result clears it.
                ViewModel.HoveredOnDragEvent = (allowed == Drag.WorkOn || allowed == Drag.CreateCover || allowed == Drag.WorkWith) ? target : null;
            }
        }


        private void SwapChainHost_DragStarting(UIElement sender, DragStartingEventArgs args)
        {
            // Gathers file paths: valid picture files directly, plus every picture of each
            // PictureFileParent, read inside a read-only DB session.
            List<IThumbObject> mm = ThumbInfo.ConvertList(ViewModel.Selection);
            List<string> filesList = (from s in mm.Where(s => ThumbInfo.IsPictureFileValid(s)).OfType<IPictureFile>() select s.GetFullFileName()).ToList();
            foreach (PictureFileParent parent in mm.OfType<PictureFileParent>())
            {
                using (new DBSessionRead())
                {
                    List<PictureFile> p = DB.DBInstance.Executor.PictureFileParent_GetPictures(parent);
                    filesList.AddRange(p.Select(_ => _.GetFullFileName()));
                }
            }

            List<StorageFile> files = new List<StorageFile>();
            // Paths that do not exist on disk are skipped, and each StorageFile lookup is waited
            // on synchronously.
            foreach (string fileName in filesList)
            {
                if (System.IO.File.Exists(fileName))
                    files.Add(StorageFile.GetFileFromPathAsync(fileName).GetAwaiter().GetResult());
            }
            // The icon is built from ZGlobalResources.DraggedItem, which StartThumbDrag sets, and
            // its size is capped at 256. A selection of more than one thumb gets a red circle with
            // the count.
            ZGlobalResources.DragIcon = new ThumbnailLoader().Load(ZGlobalResources.DraggedItem.DBObject, Math.Min(ThumbSize, 256), false);
            if (mm.Count > 1) {
                GraphicProcessor.GDI.GDITools.GDI_DrawRedCircle(ZGlobalResources.DragIcon, mm.Count);
            }

            if (files.Any()) {
                args.Data.SetStorageItems(files);
            }
            // The payload is the prefix plus object IDs joined by the separator: IDs 7 and 12 give
            // Prefix, "7", Separator, "12". IsDragging stays true until DropCompleted clears it.
            args.Data.SetText(SortHelper.Prefix + string.Join(SortHelper.Separator, mm.Select(_ => _.ObjID)));
            args.AllowedOperations = DataPackageOperation.Copy;
            args.Data.RequestedOperation = DataPackageOperation.Copy;
            ZGlobalResources.IsDragging = true;
        }

        private void SwapChainHost_DropCompleted(UIElement sender, DropCompletedEventArgs k)
        {
            ZGlobalResources.IsDragging = false;
        }

        /// <summary>
        /// Does not recheck the prefix. It runs CanDrop again at the drop point and acts only on
        /// CreateCover, WorkOn or WorkWith. Every other result does nothing, and in all cases the
        /// hover highlight is cleared.
        /// </summary>
        private void SwapChainHost_DragDrop(object sender, Microsoft.UI.Xaml.DragEventArgs e)
        {
            PT point = e.GetPosition(this);
            object source = ZGlobalResources.DraggedObject(e);
            ThumbInfo target = GetThumbAtPoint(new DP(Convert.ToInt32(point.X), Convert.ToInt32(point.Y)));
            Drag allowed = DragDropCenter.CanDrop(source, target, this);

            switch (allowed)
            {
                case Drag.CreateCover:
                    ZGlobalResources.CreateCover(source, target.DBObject);

                    break;
                case Drag.WorkOn:
                    ZGlobalResources.WorkOn(source, target.DBObject);

                    break;
                case Drag.WorkWith:
                    ZGlobalResources.WorkWith(source, target.DBObject);

                    break;
            }

            ViewModel.HoveredOnDragEvent = null;
        }

        /// <summary>
        /// A null thumb starts no drag. The dragged item must be stored before StartDragAsync
        /// because DragStarting reads it to build the icon.
        /// </summary>
        private async void StartThumbDrag(ThumbInfo e, PointerRoutedEventArgs k)
        {
            if (e == null)
            {
                return;
            }

            ZGlobalResources.DraggedItem = e;

            var x = k.GetCurrentPoint(SwapChainPanel);
            // Awaited, not waited on: the drag's own events need the UI thread.
            await SwapChainHost.StartDragAsync(x);
        }
        #endregion

        #region Properties

        public int ThumbSize
        {
            get
            {
                return bmClass.Settings.ThumbSize;
            }
        }

        internal int BarHeight()
        {
            return bmClass.BarHeight();
        }

        /// <summary>
        /// The setter clamps the value through SetViewShift, then recalculates geometry and
        /// redraws.
        /// </summary>
        public int ViewShift
        {
            get
            {
                return bmClass.Settings.ViewShift;
            }

            set
            {
                SetViewShift(value);
                RecalculateGeometry();
                Refresh();
            }
        }

        public int ViewShiftMax
        {
            get
            {
                // BarHeight minus the control height, with a NaN height before layout counted as
                // 0. For example, a bar of 2000 in a 600-high control gives 1400. The result is
                // negative when the content is shorter than the view.
                return Convert.ToInt32(BarHeight() - (
                    double.IsNaN(ActualHeight) ? 0 : ActualHeight));
            }
        }

        private void SetViewShift(int value)
        {
            // A negative value, or content shorter than the view, gives 0. A value above BarHeight
            // minus ActualHeight is cut to that limit: bar 2000, height 600 and value 1500 give
            // 1400. The scrollbar is then synced to the stored value.
            if (value < 0 || BarHeight() < ActualHeight)
                bmClass.Settings.ViewShift = 0;
            else if (value > (BarHeight() - ActualHeight))
                bmClass.Settings.ViewShift =
                    Convert.ToInt32(BarHeight() - ActualHeight);
            else
                bmClass.Settings.ViewShift = value;
            VerticalScrollBar.Value = bmClass.Settings.ViewShift;
        }

        public void ScrollToOffset(int value)
        {
            // Turns the pixel offset into world units by dividing by WorldCoefficient and
            // flooring, so 250 with a coefficient of 4 gives 62. With no tracker the position
            // update is skipped, but the redraw, the layout and the event still run.
            _tracker?.TryUpdatePosition(new System.Numerics.Vector3(0, Convert.ToSingle(Math.Floor((double)value / (double)WorldCoefficient)), 0f));

            Refresh();

            // Groups are laid out again only when ApplySizes reports true.
            if (bmClass.ApplySizes())
            {
                UpdateGroupLayout();
            }

            OnViewShiftChanged2?.Invoke(this, new EventArgs());
        }

        #endregion

        #region Properties

        public int ClientWidth
        {
            get
            {
                // Width comes from the current application frame's pixel width, not from this
                // control.
                return Convert.ToInt32((Calretec.Models.ApplicationModel.CurrentModel.Frame.PixelsWidth));
            }
        }

        public Density ThumbSpacing
        {
            get
            {
                return bmClass.Settings.ThumbSpacing;
            }

            // SetDensity already recalculates geometry; sizes are then updated once more before
            // the redraw.
            set
            {
                SetDensity(value, false);
                bmClass.UpdateSizes();
                Refresh();
            }
        }

        /** <summary>
	 	 * Сохраняет необходимый размер эскизов и плотность показа.
	 	 * </summary>
	 	 */
        public void SetThumbSizeNoRefresh(int thumbSize, Density spacing)
        {
            // Stores the size as given, without the 0 default or range clamp that SetThumbSize
            // applies. It does not redraw or publish a size-changed message.
            bmClass.Settings.ThumbSize = thumbSize;
            SetDensity(spacing, true);
        }

        /** <summary>
	 	 * Сохраняет плотность показа.
	 	 * </summary>
	 	 */
        internal void SetDensity(Density value, bool noSignal)
        {
            // Stores the density and recalculates geometry without redrawing.
            bmClass.Settings.ThumbSpacing = value;
            RecalculateGeometry();
        }

        /// <summary>
        /// Sizes are updated and applied first, so the clamp in SetViewShift reads BarHeight after
        /// the new sizes take effect. Groups are laid out before the world height is set.
        /// </summary>
        public void RecalculateGeometry(int? viewShift = default)
        {
            bmClass.UpdateSizes();
            bmClass.ApplySizes();

            if (viewShift.HasValue)
            {
                this.SetViewShift(viewShift.Value);
            }

            UpdateGroupLayout();

            // The world is at least as tall as the control, so content shorter than the view still
            // fills the viewport.
            WorldHeightSet(Convert.ToInt32(Math.Max(BarHeight(), ActualHeight)), WorldCoefficient);

            this.VerticalScrollBar.Maximum = base.WorldHeight - ActualHeight;
            this.VerticalScrollBar.ViewportSize = ActualHeight;
        }

        /// <summary>
        /// Returns early when the size is unchanged, so no message is published. The locked
        /// thumbnail's Y is recorded before resizing so the view can follow its move.
        /// </summary>
        public void SetThumbSize(int value, bool immediately)
        {
            if (value == bmClass.Settings.ThumbSize)
            {
                return;
            }

            var yy = (ViewModel.LockedOnResizeThumbnail != null ? ViewModel.LockedOnResizeThumbnail.DrawRect.Y : 0);

            // A value of 0 means the default size of 160. Other values are clamped into
            // ThumbnailSizeRange, from X to Y. The published message carries the requested value,
            // not the clamped one.
            if (value == 0)
                bmClass.Settings.ThumbSize = 160;
            else
            {
                bmClass.Settings.ThumbSize = Math.Max(value, BasicConstant.ThumbnailSizeRange.X);
                bmClass.Settings.ThumbSize = Math.Min(bmClass.Settings.ThumbSize, BasicConstant.ThumbnailSizeRange.Y);
            }

            bmClass.UpdateSizes();
            bmClass.ApplySizes();

            // Scrolls by how far the locked thumbnail moved. With shift 1000 and its Y going from
            // 300 to 420, the offset becomes 1120.
            if (ViewModel.LockedOnResizeThumbnail != null)
                ScrollToOffset(bmClass.Settings.ViewShift + (ViewModel.LockedOnResizeThumbnail.DrawRect.Y - yy));

            RecalculateGeometry(viewShift: bmClass.Settings.ViewShift);
            // Images are reloaded at once only when asked; otherwise only the geometry changes
            // here.
            if (immediately)
            {
                this.RefreshThumbnails(false);
            }


            Messages.Instance.Publish(new ThumbnailsThumbSizeChanged(this, value));
        }

        #endregion

        /// <summary>
        /// Reapplies geometry with the current view shift so it is clamped again, then updates
        /// fonts and sizes before redrawing.
        /// </summary>
        public void RefreshNewThumbnails()
        {
            this.RecalculateGeometry(bmClass.Settings.ViewShift);
            bmClass.UpdateFonts();
            bmClass.EnsureCurrentSizes();
            Refresh();
        }

        #region IKeyEventReceiver Members

        /// <summary>
        /// Forwards key events to the same handlers the swap-chain host uses.
        /// </summary>
        public void PreviewKeyDown(object sender, RK eKey)
        {
            SwapChainHost_KeyDown(sender, eKey);
        }

        public void PreviewKeyUp(object sender, RK eKey)
        {
            SwapChainHost_KeyUp(sender, eKey);
        }

        #endregion

        private void SwapChainHost_KeyUp(object sender, RK eKey)
        {
            // The virtual key is converted and OR-ed with the current modifiers, so OnKeyUp sees
            // combinations such as Control plus A. Sizes are ensured and the view redrawn
            // afterwards.
            FK c = VirtualKeyConverter.Convert(eKey) | GetModifierKeys();

            OnKeyUp(new System.Windows.Forms.KeyEventArgs(c));

            bmClass.EnsureCurrentSizes();

            Refresh();
        }

        private void SwapChainHost_KeyDown(object sender, RK eKey)
        {
            // Same conversion as KeyUp; after handling, sizes are ensured and the view redrawn.
            FK c = VirtualKeyConverter.Convert(eKey) | GetModifierKeys();

            OnKeyDown(new System.Windows.Forms.KeyEventArgs(c));

            bmClass.EnsureCurrentSizes();

            Refresh();
        }

        #region Keyboard handler

        protected void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            ThumbInfo lastThumb = null;
            switch (ViewModel.ControlMode)
            {
                case ThumbViewMode.Slideshow:
                    // Переход по фотографиям слайдшоу
                    switch (e.KeyCode)
                    {
                        case System.Windows.Forms.Keys.Left:
                        case System.Windows.Forms.Keys.Down:
                        case System.Windows.Forms.Keys.Right:
                        case System.Windows.Forms.Keys.Up:
                        case System.Windows.Forms.Keys.PageDown:
                        case System.Windows.Forms.Keys.PageUp:
                        case System.Windows.Forms.Keys.Home:
                        case System.Windows.Forms.Keys.End:
                            // Navigation keys act only in Slideshow mode and only when there are
                            // thumbs.
                            if (ViewModel.Thumbs.Count == 0)
                            {
                                break;
                            }

                            // With nothing selected, the first visible thumb is selected so
                            // MoveSelection has a starting point.
                            if (ViewModel.Selection.Count == 0)
                            {
                                ViewModel.Selection.Add(ViewModel.GetFirstVisibleThumbnail());
                            }
                            // Extends the selection only when Shift is the sole modifier.
                            MoveSelection(e.KeyCode, e.Modifiers == System.Windows.Forms.Keys.Shift);
                            break;
                    }
                    break;

                default:
                    break;
            }

            // Checks the live modifiers, not e.Modifiers. Because && binds tighter than ||, only
            // confirmed thumbs are selected when the first thumb is a face needing confirmation,
            // or whenever faces are being confirmed.
            if (e.KeyCode == System.Windows.Forms.Keys.A && GetModifierKeys() == System.Windows.Forms.Keys.Control)
            {
                if (ViewModel.Thumbs.FirstOrDefault()?.DBObject is uStorage.ViewModel.FaceViewModel && ViewModel.FacesSelectionMode == FacesSelectionMode.NeedToConfirm || ViewModel.ConfirmingFaces)
                {
                    ViewModel.Selection.SetContent(ViewModel.Thumbs.Where(_ => _.Confirmed));
                }
                else
                {
                    ViewModel.Selection.SetContent(ViewModel.Thumbs);
                }

                EnsureLastSelectedPictureVisible(false);
            }

            else if (e.KeyCode == System.Windows.Forms.Keys.F2 && ViewModel.ControlMode == ThumbViewMode.Slideshow)
            {
                // F2 in slideshow renames the first visible thumb in the selection's order;
                // nothing happens if none is visible.
                if (ViewModel.Selection.Count > 0)
                {
                    foreach (ThumbInfo item in ViewModel.Selection)
                    {
                        if (item.IsVisible)
                        {
                            lastThumb = item;
                            break;
                        }
                    }

                    if (lastThumb != null)
                        BeginRename(lastThumb);
                }
            }

            // Обработка работы с группами

            else if ((e.KeyCode == System.Windows.Forms.Keys.D1 || e.KeyCode == System.Windows.Forms.Keys.D2 || e.KeyCode == System.Windows.Forms.Keys.D3))
            {
                // Shift with 1, 2 or 3 selects a group. This branch is reached only when the key
                // was neither Ctrl+A nor F2 in slideshow.
                if ((e.Modifiers == System.Windows.Forms.Keys.Shift) || (e.Modifiers == System.Windows.Forms.Keys.ShiftKey ||
                    e.Modifiers == System.Windows.Forms.Keys.LShiftKey))
                {
                    SelectGroup(e);
                }
            }
        }

        #endregion

    }
}
