/*
 * Asks how to publish a Flickr share task and writes the user's choices back into that task. The
 * caller runs Init with the task and account, shows the form, then checks DialogResult. On OK,
 * Task holds the chosen size, privacy and trimmed set name. On Cancel, ChangeAccount tells a plain
 * cancel apart from a request to switch accounts. Translate fills the size list and the Shown
 * handler then selects defaults, so the combo boxes must hold items before the form is shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace uPhoto;

public class frmFlickrUploadOptions : Calretec.UI.FormTR, uPhoto.Controls.ITranslate
{
    #region Local vars
    private uStorage.Data.TaskFlickrShare mTask;
    /// <summary>
    /// Set only by the Change Accounts button, which closes with Cancel, so the caller must check
    /// this flag to tell the two cancel paths apart.
    /// </summary>
    private bool mChangeAccount = false;

    #endregion
    #region Designer vars
    private System.ComponentModel.IContainer components = null;
    private Label lQuestion;
    private Label lPrivacy;
    private Button btnPublish;
    private Button btnCancel;
    private Label lSize;
    private Label lShareFotos;
    private ComboBox cbPrivacy;
    private ComboBox cbSize;
    private Button btnChangeAccounts;
    private Label lSetName;
    private TextBox tbSetName;
    private Label lRAW_or_DNG;
    private Label l_RAW_or_DNG;
    #endregion
    #region Constructor

    public frmFlickrUploadOptions()
    {
        InitializeComponent();
    }
    #endregion
    #region Methods

    public override void Translate()
    {
        lSetName.Text = TR.SharePhotos.Set_name;
        lPrivacy.Text = TR.SharePhotos.Photos_viewable_by;
        lSize.Text = TR.SharePhotos.Photo_size;
        l_RAW_or_DNG.Text = TR.SharePhotos.Flickr_does_not_support_upload_of_RAW;
        btnCancel.Text = TR.Buttons.Cancel;
        btnChangeAccounts.Text = TR.Buttons.Change_Accounts;
        btnPublish.Text = TR.Buttons.Publish;
        Text = TR.SharePhotos.Upload_to_Flickr;
        // The size items are rebuilt in index order, because btnSave_Click casts SelectedIndex
        // straight to FlickrUploadResize: item 0 maps to enum value 0, and so on.
        cbSize.Items.Clear();
        cbSize.Items.Add(TR.SharePhotos.Web_faster);
        cbSize.Items.Add(TR.SharePhotos.Optimized_faster);
        cbSize.Items.Add(TR.SharePhotos.Actual_Size);
    }
    public uStorage.Data.TaskFlickrShare Task
    {
        get { return mTask; }
    }
    public bool ChangeAccount
    {
        get { return mChangeAccount; }
        set { mChangeAccount = value; }
    }
    public void Init(uStorage.Data.TaskFlickrShare task, uStorage.Data.WebAccountFlickr acc)
    {
        this.mTask = task;
        // With NoSet the photos are not grouped into a set, so the set-name row is hidden;
        // otherwise the album name is prefilled and selected so typing replaces it.
        if (mTask.NoSet)
        {
            lQuestion.Text = TR.SharePhotos.Do_you_want_to_publish_photos_to_Flickr;
            lShareFotos.Text = string.Format(TR.SharePhotos.This_publishes_photos_into_Flickr, acc.Username);
            lSetName.Visible = false;
            tbSetName.Visible = false;
        }
        else
        {
            lQuestion.Text = string.Format(TR.SharePhotos.Do_you_want_to_publish_0_to_Flickr, mTask.FlickAlbumName);
            lShareFotos.Text = string.Format(TR.SharePhotos.This_creates_a_set_of_photos_in_0_Flickr, acc.Username);
            tbSetName.Text = mTask.FlickAlbumName;
            tbSetName.Focus();
            tbSetName.SelectAll();
        }

        // The warning icon and its text appear together, only when the task reports RAW files.
        lRAW_or_DNG.Visible = l_RAW_or_DNG.Visible = task.RAWPresent;


    }
    #endregion
    #region Even Handlers
    private void btnCancel_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }
    private void btnSave_Click(object sender, EventArgs e)
    {
        // Both casts rely on list order matching the enum order, so reordering or inserting items
        // in either combo box changes the value that is stored.
        mTask.Resize = (uStorage.Data.FlickrUploadResize)cbSize.SelectedIndex;
        mTask.Privacy = (uStorage.Data.FlickrUploadPrivacy)cbPrivacy.SelectedIndex;
        // Trimmed so that leading or trailing spaces typed by the user do not reach the set name.
        mTask.FlickAlbumName = tbSetName.Text.Trim();
        DialogResult = DialogResult.OK;
        Close();
    }
    private void btnChangeAccounts_Click(object sender, EventArgs e)
    {
        ChangeAccount = true;
        DialogResult = DialogResult.Cancel;
        Close();
    }
    private void frmFlickrUploadOptions_Shown(object sender, EventArgs e)
    {
        // Privacy and size both default to their first entry each time the form is shown.
        cbPrivacy.SelectedIndex = 0;
        using (Graphics g = CreateGraphics())
        {
            // The drop-down is widened to fit the text of item 1 plus 16 pixels of margin; for
            // example, a measured width of 250.4 gives 266.4, which Convert.ToInt32 rounds to 266.
            SizeF s = g.MeasureString(cbSize.Items[1].ToString(), cbSize.Font);
            cbSize.DropDownWidth = Convert.ToInt32(s.Width + 16);
        }
        cbSize.SelectedIndex = 0;
        cbSize.SelectedItem = cbSize.Items[0];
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
        this.lQuestion = new Label();
        this.lPrivacy = new Label();
        this.btnPublish = new Button();
        this.btnCancel = new Button();
        this.lSize = new Label();
        this.lShareFotos = new Label();
        this.cbPrivacy = new ComboBox();
        this.cbSize = new ComboBox();
        this.btnChangeAccounts = new Button();
        this.lSetName = new Label();
        this.tbSetName = new TextBox();
        this.lRAW_or_DNG = new Label();
        this.l_RAW_or_DNG = new Label();
        this.SuspendLayout();
        // 
        // lQuestion
        // 
        this.lQuestion.Dock = DockStyle.Top;
        this.lQuestion.Font = new Font("HeaderFont", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.lQuestion.Location = new Point(0, 0);
        this.lQuestion.Margin = new Padding(4, 0, 4, 0);
        this.lQuestion.Name = "lQuestion";
        this.lQuestion.Size = new Size(692, 59);
        this.lQuestion.TabIndex = 0;
        this.lQuestion.Text = "";
        this.lQuestion.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // lPrivacy
        // 
        this.lPrivacy.Font = new Font("BodyFont", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.lPrivacy.Location = new Point(4, 210);
        this.lPrivacy.Margin = new Padding(4, 0, 4, 0);
        this.lPrivacy.Name = "lPrivacy";
        this.lPrivacy.Size = new Size(292, 37);
        this.lPrivacy.TabIndex = 2;
        this.lPrivacy.Text = "";
        this.lPrivacy.TextAlign = ContentAlignment.TopRight;
        // 
        // btnPublish
        // 
        this.btnPublish.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        this.btnPublish.Font = new Font("BodyFont", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.btnPublish.Location = new Point(363, 379);
        this.btnPublish.Margin = new Padding(4, 4, 4, 4);
        this.btnPublish.Name = "btnPublish";
        this.btnPublish.Size = new Size(140, 37);
        this.btnPublish.TabIndex = 8;
        this.btnPublish.Text = "";
        this.btnPublish.UseVisualStyleBackColor = true;
        this.btnPublish.Click += new EventHandler(this.btnSave_Click);
        // 
        // btnCancel
        // 
        this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        this.btnCancel.Font = new Font("BodyFont", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.btnCancel.Location = new Point(525, 379);
        this.btnCancel.Margin = new Padding(4, 4, 4, 4);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new Size(140, 37);
        this.btnCancel.TabIndex = 9;
        this.btnCancel.Text = "";
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
        // 
        // lSize
        // 
        this.lSize.Font = new Font("BodyFont", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.lSize.Location = new Point(4, 265);
        this.lSize.Margin = new Padding(4, 0, 4, 0);
        this.lSize.Name = "lSize";
        this.lSize.Size = new Size(292, 39);
        this.lSize.TabIndex = 4;
        this.lSize.Text = "";
        this.lSize.TextAlign = ContentAlignment.TopRight;
        // 
        // lShareFotos
        // 
        this.lShareFotos.Dock = DockStyle.Top;
        this.lShareFotos.Font = new Font("BodyFont", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.lShareFotos.Location = new Point(0, 59);
        this.lShareFotos.Margin = new Padding(4, 0, 4, 0);
        this.lShareFotos.Name = "lShareFotos";
        this.lShareFotos.Padding = new Padding(43, 0, 43, 0);
        this.lShareFotos.Size = new Size(692, 89);
        this.lShareFotos.TabIndex = 11;
        this.lShareFotos.Text = "";
        this.lShareFotos.TextAlign = ContentAlignment.TopCenter;
        // 
        // cbPrivacy
        // 
        this.cbPrivacy.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cbPrivacy.Font = new Font("BodyFont", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.cbPrivacy.FormattingEnabled = true;
        this.cbPrivacy.Items.AddRange(new object[] {
        "Privacy option 1",
        "Privacy option 2",
        "Privacy option 3",
        "Privacy option 4",
        "Privacy option 5"});
        this.cbPrivacy.Location = new Point(304, 207);
        this.cbPrivacy.Margin = new Padding(4, 4, 4, 4);
        this.cbPrivacy.Name = "cbPrivacy";
        this.cbPrivacy.Size = new Size(287, 29);
        this.cbPrivacy.TabIndex = 12;
        // 
        // cbSize
        // 
        this.cbSize.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cbSize.DropDownWidth = 330;
        this.cbSize.Font = new Font("BodyFont", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.cbSize.FormattingEnabled = true;
        this.cbSize.Items.AddRange(new object[] {
        "Size option 1",
        "Size option 2",
        "Size option 3"});
        this.cbSize.Location = new Point(304, 261);
        this.cbSize.Margin = new Padding(4, 4, 4, 4);
        this.cbSize.Name = "cbSize";
        this.cbSize.Size = new Size(287, 29);
        this.cbSize.TabIndex = 13;
        // 
        // btnChangeAccounts
        // 
        this.btnChangeAccounts.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        this.btnChangeAccounts.Font = new Font("BodyFont", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.btnChangeAccounts.Location = new Point(23, 379);
        this.btnChangeAccounts.Margin = new Padding(4, 4, 4, 4);
        this.btnChangeAccounts.Name = "btnChangeAccounts";
        this.btnChangeAccounts.Size = new Size(244, 37);
        this.btnChangeAccounts.TabIndex = 14;
        this.btnChangeAccounts.Text = "";
        this.btnChangeAccounts.UseVisualStyleBackColor = true;
        this.btnChangeAccounts.Click += new EventHandler(this.btnChangeAccounts_Click);
        // 
        // lSetName
        // 
        this.lSetName.Font = new Font("BodyFont", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.lSetName.Location = new Point(4, 155);
        this.lSetName.Margin = new Padding(4, 0, 4, 0);
        this.lSetName.Name = "lSetName";
        this.lSetName.Size = new Size(292, 37);
        this.lSetName.TabIndex = 15;
        this.lSetName.Text = "";
        this.lSetName.TextAlign = ContentAlignment.TopRight;
        // 
        // tbSetName
        // 
        this.tbSetName.Font = new Font("BodyFont", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.tbSetName.Location = new Point(304, 151);
        this.tbSetName.Margin = new Padding(4, 4, 4, 4);
        this.tbSetName.MaxLength = 255;
        this.tbSetName.Name = "tbSetName";
        this.tbSetName.Size = new Size(287, 29);
        this.tbSetName.TabIndex = 16;
        // 
        // lRAW_or_DNG
        // 
        this.lRAW_or_DNG.Image = global::uPhoto.Properties.Resources.Warning;
        this.lRAW_or_DNG.ImageAlign = ContentAlignment.MiddleLeft;
        this.lRAW_or_DNG.Location = new Point(19, 315);
        this.lRAW_or_DNG.Margin = new Padding(4, 0, 4, 0);
        this.lRAW_or_DNG.Name = "lRAW_or_DNG";
        this.lRAW_or_DNG.Size = new Size(33, 60);
        this.lRAW_or_DNG.TabIndex = 17;
        this.lRAW_or_DNG.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // l_RAW_or_DNG
        // 
        this.l_RAW_or_DNG.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
        this.l_RAW_or_DNG.Font = new Font("BodyFont", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.l_RAW_or_DNG.ImageAlign = ContentAlignment.MiddleLeft;
        this.l_RAW_or_DNG.Location = new Point(47, 315);
        this.l_RAW_or_DNG.Margin = new Padding(4, 0, 4, 0);
        this.l_RAW_or_DNG.Name = "l_RAW_or_DNG";
        this.l_RAW_or_DNG.Size = new Size(619, 60);
        this.l_RAW_or_DNG.TabIndex = 18;
        this.l_RAW_or_DNG.Text = "";
        this.l_RAW_or_DNG.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // frmFlickrUploadOptions
        // 
        this.AutoScaleDimensions = new SizeF(8F, 16F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(692, 431);
        this.Controls.Add(this.l_RAW_or_DNG);
        this.Controls.Add(this.lRAW_or_DNG);
        this.Controls.Add(this.tbSetName);
        this.Controls.Add(this.lSetName);
        this.Controls.Add(this.btnChangeAccounts);
        this.Controls.Add(this.cbSize);
        this.Controls.Add(this.cbPrivacy);
        this.Controls.Add(this.lShareFotos);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnPublish);
        this.Controls.Add(this.lSize);
        this.Controls.Add(this.lPrivacy);
        this.Controls.Add(this.lQuestion);
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.Margin = new Padding(4, 4, 4, 4);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmFlickrUploadOptions";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "";
        this.Shown += new EventHandler(this.frmFlickrUploadOptions_Shown);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion
}
