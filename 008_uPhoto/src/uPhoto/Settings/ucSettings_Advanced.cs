/*
 * A settings panel that shows import, folder-tracking, event-split and local-store options from
 * two ProjectSettings objects and writes edits back to them. Init must run before Finit: it stores
 * both settings objects, sets each checkbox from its stored enum or flag, and fills the drop-down
 * with six event-split choices, selecting the one that matches the stored EventSplitType. Finit
 * turns each checkbox back into its enum value and takes the split type from the selected item.
 * The Change and Folders buttons raise OnChangePath and OnFolders for the host to handle, and the
 * host can then push a new path through StoragePath.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using uCoreServices;
using static uCoreServices.ImportProperty;
using uCoreServices.SelectionItems;

namespace uPhoto.Settings
{
    public class ucSettings_Advanced : ucSettings_Base
    {
        /// <summary>
        /// The order of this list is what the switch in Init indexes into, so adding, removing or
        /// reordering entries means updating those indices too.
        /// </summary>
        private List<EventSplit_Base> mlEventSplits;

        private System.ComponentModel.IContainer components = null;
        private CheckBox chkSkipSmallImages;
        private Label lblSmallImagesHint;
        private CheckBox chkCopyAlreadyCopied;
        private Label lblImport;
        private Label lblTracking;
        private CheckBox chkTrackKnownFolders;
        private CheckBox chkCopyFromNetworkShares;
        private ComboBox cbEventSplit;
        private Label lblAutosplit;
        private Label lblLocalStore;
        private TextBox txtStoragePath;
        private Button btnChange;
        private Button btnFolders;

        internal ucSettings_Advanced()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised by the Change button; the host decides how the storage path is picked and writes
        /// it back through StoragePath.
        /// </summary>
        public event EventHandler OnChangePath;

        public event EventHandler OnFolders;

        public override void Translate()
        {
            lblAutosplit.Text = TR.Settings.Autosplit_into_events;
            lblImport.Text = TR.Settings.Import__;
            lblTracking.Text = TR.Settings.Tracking__;
            chkSkipSmallImages.Text = TR.Settings.Skip_small_images_during_import;
            lblSmallImagesHint.Text = TR.Settings.Height_or_width_is_less_than_100px;
            chkCopyAlreadyCopied.Text = TR.Settings.Copy_already_copied_files;
            chkCopyFromNetworkShares.Text = TR.Settings.Copy_photos_from_network_shares;
            chkTrackKnownFolders.Text = TR.Settings.Check_for_new_photos_in_known_folders;
            lblLocalStore.Text = TR.frmLibraryManage.Local_photos_store;
            btnChange.Text = TR.Buttons.Change___;
            btnFolders.Text = TR.Buttons.Folders___;
        }

        /// <summary>
        /// Write-only, because the text box is read-only and Finit never reads the path back; the
        /// host keeps the path itself.
        /// </summary>
        public string StoragePath
        {
            set
            {
                txtStoragePath.Text = value;
            }
        }

        public override void Init(ProjectSettings settings, ProjectSettings settings2, Calretec.Models.ApplicationModel model)
        {
            moSettings = settings;
            moSettings2 = settings2;

            chkSkipSmallImages.Checked = moSettings.DB.Import_SkipSmallImages == Import_SkipSmallImages.Skip;
            // Checked means the Import value, so the box reads as "copy", the opposite of the Skip
            // wording in the setting's name; Finit maps it back the same way.
            chkCopyAlreadyCopied.Checked = moSettings.DB.Import_SkipDuplicatesFromMemoryCard == Import_SkipDuplicatesFromMemoryCard.Import;
            chkCopyFromNetworkShares.Checked = moSettings.DB.Import_DoNotCopyFromNetworkShares == Import_DoNotCopyFromNetworkShares.Import;
            chkTrackKnownFolders.Checked = moSettings2.TrackingFolders.DoTracking;
            txtStoragePath.Text = settings.DB.LocalPhotoStorePath;

            mlEventSplits = new List<EventSplit_Base>();
            mlEventSplits.Add(new EventSplit_Day());
            mlEventSplits.Add(new EventSplit_Week());
            mlEventSplits.Add(new EventSplit_Gap_2());
            mlEventSplits.Add(new EventSplit_Gap_8());
            mlEventSplits.Add(new EventSplit_Folder());
            mlEventSplits.Add(new EventSplit_NoEvents());

            // Day is the fallback when the stored type matches none of the cases below.
            EventSplit_Base selected = mlEventSplits[0];
            switch (moSettings.DB.EventSplitType)
            {
                // Each case picks the instance at that position in mlEventSplits, for example
                // Gap_8 gives index 3.
                case SplitImportProperty.Day:
                    selected = mlEventSplits[0];
                    break;
                case SplitImportProperty.Week:
                    selected = mlEventSplits[1];
                    break;
                case SplitImportProperty.Gap_2:
                    selected = mlEventSplits[2];
                    break;
                case SplitImportProperty.Gap_8:
                    selected = mlEventSplits[3];
                    break;
                case SplitImportProperty.Folder:
                    selected = mlEventSplits[4];
                    break;
                case SplitImportProperty.NoEvents:
                    selected = mlEventSplits[5];
                    break;
            }

            cbEventSplit.Items.AddRange(mlEventSplits.ToArray());
            // This selection works because selected is one of the same instances just added to the
            // drop-down.
            cbEventSplit.SelectedItem = selected;
        }

        public override void Finit()
        {
            // An unchecked box stores Import, so unchecking is how small images are let through.
            moSettings.DB.Import_SkipSmallImages = chkSkipSmallImages.Checked ? Import_SkipSmallImages.Skip : Import_SkipSmallImages.Import;
            moSettings.DB.Import_SkipDuplicatesFromMemoryCard = chkCopyAlreadyCopied.Checked ? Import_SkipDuplicatesFromMemoryCard.Import : Import_SkipDuplicatesFromMemoryCard.Skip;
            moSettings.DB.Import_DoNotCopyFromNetworkShares = chkCopyFromNetworkShares.Checked ? Import_DoNotCopyFromNetworkShares.Import : Import_DoNotCopyFromNetworkShares.Skip;
            moSettings2.TrackingFolders.DoTracking = chkTrackKnownFolders.Checked;
            // The selected item's own EventSplitType is written back, so the saved value follows
            // whichever choice is shown in the drop-down.
            moSettings.DB.EventSplitType = (cbEventSplit.SelectedItem as EventSplit_Base).EventSplitType;
        }

        private void btnChange_Click(object sender, EventArgs e)
        {
            OnChangePath.Invoke(this, EventArgs.Empty);
        }

        private void btnFolders_Click(object sender, EventArgs e)
        {
            OnFolders.Invoke(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            // components holds designer-created parts and stays null unless any were added, hence
            // the check.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnChange = new Button();
            this.txtStoragePath = new TextBox();
            this.lblLocalStore = new Label();
            this.cbEventSplit = new ComboBox();
            this.lblAutosplit = new Label();
            this.chkCopyFromNetworkShares = new CheckBox();
            this.chkTrackKnownFolders = new CheckBox();
            this.lblTracking = new Label();
            this.lblImport = new Label();
            this.chkCopyAlreadyCopied = new CheckBox();
            this.lblSmallImagesHint = new Label();
            this.chkSkipSmallImages = new CheckBox();
            this.btnFolders = new Button();
            this.SuspendLayout();
            // 
            // btnChange
            // 
            this.btnChange.Anchor = AnchorStyles.Top;
            this.btnChange.AutoSize = true;
            this.btnChange.Font = new Font("", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnChange.Location = new Point(434, 292);
            this.btnChange.Name = "btnChange";
            this.btnChange.Size = new Size(106, 30);
            this.btnChange.TabIndex = 26;
            this.btnChange.Text = "";
            this.btnChange.UseVisualStyleBackColor = true;
            this.btnChange.Click += new EventHandler(this.btnChange_Click);
            // 
            // txtStoragePath
            // 
            this.txtStoragePath.Anchor = AnchorStyles.Top;
            this.txtStoragePath.Font = new Font("", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtStoragePath.Location = new Point(189, 296);
            this.txtStoragePath.Name = "txtStoragePath";
            this.txtStoragePath.ReadOnly = true;
            this.txtStoragePath.Size = new Size(239, 25);
            this.txtStoragePath.TabIndex = 25;
            // 
            // lblLocalStore
            // 
            this.lblLocalStore.Anchor = AnchorStyles.Top;
            this.lblLocalStore.Font = new Font("", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblLocalStore.Location = new Point(6, 299);
            this.lblLocalStore.Name = "lblLocalStore";
            this.lblLocalStore.Size = new Size(176, 59);
            this.lblLocalStore.TabIndex = 24;
            this.lblLocalStore.Text = "";
            this.lblLocalStore.TextAlign = ContentAlignment.TopRight;
            // 
            // cbEventSplit
            // 
            this.cbEventSplit.Anchor = AnchorStyles.Top;
            this.cbEventSplit.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbEventSplit.Font = new Font("", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.cbEventSplit.FormattingEnabled = true;
            this.cbEventSplit.Location = new Point(189, 15);
            this.cbEventSplit.Name = "cbEventSplit";
            this.cbEventSplit.Size = new Size(225, 25);
            this.cbEventSplit.TabIndex = 23;
            // 
            // lblAutosplit
            // 
            this.lblAutosplit.Anchor = AnchorStyles.Top;
            this.lblAutosplit.Font = new Font("", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.lblAutosplit.Location = new Point(3, 15);
            this.lblAutosplit.Name = "lblAutosplit";
            this.lblAutosplit.Size = new Size(179, 22);
            this.lblAutosplit.TabIndex = 22;
            this.lblAutosplit.Text = "";
            this.lblAutosplit.TextAlign = ContentAlignment.MiddleRight;
            // 
            // chkCopyFromNetworkShares
            // 
            this.chkCopyFromNetworkShares.Anchor = AnchorStyles.Top;
            this.chkCopyFromNetworkShares.AutoSize = true;
            this.chkCopyFromNetworkShares.Font = new Font("", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.chkCopyFromNetworkShares.Location = new Point(189, 155);
            this.chkCopyFromNetworkShares.Name = "chkCopyFromNetworkShares";
            this.chkCopyFromNetworkShares.Size = new Size(226, 21);
            this.chkCopyFromNetworkShares.TabIndex = 18;
            this.chkCopyFromNetworkShares.Text = "";
            this.chkCopyFromNetworkShares.UseVisualStyleBackColor = true;
            // 
            // chkTrackKnownFolders
            // 
            this.chkTrackKnownFolders.Anchor = AnchorStyles.Top;
            this.chkTrackKnownFolders.AutoSize = true;
            this.chkTrackKnownFolders.Font = new Font("", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.chkTrackKnownFolders.Location = new Point(189, 210);
            this.chkTrackKnownFolders.Name = "chkTrackKnownFolders";
            this.chkTrackKnownFolders.Size = new Size(254, 21);
            this.chkTrackKnownFolders.TabIndex = 17;
            this.chkTrackKnownFolders.Text = "";
            this.chkTrackKnownFolders.UseVisualStyleBackColor = true;
            // 
            // lblTracking
            // 
            this.lblTracking.Anchor = AnchorStyles.Top;
            this.lblTracking.Font = new Font("", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.lblTracking.Location = new Point(6, 210);
            this.lblTracking.Name = "lblTracking";
            this.lblTracking.Size = new Size(176, 21);
            this.lblTracking.TabIndex = 16;
            this.lblTracking.Text = "";
            this.lblTracking.TextAlign = ContentAlignment.TopRight;
            // 
            // lblImport
            // 
            this.lblImport.Anchor = AnchorStyles.Top;
            this.lblImport.Font = new Font("", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.lblImport.Location = new Point(47, 66);
            this.lblImport.Name = "lblImport";
            this.lblImport.Size = new Size(135, 32);
            this.lblImport.TabIndex = 13;
            this.lblImport.Text = "";
            this.lblImport.TextAlign = ContentAlignment.TopRight;
            // 
            // chkCopyAlreadyCopied
            // 
            this.chkCopyAlreadyCopied.Anchor = AnchorStyles.Top;
            this.chkCopyAlreadyCopied.AutoSize = true;
            this.chkCopyAlreadyCopied.Font = new Font("", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.chkCopyAlreadyCopied.Location = new Point(189, 110);
            this.chkCopyAlreadyCopied.Name = "chkCopyAlreadyCopied";
            this.chkCopyAlreadyCopied.Size = new Size(295, 21);
            this.chkCopyAlreadyCopied.TabIndex = 12;
            this.chkCopyAlreadyCopied.Text = "";
            this.chkCopyAlreadyCopied.UseVisualStyleBackColor = true;
            // 
            // lblSmallImagesHint
            // 
            this.lblSmallImagesHint.Anchor = AnchorStyles.Top;
            this.lblSmallImagesHint.AutoSize = true;
            this.lblSmallImagesHint.Font = new Font("", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.lblSmallImagesHint.ForeColor = Color.FromArgb(40, 40, 40);
            this.lblSmallImagesHint.Location = new Point(208, 89);
            this.lblSmallImagesHint.Name = "lblSmallImagesHint";
            this.lblSmallImagesHint.Size = new Size(182, 13);
            this.lblSmallImagesHint.TabIndex = 11;
            this.lblSmallImagesHint.Text = "";
            // 
            // chkSkipSmallImages
            // 
            this.chkSkipSmallImages.Anchor = AnchorStyles.Top;
            this.chkSkipSmallImages.AutoSize = true;
            this.chkSkipSmallImages.Font = new Font("", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.chkSkipSmallImages.Location = new Point(189, 66);
            this.chkSkipSmallImages.Name = "chkSkipSmallImages";
            this.chkSkipSmallImages.Size = new Size(216, 21);
            this.chkSkipSmallImages.TabIndex = 10;
            this.chkSkipSmallImages.Text = "";
            this.chkSkipSmallImages.UseVisualStyleBackColor = true;
            // 
            // btnFolders
            // 
            this.btnFolders.Anchor = AnchorStyles.Top;
            this.btnFolders.AutoSize = true;
            this.btnFolders.Font = new Font("", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnFolders.Location = new Point(189, 237);
            this.btnFolders.Name = "btnFolders";
            this.btnFolders.Size = new Size(106, 30);
            this.btnFolders.TabIndex = 27;
            this.btnFolders.Text = "";
            this.btnFolders.UseVisualStyleBackColor = true;
            this.btnFolders.Click += new EventHandler(this.btnFolders_Click);
            // 
            // ucSettings_Advanced
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(236, 236, 236);
            this.Controls.Add(this.btnFolders);
            this.Controls.Add(this.btnChange);
            this.Controls.Add(this.txtStoragePath);
            this.Controls.Add(this.lblLocalStore);
            this.Controls.Add(this.cbEventSplit);
            this.Controls.Add(this.lblAutosplit);
            this.Controls.Add(this.chkCopyFromNetworkShares);
            this.Controls.Add(this.chkTrackKnownFolders);
            this.Controls.Add(this.lblTracking);
            this.Controls.Add(this.lblImport);
            this.Controls.Add(this.chkCopyAlreadyCopied);
            this.Controls.Add(this.lblSmallImagesHint);
            this.Controls.Add(this.chkSkipSmallImages);
            this.Name = "ucSettings_Advanced";
            this.Size = new Size(550, 362);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
