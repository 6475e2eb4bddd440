/*
 * Shows a fixed-size, centred dialog reporting that synchronisation of a Flickr or Google album
 * failed, and lets the user skip that album or cancel. The caller picks the Init overload that
 * matches the album type, so the heading names the album and the service, and then shows the form.
 * Afterwards the caller reads DialogResult: Skip closes with OK and Cancel closes with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace uPhoto
{
    public class frmFlickrAlbumError : Calretec.UI.FormTR, uPhoto.Controls.ITranslate
    {
        #region Designer vars
        private System.ComponentModel.IContainer components = null;
        private Label error_occured_Flickr;
        private Button btnSkip;
        private Button btnCancel;
        private Label lblFeed_could_not_be_found;
        #endregion
        #region Constructor

        public frmFlickrAlbumError()
        {
            InitializeComponent();
        }
        #endregion
        #region Methods
        /// <summary>
        /// Left empty because every visible string is set in Init, which needs the album name to
        /// format the heading.
        /// </summary>
        public override void Translate()
        {
        }
        /// <summary>
        /// Both overloads fill the same two labels and the title, so the form layout is shared;
        /// only the heading text and the title differ by service.
        /// </summary>
        public void Init(uStorage.Data.FlickrAlbum album)
        {
            error_occured_Flickr.Text = string.Format(TR.frmFlickrAlbumError.error_occured_Flickr, album.Name);
            lblFeed_could_not_be_found.Text = TR.frmFlickrAlbumError.The_feed_could_not_be_found;
            Text = TR.frmFlickrAlbumError.Synchronization_with_Flickr;
        }
        public void Init(uStorage.Data.GoogleAlbum album)
        {
            error_occured_Flickr.Text = string.Format(TR.frmFlickrAlbumError.error_occured_Google, album.Name);
            lblFeed_could_not_be_found.Text = TR.frmFlickrAlbumError.The_feed_could_not_be_found;
            Text = TR.frmFlickrAlbumError.Synchronization_with_Google_Photos;
        }
        #endregion
        #region Event Handlers
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        /// <summary>
        /// OK here means skip this album, so callers must not read OK as success.
        /// </summary>
        private void btnSkip_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
        #endregion
        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.error_occured_Flickr = new Label();
            this.btnSkip = new Button();
            this.btnCancel = new Button();
            this.lblFeed_could_not_be_found = new Label();
            this.SuspendLayout();
            // 
            // error_occured_Flickr
            // 
            this.error_occured_Flickr.Dock = DockStyle.Top;
            this.error_occured_Flickr.Font = new Font("HeaderFont", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.error_occured_Flickr.Location = new Point(0, 0);
            this.error_occured_Flickr.Name = "error_occured_Flickr";
            this.error_occured_Flickr.Size = new Size(519, 48);
            this.error_occured_Flickr.TabIndex = 0;
            this.error_occured_Flickr.Text = "";
            this.error_occured_Flickr.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnSkip
            // 
            this.btnSkip.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnSkip.Font = new Font("BodyFont", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnSkip.Location = new Point(263, 96);
            this.btnSkip.Name = "btnSkip";
            this.btnSkip.Size = new Size(105, 30);
            this.btnSkip.TabIndex = 8;
            this.btnSkip.Text = "Skip";
            this.btnSkip.UseVisualStyleBackColor = true;
            this.btnSkip.Click += new EventHandler(this.btnSkip_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancel.Font = new Font("BodyFont", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new Point(394, 96);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(105, 30);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // lblFeed_could_not_be_found
            // 
            this.lblFeed_could_not_be_found.Dock = DockStyle.Top;
            this.lblFeed_could_not_be_found.Font = new Font("BodyFont", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblFeed_could_not_be_found.Location = new Point(0, 48);
            this.lblFeed_could_not_be_found.Name = "lblFeed_could_not_be_found";
            this.lblFeed_could_not_be_found.Padding = new Padding(32, 0, 32, 0);
            this.lblFeed_could_not_be_found.Size = new Size(519, 30);
            this.lblFeed_could_not_be_found.TabIndex = 11;
            this.lblFeed_could_not_be_found.Text = "";
            this.lblFeed_could_not_be_found.TextAlign = ContentAlignment.TopCenter;
            // 
            // frmFlickrAlbumError
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(519, 138);
            this.Controls.Add(this.lblFeed_could_not_be_found);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSkip);
            this.Controls.Add(this.error_occured_Flickr);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFlickrAlbumError";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
