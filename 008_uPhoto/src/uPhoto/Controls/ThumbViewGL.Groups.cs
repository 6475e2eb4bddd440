/*
 * Keeps the thumbnail view's groups in step with its flat thumbnail list. It fills the groups from
 * a thumbnail set, adds single pictures, splits a selection into a new group and releases
 * per-thumbnail resources. ViewModel.Thumbs holds every thumbnail in display order and each
 * GroupInfo holds its own subset, so the methods that add or insert a thumbnail update both.
 * Thumbnail references are counted through ThumbnailsProvider: loading increases the count, and
 * each release path decreases it and also frees the thumbnail's Raster. After the layout changes,
 * RecalculateGeometry or SetMinimalPanelSize has to run so positions match the new content.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using GraphicProcessor;
using Microsoft.Graphics.Canvas;
using Microsoft.UI.Xaml.Controls;
using Calretec;
using Calretec.BusinessLogic;
using Calretec.Models;
using Calretec.UI;
using Calretec.ViewModels;
using Calretec.WinUI;
using Calretec.WinUI.Infrastructure;
using Calretec.WinUI.ViewModels;
using uCoreServices;
using uCoreServices.Interfaces;
using uStorage.Data;
using static uStorage.DB;
using Colors = System.Windows.Media.Colors;
using Image = System.Windows.Controls.Image;
using Point = System.Drawing.Point;

namespace uPhoto.Controls
{
    // The global ThumbsLayout (a ThumbsViewBase) would hide the settings class meant here.
    using ThumbsLayout = Calretec.UI.ThumbsLayout;

    public partial class ThumbViewGL : ThumbsView, IDisposable, IThumbnailsView, IKeyEventReceiver
    {
        //Input: List of selected thumbnails. First thumbnail (list[0]) declare Parent Group where split was done.
        //Output: Split all selected thumbnails into new group
        public void ExtractToNewGroup(List<ThumbInfo> list, IThumbObject dbObj)
        {
            // The new group goes directly after the group that holds the first listed thumbnail.
            GroupInfo oldGroup = ViewModel.GroupOfThumb(list[0]);
            GroupInfo newGroup = new GroupInfo();

            newGroup.DBObject = dbObj;
            newGroup.Name = dbObj.GetName();
            ViewModel.Groups.Insert(ViewModel.Groups.IndexOf(oldGroup) + 1, newGroup);

            list.ForEach(thumb =>
            {
                // ToList takes a snapshot, and each listed thumbnail is matched against it. Every
                // match has its reference count lowered and, if it has one, its raster freed.
                ViewModel.Thumbs.ToList().ForEach(x =>
                {
                    if (x == thumb) ThumbnailsProvider.GetInstance().Thumbnails_DecreaseReferencesCounter(x);

                    if (x == thumb && x.Raster != null)
                        Raster.Release(x.Raster);
                });
            });
            newGroup.Thumbnails.AddRange(list);

            // Group positions (NativeY) are only valid after this recalculation, so it must come
            // before the scroll below.
            RecalculateGeometry(ViewShift);

            //Scroll to new "head"
            if (!list[0].IsVisible)
                SetViewShift(Convert.ToInt32(newGroup.NativeY - base.PixelsHeight + bmClass.Layout.GroupHeight +
                                            ThumbSize + bmClass.Layout.MarginTop +
                                            bmClass.Layout.RowsInterval));
        }

        //Input: None
        //Output: thumbnails to split into a new group
        //Single selection: the rest of its group from the selected thumbnail on (without the first one if it heads the group)
        //Multiple selection: all selected thumbnails
        public List<ThumbInfo> GetSplitCandidates()
        {
            List<ThumbInfo> ret = new List<ThumbInfo>();

            // With nothing selected, an empty list is returned.
            if (ViewModel.Selection.Count == 0)
                return ret;

            if (ViewModel.Selection.Count == 1)
            {
                GroupInfo currentGrp = ViewModel.GroupOfThumb(ViewModel.Selection[0]);
                // A selected thumbnail that belongs to no group gives an empty list.
                if (currentGrp == null)
                    return ret;

                if (currentGrp.Thumbnails.Count > 1)
                {
                    // Example: in a group of 5 with the selection at index 2, GetRange(2, 3)
                    // returns items 2, 3 and 4. With the selection at index 0, GetRange(1, 4)
                    // returns items 1 to 4.
                    if (currentGrp.Thumbnails.IndexOf(ViewModel.Selection[0]) == 0)
                        ret.AddRange(currentGrp.Thumbnails.GetRange(1, currentGrp.Thumbnails.Count - 1));
                    else
                        ret.AddRange(currentGrp.Thumbnails.GetRange(currentGrp.Thumbnails.IndexOf(ViewModel.Selection[0]),
                            currentGrp.Thumbnails.Count - currentGrp.Thumbnails.IndexOf(ViewModel.Selection[0])));
                }
                else
                {
                    // A one-thumbnail group returns that single thumbnail.
                    ret.AddRange(currentGrp.Thumbnails);
                }
            }
            else
            {
                ret.AddRange(ViewModel.Selection);
            }

            return ret;
        }


        private void ReleaseThumbnails()
        {
            // This is the only release loop here that takes the lock on ViewModel.Thumbs, so it
            // does not interleave with other code that locks the list.
            lock (ViewModel.Thumbs)
            {
                foreach (ThumbInfo th in ViewModel.Thumbs)
                {
                    ThumbnailsProvider.GetInstance().Thumbnails_DecreaseReferencesCounter(th);
                    if (th.Raster != null)
                        Raster.Release(th.Raster);
                }
            }
        }

        public ThumbInfo GetThumbAtPoint(Point pt)
        {
            // Hit-tests the point against the laid-out thumbnails and returns the thumbnail found
            // there.
            return FillContentThumbs(pt).ThumbRect_Object;
        }

        private void ClearSearchHighlights()
        {
            // The result of clearing the search highlights is applied to the thumbnails, and then
            // the view is redrawn.
            ApplyHighlights(SearchHighlights.Clear());

            base.Refresh();
        }

        public override void HandleDeviceLost()
        {
            // Thumbnail references and rasters are released first, and only then does the base
            // device-lost handling run.
            RecreateThumbnails();

            base._device_DeviceLost();
        }

        /// <summary>
        /// The handlers are stored in viewShiftChangedHandler, the same delegate that
        /// SetThumbnailsInGroups passes to LoadAllThumbnails. A compare-and-swap loop retries until
        /// no other thread has changed the field between the read and the write, so concurrent
        /// subscriptions are not lost without taking a lock.
        /// </summary>
        public event EventHandler OnLoadThumbnailsCompleted
        {
            add
            {
                EventHandler current, combined;
                do
                {
                    current = viewShiftChangedHandler;
                    combined = (EventHandler)Delegate.Combine(current, value);
                } while (Interlocked.CompareExchange(ref viewShiftChangedHandler, combined, current) != current);
            }
            remove
            {
                EventHandler current, reduced;
                do
                {
                    current = viewShiftChangedHandler;
                    reduced = (EventHandler)Delegate.Remove(current, value);
                } while (Interlocked.CompareExchange(ref viewShiftChangedHandler, reduced, current) != current);
            }
        }

        /// <summary>
        /// Removes the thumbnail from the flat list, its group, the selection and the visible
        /// highlights.
        /// </summary>
        private void RemoveThumb(ThumbInfo e)
        {
            ViewModel.Thumbs.Remove(e);
            ViewModel.GroupOfThumb(e).Thumbnails.Remove(e);
            ViewModel.Selection.Remove(e);
            ViewModel.VisibleHighlights.Remove(e);
        }

        public override void RecreateThumbnails()
        {
            foreach (ThumbInfo th in ViewModel.Thumbs)
            {
                ThumbnailsProvider.GetInstance().Thumbnails_DecreaseReferencesCounter(th);
                if (th.Raster != null)
                    Raster.Release(th.Raster);
            }
        }

        private void ResetVisualInstances()
        {
            // Thumbnail references are released before the collections are cleared, because the
            // loop needs the thumbnails still in ViewModel.Thumbs.
            DropEventReplacer();

            foreach (ThumbInfo th in ViewModel.Thumbs)
            {
                ThumbnailsProvider.GetInstance().Thumbnails_DecreaseReferencesCounter(th);
                if (th.Raster != null)
                    Raster.Release(th.Raster);
            }

            lock (ViewModel.Thumbs)
            {
                ViewModel.Groups.Clear();
                ViewModel.Thumbs.Clear();
                ViewModel.Selection.Clear();

                // Under the lock, the view scrolls back to the top and is marked Cleared.
                ScrollToOffset(0);
                ViewModel.ControlMode = ThumbViewMode.Cleared;
            }
        }

        private void ReleaseImages()
        {
            foreach (ThumbInfo th in ViewModel.Thumbs)
            {
                ThumbnailsProvider.GetInstance().Thumbnails_DecreaseReferencesCounter(th);
                if (th.Raster != null)
                    Raster.Release(th.Raster);
            }
        }

        private void SetVisualThumbProperties(ThumbInfo targetInfo, IThumbObject thumbObj)
        {
            // A thumbnail that is no longer in the view is ignored.
            if (!ViewModel.Thumbs.Contains(targetInfo))
                return;

            int index = ViewModel.Thumbs.IndexOf(targetInfo);

            // The stored thumbnail image is read from the database, and the stream is disposed
            // when this block ends.
            using (Stream image = DBInstance.Executor.Thumbnails_GetThumbnail((DbBase)thumbObj))
            {
                ThumbInfo ret = ThumbnailsProvider.GetInstance().CreateThumbInfoWithRaster(thumbObj, image, true);

                // The fresh raster and its properties are copied into the existing ThumbInfo
                // instead of replacing it. Groups, the selection and highlights keep pointing at
                // the same object.
                ViewModel.Thumbs[index].Raster = ret.Raster;
                ViewModel.Thumbs[index].Raster.Width = ret.Raster.Width;
                ViewModel.Thumbs[index].Raster.Height = ret.Raster.Height;
                ViewModel.Thumbs[index].Raster.Stride = ret.Raster.Stride;
                ViewModel.Thumbs[index].TextureBoundRectangle = ret.TextureBoundRectangle;
                ViewModel.Thumbs[index].DBObject = ret.DBObject;
                ViewModel.Thumbs[index].NativeY = ret.NativeY;
                ViewModel.Thumbs[index].IsValidResource = ret.IsValidResource;

                SetVisualThumbProperties(targetInfo, true);
                ViewModel.Thumbs[index].glImage.SetBrush1(targetInfo.glImage.Bitmap);

                base.Refresh();
            }
        }

        public void AddPictureFileToDefaultGroup(IThumbObject pic)
        {
            // The first picture added to an empty view creates a default group, and new pictures
            // are always appended to group 0.
            if (ViewModel.Groups.Count == 0)
                ViewModel.Groups.Add(new GroupInfo());

            if (ViewModel.Groups.Count > 0)
            {
                ThumbInfo ti = ThumbInfo.CreateThumbInfoEmpty(pic, false);
                SetVisualThumbProperties(ti, true, false);
                ViewModel.Thumbs.Add(ti);
                SetVisualThumbProperties(ti, true);

                ViewModel.Groups[0].Thumbnails.Add(ti);
                RecalculateGeometry(ViewShift);
            }
        }

        public void AddPictureFileToGroup(IThumbObject pic, IThumbObject after)
        {
            // The new picture goes before the thumbnail for `after`. Nothing happens if that
            // thumbnail is not found or belongs to no group.
            ThumbInfo testFirst = GetThumbAt(after);

            if (testFirst != null)
            {
                GroupInfo grp = ViewModel.GroupOfThumb(testFirst);

                if (grp != null)
                {
                    ThumbInfo ti = ThumbInfo.CreateThumbInfoEmpty(pic, false);
                    SetVisualThumbProperties(ti, true, false);
                    // The insert uses testFirst.Index for the flat list and the thumbnail's
                    // position within its own group, so both collections get it in front of
                    // `after`.
                    ViewModel.Thumbs.Insert(testFirst.Index, ti);
                    SetVisualThumbProperties(ti, true);

                    grp.Thumbnails.Insert(grp.Thumbnails.IndexOf(testFirst), ti);
                    RecalculateGeometry(ViewShift);
                }
            }
        }

        public void AddPictureToNewGroup(IThumbObject thumbnail)
        {
            // All existing groups and thumbnails are replaced by one group holding this picture.
            // The selection and highlights are reset.
            ScrollToOffset(0);

            ViewModel.Groups.SetContent(new[] { new GroupInfo() });
            ThumbInfo ti = ThumbInfo.CreateThumbInfoEmpty(thumbnail, false);
            SetVisualThumbProperties(ti, true, false);
            ViewModel.Thumbs.SetContent(new[] { ti });
            SetVisualThumbProperties(ti, true);

            ViewModel.Groups[0].Thumbnails.Add(ti);

            SetMinimalPanelSize();

            ViewModel.Selection.Clear();

            ResetAllHighlights(false);

            // The thumbnail is posted to the raster pipeline for decoding instead of being decoded
            // here.
            DataflowBlock.Post(ThumbsPipeline.RasterBlock, ti);
        }

        public void SetThumbnailsInGroups(ThumbnailsSet values, object? node, Size? parentSize = null)
        {
            // Four sources are created for each call. The node type picks one: faces, years and
            // months have their own source, and anything else, null included, uses the date
            // source.
            render1 = new DateThumbsSource(ViewModel) { Layout = new ThumbsLayout { View = this } };
            render2 = new FacesThumbsSource(ViewModel) { Layout = new ThumbsLayout { View = this } };
            render3 = new YearsThumbsSource(ViewModel) { Layout = new ThumbsLayout { View = this } };
            render4 = new MonthsThumbsSource(ViewModel) { Layout = new ThumbsLayout { View = this } };
            bmClass = render1;

            bmClass = node switch
            {
                Node_Faces => render2,
                Node_Years => render3,
                Node_Months => render4,
                _ => render1
            };

            // Estimates how many thumbnails fit on screen. Example: a height of 600 with ThumbSize
            // 100 and RowsInterval 20 gives a quotient of 5, so 6 rows. With 4 columns, at most 24
            // thumbnails count as in view.
            int RowsNumber = Convert.ToInt32(base.PixelsHeight / (ThumbSize + bmClass.Layout.RowsInterval) + 1);
            int ColsNumber = bmClass.Layout.ColumnCount;
            int thumbsNumberInView = Math.Min(values.Thumbnails.Sum(g => g.Value.Count),
                RowsNumber * ColsNumber);
            // When a parent size is given, the rows come from its height and the columns from its
            // width divided by ThumbSize, instead of the layout's ColumnCount.
            if (parentSize != null)
            {
                RowsNumber = Convert.ToInt32(parentSize.Value.Height / (ThumbSize + bmClass.Layout.RowsInterval) + 1);
                thumbsNumberInView = Math.Min(values.Thumbnails.Sum(g => g.Value.Count),
                    RowsNumber * (parentSize.Value.Width / ThumbSize));
            }

            thumbsNumberInView = Math.Max(0, thumbsNumberInView);
            ViewModel.Groups.SetContent(values.Groups);

            ConcurrentBag<ThumbInfo> thumbsToAdd = new();
            List<ThumbInfo> rasterReadyForDecoding = new(thumbsNumberInView);

            int thumbsNumber = 0;
            for (var x = 0; x < ViewModel.Groups.Count; x++)
            {
                var gr = ViewModel.Groups[x];
                var thumbsValues = values.Thumbnails[gr];
                int thumbsCount = thumbsValues.Count;
                gr.Thumbnails = new List<ThumbInfo>(thumbsCount);
                // Setting the count up front lets parallel workers write by index. Each index is
                // written by exactly one worker, so no lock is needed on gr.Thumbnails.
                CollectionsMarshal.SetCount(gr.Thumbnails, thumbsCount);

                // Разбиваем на батчи
                var batchSize = Math.Max(thumbsCount / Environment.ProcessorCount, 1);
                var partitioner = Partitioner.Create(0, thumbsCount, batchSize);

                // Распараллеливаем по батчам
                Parallel.ForEach(partitioner, new ParallelOptions() { MaxDegreeOfParallelism = Environment.ProcessorCount },
                    range =>
                    {
                        for (int thumb = range.Item1; thumb < range.Item2; thumb++)
                        {
                            ThumbInfo th = ThumbInfo.CreateThumbInfoEmpty(thumbsValues[thumb]);
                            thumbsToAdd.Add(th);
                            gr.Thumbnails[thumb] = th;

                            // thumbsNumber counts thumbnails in earlier groups and changes only
                            // after Parallel.ForEach returns, so this compares the thumbnail's
                            // overall position with the on-screen count. Because workers add under
                            // a lock, the list order is not the display order.
                            if (thumbsNumber + thumb < thumbsNumberInView)
                            {
                                lock (rasterReadyForDecoding)
                                    rasterReadyForDecoding.Add(th);
                            }
                        }
                    });

                thumbsNumber += thumbsCount;
                ViewModel.Thumbs.AddRange(gr.Thumbnails);
            }

            // Once the on-screen thumbnails are prefetched, the completion action loads all
            // thumbnails and passes the OnLoadThumbnailsCompleted handlers along.
            PrefetchAllThumbnails(rasterReadyForDecoding, () =>
            {
                LoadAllThumbnails(viewShiftChangedHandler);
            });

            // Моментальные картинки и заглушки по одной
            rasterReadyForDecoding.ForEach(SetMomentalThumbProperties);

            // Попутно начинаем инициировать растры
            Task.Run(LoadAllThumbnailsInBackground);

            ViewModel.Selection.Clear();
            SetMinimalPanelSize();
        }

        /// <summary>
        /// A null or empty list runs completeAction at once, on the caller's thread.
        /// </summary>
        internal void PrefetchAllThumbnails(List<ThumbInfo> td, Action completeAction)
        {
            if (td == null || td.Count == 0)
            {
                completeAction?.Invoke();
                return;
            }
            
            // Example: 10 thumbnails on 4 processors gives chunks of 3, 3, 3 and 1, processed in
            // parallel. ForAll returns only after every chunk is done.
            td.Chunk((int)Math.Ceiling((double)td.Count / Environment.ProcessorCount))
                .AsParallel()
                .WithDegreeOfParallelism(Environment.ProcessorCount)
                .ForAll(chunk =>
                {
                    foreach (var t in chunk)
                    {
                        var th = t;

                        ThumbsViewExtensions theLock;
                        if (th.DBObject is uStorage.Data.PictureFile efile)
                        {
                            // The lock is taken per object ID, so the same picture's reference
                            // count is not raised by two threads at once. A thumbnail with no
                            // DBObject uses key 0.
                            theLock = ThumbsViewExtensions.GetLock(efile.ObjID, false);
                            lock (theLock)
                            {
                                // The second argument is true only when no completion action was
                                // given.
                                ThumbnailsProvider.GetInstance().Thumbnails_IncreaseReferencesCounter(th.DBObject, 
                                    completeAction == null);
                            }
                        }
                        else
                        {
                            var pfile = th.DBObject;
                            theLock = ThumbsViewExtensions.GetLock(pfile?.ObjID ?? 0, false);
                            lock (theLock)
                            {
                                ThumbnailsProvider.GetInstance().Thumbnails_IncreaseReferencesCounter(th.DBObject,
                                    completeAction == null);
                            }
                        }
                    }
                });

            // completeAction runs on the thread pool after all counts are raised, so this method
            // does not wait for it.
            if (completeAction != null) 
                Task.Run(completeAction);
        }

        private void RemoveDuplicates()
        {
            // ThumbInfo equality decides which entries count as repeated. An item is put in
            // duplicates when it is seen a second time, and RemoveAll then drops every entry equal
            // to an item in that set.
            HashSet<ThumbInfo> visited = new HashSet<ThumbInfo>();
            HashSet<ThumbInfo> duplicates = new HashSet<ThumbInfo>();

            foreach (var item in ViewModel.Thumbs)
            {
                if (!visited.Contains(item))
                    visited.Add(item);
                else
                    duplicates.Add(item);
            }

            ViewModel.Thumbs.RemoveAll(x => duplicates.Contains(x));
        }
    }
}
