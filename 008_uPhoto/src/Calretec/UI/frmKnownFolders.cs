/*
 * A dialog that shows the project's tracked folders as a checkbox list and edits that settings
 * collection in place. Init builds one list item per tracked folder, keeping the settings object
 * in the item's Tag so the handlers can reach it. Checking or unchecking an item sets its
 * TrackOption. Add picks a folder and either adds a new tracked entry or re-marks an existing one.
 * Right-click Delete removes the selected folders from the settings, the cache list and the view.
 * Edits land on the settings objects as they happen, and OK only closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using uCoreServices;
using Calretec;
using uStorage;

#pragma warning disable CS1591
// ReSharper disable UnusedMember.Global
namespace Calretec.UI {
// ReSharper restore UnusedMember.Global
    // ReSharper disable once InconsistentNaming
    public class frmKnownFolders : FormTR {
        private IContainer components;
        private Button bt_Ok;
        private Label l_desc;
        private ListView lvPromo;
        private ColumnHeader ch_path;
        private Button bt_AddFolder;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem headerToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;

        public frmKnownFolders() {
            InitializeComponent();
        }

        public override void Translate() {
            bt_Ok.Text = uPhoto.TR.Buttons.Ok;
            bt_AddFolder.Text = uPhoto.TR.Buttons.Add___;
            
            this.Text = uPhoto.TR.frmKnownFolders.Caption;
            l_desc.Text = uPhoto.TR.ucView_LiveAlbum.Track_the_next_folders;
            ch_path.Text = uPhoto.TR.frmKnownFolders.Folders;
        }


        /// <summary>
        /// Mirror of lvPromo.Items that Add and Delete keep in step; it stays null until Init runs,
        /// so Init must be called before the Add button is used.
        /// </summary>
        private List<ListViewItem> lvItems;
        /// <summary>
        /// Last folder chosen in the browser, so the next browse starts there; null until the first
        /// successful pick.
        /// </summary>
        private string _selectedPath;

        public void Init() {
            // The check state comes from the stored option, so a folder marked DoNotTrack starts
            // unchecked.
            lvItems = uCoreServices.Settings.ProjectSettings.TrackingFolders.TrackedFolders.Select(f => new ListViewItem() {
                Text = f.Path,
                Tag = f,
                Checked = f.TrackOption == TrackingFolder_Option.Track
            })
            .ToList();
            lvPromo.Items.AddRange(lvItems.ToArray());
            // Subscribing after AddRange keeps the initial Checked values of the prebuilt items
            // from running the handler.
            lvPromo.ItemChecked += lvPromo_ItemChecked;
        }

        private void bt_Ok_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void lvPromo_SizeChanged(object sender, EventArgs e) {
            // Keeps the single column 30 px narrower than the list, e.g. a 589 px list gives a 559
            // px column.
            this.ch_path.Width = this.lvPromo.Width - 30;
        }

        private void bt_AddFolder_Click(object sender, EventArgs e) {
            using (var dlg = new FolderBrowserDialog()){
                if (_selectedPath != null) {
                    dlg.SelectedPath = _selectedPath;
                }
                
                if (dlg.ShowDialog() != DialogResult.OK) {
                    return;
                }
                _selectedPath = dlg.SelectedPath;
                // if the folder is not yet in the tracked folders, add it
                if (lvItems.All(p => p.Text != dlg.SelectedPath)) {
                    var item = new Settings_Tracking_Folder {
                        DateAdded = DateTime.Now,
                        Path = dlg.SelectedPath,
                        TrackOption = TrackingFolder_Option.Track,
                    };
                    uCoreServices.Settings.ProjectSettings.TrackingFolders.TrackedFolders.Add(item);
                    var added = new ListViewItem() {Text = dlg.SelectedPath, Tag = item, Checked = true};
                    lvItems.Add(added);
                    lvPromo.Items.Add(added);
                    lvPromo.SelectedItems.Clear();
                    added.Focused = true;
                } else { 
                    // if it exists, switch it to tracked
                    var lvi = lvItems.FirstOrDefault(p => p.Text == dlg.SelectedPath);
                    // Guard against no match, although the check above has just found one.
                    if (lvi is null) {
                        return;
                    }
                    (lvi.Tag as Settings_Tracking_Folder).TrackOption = TrackingFolder_Option.Track;
                    lvPromo.SelectedItems.Clear();
                    lvi.Focused = true;
                }                
            }
        }

        /// <summary>
        /// Tag holds the Settings_Tracking_Folder attached in Init or Add, so the settings object
        /// changes directly.
        /// </summary>
        private void lvPromo_ItemChecked(object sender, ItemCheckedEventArgs e) {
            var item = e.Item.Tag as Settings_Tracking_Folder;
            item.TrackOption = e.Item.Checked ? TrackingFolder_Option.Track : TrackingFolder_Option.DoNotTrack;
        }

        private void lvPromo_MouseClick(object sender, MouseEventArgs e) {
            if (e.Button != MouseButtons.Right) {
                return;
            }

            var focusedItem = lvPromo.FocusedItem;
            if (focusedItem == null) {
                return;
            }
            // The menu opens only when the right-click lands on the focused row; a click on empty
            // space or another row shows nothing.
            if (focusedItem.Bounds.Contains(e.Location)) {
                contextMenuStrip1.Show(Cursor.Position);
            }
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e) {
            // remove from cache and from view
            var itemsToRemove = new List<ListViewItem>();
            // The selection is copied into a separate list first, because removing items from
            // lvPromo while walking its SelectedItems would change the collection being
            // enumerated.
            lvPromo.SelectedItems.ForEach(s => itemsToRemove.Add(s as ListViewItem));
            foreach (var item in itemsToRemove) {
                uCoreServices.Settings.ProjectSettings.TrackingFolders.TrackedFolders.Remove(item.Tag as Settings_Tracking_Folder);
                lvItems.Remove(item);
                lvPromo.Items.Remove(item);
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list is anchored on all sides and grows with the form, which fires SizeChanged to
        /// resize the column; the disabled menu item serves only as a caption above Delete.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            this.bt_Ok = new Button();
            this.l_desc = new Label();
            this.lvPromo = new ListView();
            this.ch_path = new ColumnHeader();
            this.bt_AddFolder = new Button();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.headerToolStripMenuItem = new ToolStripMenuItem();
            this.deleteToolStripMenuItem = new ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bt_Ok
            // 
            this.bt_Ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bt_Ok.AutoSize = true;
            this.bt_Ok.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 204);
            this.bt_Ok.Location = new Point(490, 411);
            this.bt_Ok.Name = "bt_Ok";
            this.bt_Ok.Size = new Size(114, 34);
            this.bt_Ok.TabIndex = 2;
            this.bt_Ok.Text = "OK";
            this.bt_Ok.UseVisualStyleBackColor = true;
            this.bt_Ok.Click += new EventHandler(this.bt_Ok_Click);
            // 
            // l_desc
            // 
            this.l_desc.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 204);
            this.l_desc.Location = new Point(12, 9);
            this.l_desc.Name = "l_desc";
            this.l_desc.Size = new Size(592, 23);
            this.l_desc.TabIndex = 5;
            this.l_desc.Text = "Track the next folders";
            this.l_desc.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lvPromo
            // 
            this.lvPromo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvPromo.CheckBoxes = true;
            this.lvPromo.Columns.AddRange(new ColumnHeader[] { this.ch_path });
            this.lvPromo.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 204);
            this.lvPromo.FullRowSelect = true;
            this.lvPromo.GridLines = true;
            this.lvPromo.LabelWrap = false;
            this.lvPromo.Location = new Point(15, 53);
            this.lvPromo.Name = "lvPromo";
            this.lvPromo.Size = new Size(589, 328);
            this.lvPromo.Sorting = SortOrder.Ascending;
            this.lvPromo.TabIndex = 18;
            this.lvPromo.UseCompatibleStateImageBehavior = false;
            this.lvPromo.View = System.Windows.Forms.View.Details;
            this.lvPromo.SizeChanged += new EventHandler(this.lvPromo_SizeChanged);
            this.lvPromo.MouseClick += new MouseEventHandler(this.lvPromo_MouseClick);
            // 
            // ch_path
            // 
            this.ch_path.Text = "Folders";
            this.ch_path.Width = 538;
            // 
            // bt_AddFolder
            // 
            this.bt_AddFolder.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.bt_AddFolder.AutoSize = true;
            this.bt_AddFolder.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 204);
            this.bt_AddFolder.Location = new Point(15, 411);
            this.bt_AddFolder.Name = "bt_AddFolder";
            this.bt_AddFolder.Size = new Size(114, 34);
            this.bt_AddFolder.TabIndex = 19;
            this.bt_AddFolder.Text = "Add...";
            this.bt_AddFolder.UseVisualStyleBackColor = true;
            this.bt_AddFolder.Click += new EventHandler(this.bt_AddFolder_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 204);
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.headerToolStripMenuItem,
                this.deleteToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(125, 48);
            // 
            // headerToolStripMenuItem
            // 
            this.headerToolStripMenuItem.Enabled = false;
            this.headerToolStripMenuItem.Name = "headerToolStripMenuItem";
            this.headerToolStripMenuItem.Size = new Size(124, 22);
            this.headerToolStripMenuItem.Text = "Folder";
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new Size(124, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // frmKnownFolders
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(619, 457);
            this.Controls.Add(this.bt_AddFolder);
            this.Controls.Add(this.lvPromo);
            this.Controls.Add(this.l_desc);
            this.Controls.Add(this.bt_Ok);
            this.Name = "frmKnownFolders";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Known Folders";
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
#pragma warning restore CS1591
}
