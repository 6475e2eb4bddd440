/*
 * Windows Forms panel that shows photo counts next to "view all" links. Translate sets the
 * localized title and link texts. Init replaces the designer placeholders with counts. Each link
 * click raises OnShowPhotos with a null sender and an integer code.
 */
using System;
using System.Windows.Forms;
using Calretec.ViewModel;
using System.CodeDom;

namespace Calretec.UI.GeoMap
{
    public partial class PlacesInfo : uPhoto.Controls.UserControlTR
    {
        public override void Translate()
        {
            base.Translate();

            this.label1.Text = uPhoto.TR.Tree.Places;
            // All four links share the single View_All text.
            this.lbl_allphotos.Text = this.lbl_viewAll1.Text = this.lbl_viewAll3.Text = this.lbl_hasIptc.Text = uPhoto.TR.Places.View_All;
        }

        public event EventHandler<int> OnShowPhotos;

        public PlacesInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each label gets its localized prefix with the count appended directly, with no
        /// separator. For example, gpsyes = 12 gives the GPS prefix followed by "12".
        /// </summary>
        public void Init(int gpsyes, int gpsno, int iptcyes, int iptcno, int total)
        {
            this.lblHold.Text = $"{uPhoto.TR.Places.Photos_with_GPS_tag}{gpsyes}";
            this.lbl_gps.Text = $"{uPhoto.TR.Places.Photos_with_IPTC_data}{iptcyes}";
            this.lbl_allphotos2.Text = $"{uPhoto.TR.Places.Photos_without_GPS_tag}{gpsno}";
            this.lbl_notaggedIptc.Text = $"{uPhoto.TR.Places.Photos_in_the_Library}{total}";
            this.lbl_notaggedGps.Text = $"{uPhoto.TR.Places.Photos_without_IPTC_data}{iptcno}";
        }

        /// <summary>
        /// Wired to lbl_viewAll1 in the designer and raises code 0.
        /// </summary>
        private void Lbl_allphotos_Click(object sender, EventArgs e)
        {
            OnShowPhotos.Invoke(null, 0);
        }

        /// <summary>
        /// Wired to lbl_allphotos and raises code 1.
        /// </summary>
        private void lbl_viewAll1_Click(object sender, EventArgs e)
        {
            OnShowPhotos.Invoke(null, 1);
        }

        /// <summary>
        /// Wired to lbl_hasIptc and raises code 2.
        /// </summary>
        private void Lbl_viewAll2_Click(object sender, EventArgs e)
        {
            OnShowPhotos.Invoke(null, 2);
        }

        /// <summary>
        /// Wired to lbl_viewAll3 and raises code 3.
        /// </summary>
        private void lbl_viewAll3_Click(object sender, EventArgs e)
        {
            OnShowPhotos.Invoke(null, 3);
        }
    }
}
