/*
 * Checks how OrthoState splits a bitmap size into tile rectangles and how GLRect scales a
 * fractional rectangle to pixels.
 */
using System.Drawing;
using Calretec.BusinessLogic;
using Calretec.BusinessLogic.OrthoView;
using Xunit;

namespace uPhoto.Tests.Viewer
{
    public class ViewerTests
    {
        [Fact]
        public void A_photo_is_cut_into_tiles_whose_last_column_and_row_hold_the_rest()
        {
            var frame = new OrthoState();

            frame.SetBitmapSize(new Size(1200, 700));

            // 1200 is two 512 columns plus 176, and 700 is one 512 row plus 188, which gives three
            // columns and two rows.
            Assert.Equal(3, frame.ColumnCount);
            Assert.Equal(2, frame.RowCount);
            Assert.Equal(new Rectangle(0, 0, 512, 512), frame.GetTileSource(0, 0));
            // The last tile starts at 2×512 and 1×512 and keeps only the remainder.
            Assert.Equal(new Rectangle(1024, 512, 176, 188), frame.GetTileSource(2, 1));

            // A photo of whole tiles gets no empty column or row.
            frame.SetBitmapSize(new Size(1024, 512));
            Assert.Equal(2, frame.ColumnCount);
            Assert.Equal(1, frame.RowCount);
        }

        [Fact]
        public void A_face_box_is_projected_from_fractions_onto_the_image_size_rounding_half_to_even()
        {
            var face = new GLRect { Rectangle = new RectangleF(0.25f, 0.5f, 0.1f, 0.2f) };

            // Each fraction scales by its own axis: 0.25×800, 0.5×600, 0.1×800 and 0.2×600.
            Assert.Equal(new Rectangle(200, 300, 80, 120), face.Project(new Size(800, 600)));
            // 0.5 of 5 pixels is 2.5, which rounds to 2.
            Assert.Equal(2, new GLRect { Rectangle = new RectangleF(0.5f, 0, 0, 0) }.Project(new Size(5, 5)).X);
        }
    }
}
