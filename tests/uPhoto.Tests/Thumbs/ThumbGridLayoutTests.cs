using System.Drawing;
using System.Linq;
using Calretec.UI;
using Calretec.ViewModels;
using uPhoto.Controls;
using Xunit;

namespace uPhoto.Tests.Thumbs
{
    /// <summary>
    /// The thumbnail grid's layout (ThumbRenderBase, which ThumbViewGL lays its content out with):
    /// columns from the view width, rows of thumbnail plus row interval, group headers, the
    /// scroll offset and what counts as in view. Sizes are those of Calretec.UI.ThumbsLayout:
    /// thumbnails 160, row interval 64, header 64, margin 8; Normal density leaves 12 between columns.
    /// </summary>
    public class ThumbGridLayoutTests
    {
        private sealed class Grid : ThumbRenderBase
        {
            private readonly int width;
            private readonly int height;

            public Grid(ThumbsViewModel model, int width, int height)
                : base(model)
            {
                this.width = width;
                this.height = height;
                Layout.ThumbSpacing = Density.Normal;
            }

            public override int ViewWidth => width;

            public override int ViewHeight => height;
        }

        private static GroupInfo Group(ThumbsViewModel model, int count)
        {
            var group = new GroupInfo();
            for (int i = 0; i < count; i++)
            {
                var thumb = new ThumbInfo { Index = model.Thumbs.Count };
                group.Thumbnails.Add(thumb);
                model.Thumbs.Add(thumb);
            }

            model.Groups.Add(group);
            return group;
        }

        [Fact]
        public void The_view_width_gives_the_columns_after_the_margins_and_at_least_one()
        {
            var model = new ThumbsViewModel();

            // 1000 - 2 * 8 + 12 = 996 holds five columns of 160 + 12.
            var grid = new Grid(model, 1000, 600);
            grid.UpdateSizes();
            Assert.Equal(5, grid.Layout.ColumnCount);

            // Compact density leaves 4 between columns: 996 - 8 = 988 holds six of 164.
            grid.Layout.ThumbSpacing = Density.Compact;
            grid.UpdateSizes();
            Assert.Equal(6, grid.Layout.ColumnCount);

            var narrow = new Grid(model, 100, 600);
            narrow.UpdateSizes();
            Assert.Equal(1, narrow.Layout.ColumnCount);
        }

        [Fact]
        public void Groups_stack_a_header_then_rows_of_thumbnail_plus_row_interval()
        {
            var model = new ThumbsViewModel();
            GroupInfo first = Group(model, 7);
            GroupInfo second = Group(model, 3);
            var grid = new Grid(model, 1000, 2000);
            grid.UpdateSizes();

            grid.ApplySizes();

            // First header at the margin; its seven thumbnails fill a row of five and one of two.
            Assert.Equal(8, first.NativeY);
            Assert.Equal(8 + 64, first.Thumbnails[0].NativeY);
            Assert.Equal(new Rectangle(8 + 4 * 172, 72, 160, 160), first.Thumbnails[4].DrawRect);
            Assert.Equal(new Rectangle(8 + 172, 72 + 224, 160, 160), first.Thumbnails[6].DrawRect);
            // The caption band is the row interval under the thumbnail.
            Assert.Equal(new Rectangle(8 + 172, 72 + 224 + 160, 160, 64), first.Thumbnails[6].TextRectangle);
            Assert.Equal(64 + 2 * 224, first.Height);

            // The second group starts right under the first.
            Assert.Equal(8 + 64 + 2 * 224, second.NativeY);
            Assert.Equal(second.NativeY + 64, second.Thumbnails[0].NativeY);
            Assert.Equal(3, grid.Layout.RowCount);
            Assert.Equal(second.NativeY + 64 + 224 + 8, grid.BarHeight());

            // A bigger row interval moves every later row down by the difference.
            grid.Layout.RowsInterval = 100;
            grid.ApplySizes();
            Assert.Equal(72 + 260, first.Thumbnails[6].NativeY);
        }

        [Fact]
        public void A_collapsed_group_keeps_its_header_only_and_its_thumbnails_are_out_of_view()
        {
            var model = new ThumbsViewModel();
            GroupInfo first = Group(model, 7);
            GroupInfo second = Group(model, 3);
            first.IsCollapsed = true;
            var grid = new Grid(model, 1000, 2000);
            grid.UpdateSizes();

            grid.ApplySizes();

            Assert.Equal(64, first.Height);
            Assert.Equal(8 + 64, second.NativeY);
            Assert.All(first.Thumbnails, t => Assert.False(t.IsVisible));
            Assert.Equal(second.Thumbnails, model.VisibleThumbs);
            Assert.Equal(1, grid.Layout.RowCount);
        }

        [Fact]
        public void The_scroll_offset_moves_what_is_drawn_and_decides_what_is_in_view()
        {
            var model = new ThumbsViewModel();
            GroupInfo group = Group(model, 20);
            // Four rows of five; the view is 300 high.
            var grid = new Grid(model, 1000, 300);
            grid.UpdateSizes();

            Assert.True(grid.ApplySizes());
            // Rows at 72 and 296 touch the top 300 pixels.
            Assert.Equal(group.Thumbnails.Take(10), model.VisibleThumbs);
            Assert.Equal(0, grid.Layout.MinVisibleThumbnail);
            // The same layout again changes nothing.
            Assert.False(grid.ApplySizes());

            grid.Layout.ViewShift = 400;
            Assert.True(grid.ApplySizes());

            // Content positions stay; drawn positions move up by the offset.
            Assert.Equal(296, group.Thumbnails[5].NativeY);
            Assert.Equal(296 - 400, group.Thumbnails[5].DrawRect.Y);
            // The second row ends at 296 + 224 = 520 > 400, the fourth starts at 744 >= 700.
            Assert.Equal(group.Thumbnails.Skip(5).Take(10), model.VisibleThumbs);
            Assert.Equal(5, grid.Layout.MinVisibleThumbnail);
            Assert.False(group.Thumbnails[0].IsVisible);
            Assert.False(group.Thumbnails[15].IsVisible);
        }
    }
}
