using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Calretec.UI;
using Calretec.ViewModels;

namespace uPhoto.Controls
{
    /// <summary>
    /// Lays out a thumbnail grid: each group's header followed by its thumbnails in rows, in
    /// content coordinates (NativeY, from the top of the content), and their rectangles in the
    /// view at the current scroll offset (DrawRect = content position minus ViewShift). Sizes are
    /// in physical pixels and come from Layout: ThumbSize, RowsInterval (the space under each row,
    /// which holds the captions), GroupHeight, MarginTop and ThumbSpacing.
    /// </summary>
    public abstract class ThumbRenderBase
    {
        /// <summary>Horizontal gap between thumbnails at Compact and at Normal density.</summary>
        private const int CompactGap = 4;

        private const int NormalGap = 12;

        private int contentHeight;

        private int appliedWidth = -1;

        protected ThumbRenderBase(ThumbsViewModel viewModel)
        {
            ViewModel = viewModel;
        }

        public ThumbsViewModel ViewModel { get; }

        public Calretec.UI.ThumbsLayout Layout { get; set; } = new Calretec.UI.ThumbsLayout();

        /// <summary>The layout values (the same object as Layout).</summary>
        public Calretec.UI.ThumbsLayout Settings => Layout;

        /// <summary>Width of the view in physical pixels.</summary>
        public virtual int ViewWidth => Layout.View?.PixelsWidth ?? 0;

        /// <summary>Height of the view in physical pixels.</summary>
        public virtual int ViewHeight => Layout.View?.PixelsHeight ?? 0;

        /// <summary>Horizontal gap between two thumbnails of a row.</summary>
        public int Gap => Layout.ThumbSpacing == Density.Compact ? CompactGap : NormalGap;

        /// <summary>Distance from the top of one row to the top of the next.</summary>
        public int RowPitch => Layout.ThumbSize + Layout.RowsInterval;

        /// <summary>Distance from the left of one column to the left of the next.</summary>
        public int ColumnPitch => Layout.ThumbSize + Gap;

        /// <summary>The first layout, when the view has loaded.</summary>
        public virtual void Initialize()
        {
            UpdateFonts();
            UpdateSizes();
            ApplySizes();
        }

        /// <summary>
        /// Works out how many thumbnails fit in a row: as many columns as the view width holds
        /// after the left and right margins, and at least one.
        /// </summary>
        public virtual void UpdateSizes()
        {
            int width = ViewWidth;
            int usable = width - 2 * Layout.MarginTop + Gap;
            Layout.ColumnCount = Math.Max(1, usable / Math.Max(1, ColumnPitch));
            appliedWidth = width;
        }

        /// <summary>
        /// Lays out again when the view width changed since the columns were worked out.
        /// </summary>
        public void EnsureCurrentSizes()
        {
            if (appliedWidth != ViewWidth)
            {
                UpdateSizes();
                ApplySizes();
            }
        }

        /// <summary>The fonts changed: the measured texts are dropped.</summary>
        public virtual void UpdateFonts()
        {
            CanvasTextRenderer.ClearCaches();
        }

        /// <summary>Height of the whole content, which the scroll bar spans.</summary>
        public int BarHeight() => contentHeight;

        /// <summary>
        /// Places every group header and thumbnail, marks which are in view, and fills the view
        /// model's visible thumbnails. Returns whether the visible thumbnails changed.
        /// </summary>
        public virtual bool ApplySizes()
        {
            int columns = Math.Max(1, Layout.ColumnCount);
            int viewShift = Layout.ViewShift;
            int viewHeight = ViewHeight;
            int width = Math.Max(ViewWidth, 2 * Layout.MarginTop + columns * ColumnPitch - Gap);
            var visible = new List<ThumbInfo>();
            int y = Layout.MarginTop;
            int rows = 0;

            if (ViewModel.Groups.Count == 0)
            {
                y = PlaceThumbnails(ViewModel.Thumbs, y, columns, viewShift, viewHeight, visible, ref rows);
            }
            else
            {
                foreach (GroupInfo group in ViewModel.Groups)
                {
                    group.NativeY = y;
                    group.DrawRect = new Rectangle(0, y - viewShift, width, Layout.GroupHeight);
                    y += Layout.GroupHeight;
                    if (!group.IsCollapsed)
                    {
                        y = PlaceThumbnails(group.Thumbnails, y, columns, viewShift, viewHeight, visible, ref rows);
                    }
                    else
                    {
                        foreach (ThumbInfo thumb in group.Thumbnails)
                        {
                            thumb.IsVisible = false;
                        }
                    }

                    group.Height = y - group.NativeY;
                    group.IsVisible = IsInView(group.NativeY - viewShift, group.Height, viewHeight);
                }
            }

            contentHeight = y + Layout.MarginTop;
            Layout.RowCount = rows;
            Layout.MinVisibleThumbnail = visible.Count > 0 ? visible[0].Index : 0;

            bool changed = !visible.SequenceEqual(ViewModel.VisibleThumbs);
            ViewModel.VisibleThumbs = visible;
            return changed;
        }

        /// <summary>
        /// Places the thumbnails in rows from y; returns the y under the last row.
        /// </summary>
        private int PlaceThumbnails(IList<ThumbInfo> thumbs, int y, int columns, int viewShift, int viewHeight, List<ThumbInfo> visible, ref int rows)
        {
            int count = thumbs?.Count ?? 0;
            for (int i = 0; i < count; i++)
            {
                ThumbInfo thumb = thumbs[i];
                int x = Layout.MarginTop + (i % columns) * ColumnPitch;
                thumb.NativeY = y + (i / columns) * RowPitch;
                thumb.DrawRect = new Rectangle(x, thumb.NativeY - viewShift, Layout.ThumbSize, Layout.ThumbSize);
                thumb.TextRectangle = new Rectangle(x, thumb.DrawRect.Bottom, Layout.ThumbSize, Layout.RowsInterval);
                thumb.IsVisible = IsInView(thumb.DrawRect.Y, RowPitch, viewHeight);
                if (thumb.IsVisible)
                {
                    visible.Add(thumb);
                }
            }

            int groupRows = (count + columns - 1) / columns;
            rows += groupRows;
            return y + groupRows * RowPitch;
        }

        /// <summary>A band from top of the given height overlaps the view.</summary>
        private static bool IsInView(int top, int height, int viewHeight) => top + height > 0 && top < viewHeight;
    }

    /// <summary>The grid of a plain thumbnail view.</summary>
    public sealed class ThumbRender : ThumbRenderBase
    {
        public ThumbRender(ThumbsViewModel viewModel)
            : base(viewModel)
        {
        }
    }

    /// <summary>The grid of photos grouped by date.</summary>
    public sealed class DateThumbsSource : ThumbRenderBase
    {
        public DateThumbsSource(ThumbsViewModel viewModel)
            : base(viewModel)
        {
        }
    }

    /// <summary>The grid of people and faces.</summary>
    public sealed class FacesThumbsSource : ThumbRenderBase
    {
        public FacesThumbsSource(ThumbsViewModel viewModel)
            : base(viewModel)
        {
        }
    }

    /// <summary>The grid of photos grouped by year.</summary>
    public sealed class YearsThumbsSource : ThumbRenderBase
    {
        public YearsThumbsSource(ThumbsViewModel viewModel)
            : base(viewModel)
        {
        }
    }

    /// <summary>The grid of photos grouped by month.</summary>
    public sealed class MonthsThumbsSource : ThumbRenderBase
    {
        public MonthsThumbsSource(ThumbsViewModel viewModel)
            : base(viewModel)
        {
        }
    }
}
