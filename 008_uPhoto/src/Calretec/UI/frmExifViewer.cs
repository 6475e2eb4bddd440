/*
 * Lists the EXIF tags of one image as description and value rows, leaving out tags whose
 * descriptions mention a thumbnail or "markernote". Init fills the list. Closing the window only
 * hides it, so one instance can be filled again by later Init calls.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;

using uPhoto;
using uPhoto.Controls;
using Calretec.BusinessLogic;
using GraphicProcessor.Exif;

namespace Calretec.UI
{
    public partial class frmExifViewer : FormTR
    {
        private ExifTagCollection m_tags;

        public frmExifViewer()
        {
            InitializeComponent();
        }

        #region General
        public override void Translate()
        {
            this.Text = TR.frmMain.Exif_properties;
            this.m_btnClose.Text = TR.Buttons.Close;
            this.m_lblFilename.Text = TR.General.Filename;
            this.m_clmDescription.Text = TR.General.Description;
            this.m_clmVaue.Text = TR.General.Value;
        }
        #endregion

        #region Methods
        public void Init(string path, ExifTagCollection tags)
        {
            this.m_lbFilename.Text = path;
            // Clearing first keeps rows from earlier Init calls on a reused window from adding up.
            this.m_lvExifs.Items.Clear();
            m_tags = tags;

            foreach (var tag in m_tags)
            {
                // Matching is a case-insensitive substring test; for example, a description
                // "Thumbnail Offset" is skipped. A tag with a null Description throws here.
                if (tag.Description.ToLower().Contains("thumbnail")) continue;
                else
                    if (!tag.Description.ToLower().Contains("markernote")) m_AddExifTag(tag);
            }
        }

        private void m_AddExifTag(ExifTag exif)
        {
            // Each remaining tag gives one row: the description in the first column and the value
            // as its sub-item.
            m_lvExifs.Items.Add(exif.Description).SubItems.Add(exif.Value);
        }
        #endregion

        #region Event handlers

        private void m_btnClose_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Cancelling turns every close into a hide, which keeps the form and its controls
            // alive for the next Init.
            e.Cancel = true;
            this.Hide();
        }
        #endregion
    }
}
