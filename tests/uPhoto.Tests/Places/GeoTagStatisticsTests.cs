/*
 * Checks that GeoTagStatisticsViewModel.SetCounts turns five counts into caption labels and raises
 * one change notification. The invariant culture is set so that 12345 formats as "12,345", and the
 * previous culture is restored afterwards.
 */
using System.Collections.Generic;
using System.Globalization;
using Calretec.View;
using uPhoto;
using Xunit;

namespace uPhoto.Tests.Places
{
    public class GeoTagStatisticsTests
    {
        [Fact]
        public void SetCounts_puts_each_count_after_its_caption_and_notifies_every_property()
        {
            CultureInfo previous = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var model = new GeoTagStatisticsViewModel();
                var changed = new List<string>();
                model.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

                // The arguments map in order to GPS yes, GPS no, IPTC yes, IPTC no and library
                // total, as the asserts show.
                model.SetCounts(12345, 7, 30, 12322, 12352);

                Assert.Equal(TR.Places.Photos_with_GPS_tag + "12,345", model.LblGPSYes);
                Assert.Equal(TR.Places.Photos_without_GPS_tag + "7", model.LblGPSNo);
                Assert.Equal(TR.Places.Photos_with_IPTC_data + "30", model.LblIPTCYes);
                Assert.Equal(TR.Places.Photos_without_IPTC_data + "12,322", model.LblIPTCNo);
                Assert.Equal(TR.Places.Photos_in_the_Library + "12,352", model.LblTotal);
                Assert.Equal(TR.Places.View_All, model.LblViewAll);
                // A single notification with a null property name tells bindings that every
                // property changed.
                Assert.Equal(new string[] { null }, changed);
            }
            finally
            {
                CultureInfo.CurrentCulture = previous;
            }
        }
    }
}
