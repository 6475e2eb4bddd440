/*
 * A WinForms user control for choosing what to import. It embeds a file browser that the user
 * navigates to pick folders or files, and a centred dark overlay panel that shows warnings,
 * progress and a preview picture. BuildImportProgress turns the browser's selection or current
 * location into an ImportRequest. The Import button asks the host through OnIsAllowedToStartImport
 * before it closes the parent form with OK. Whether an import is running is read from
 * DataContext.Instance.ImportJob, while the local importing_stopped and currentWarning fields
 * decide the button text and whether the browser is greyed out. Init_2 must run before the
 * navigation buttons have their text and layout.
 */
using System.Drawing;
using System.Windows.Forms;
using uCoreServices;
using uCoreServices.FAL;
using uCoreServices.Text;
using System.Collections.Generic;
using Calretec.Platform.Shell;
using System.ComponentModel;
using Calretec.BusinessLogic;
using System;
using Calretec.Models;
using Calretec.UI;
using Calretec.BusinessLogic.Import;
using uPhoto.Controls.FileBrowser;

namespace uPhoto.Controls
{
    public class ucImportView : UserControlTR, ITranslate
    {
        /// <summary>
        /// Called from btnImport_Click with the current removable drive (or null) and null; a true
        /// result lets the dialog close with OK.
        /// </summary>
        public uCoreServices.Delegates.EventHandlerWithBoolResult OnIsAllowedToStartImport;
        public EventHandler OnCallCancelImport;
        /// <summary>
        /// Raised by CancelAndCloseImport through ?.Invoke, so it may be left unset.
        /// </summary>
        public EventHandler OnCallStopImport;

        /// <summary>
        /// Gets the folder picked in btnChangeDriveForPhotoStorage_Click; its bool result chooses
        /// the success or failure message.
        /// </summary>
        public SetLocalStorePathDelegate OnSetLocalStorePath;

        /// <summary>
        /// Created in the constructor rather than in InitializeComponent, and docked to fill
        /// fileBrowserPanel.
        /// </summary>
        private ucFileBrowser ucFileBrowser;
        /// <summary>
        /// Non-null while a warning is on screen; Update_UI uses it alone to disable the browser
        /// and show the overlay. Import, cancel and Continue clear it.
        /// </summary>
        private WarningBase currentWarning;
        /// <summary>
        /// Set by both cancel paths and cleared when an import is approved; while true,
        /// ShowProgress_Warning drops incoming warnings and the Import button never reads Stop.
        /// </summary>
        private bool importing_stopped;
        /// <summary>
        /// Owned by this control: ShowPicture disposes the previous image before storing a new one.
        /// </summary>
        private System.Drawing.Image img;

        /// <summary>
        /// Read by Init_2 only on the first initialisation, and used only if it names an existing
        /// directory.
        /// </summary>
        public string FirstPath;

        private IContainer components = null;
        private System.Windows.Forms.Label lblCurrentFolder;
        private System.Windows.Forms.Panel fileBrowserPanel;
        private System.Windows.Forms.Panel ucCaptionPanel;
        private ButtonIOS btnImport;
        private ButtonIOS btnCancelImport;
        private System.Windows.Forms.Label lblCaption;
        private System.Windows.Forms.Label lblInfo;
        private uProgressBar panelProgress;
        private System.Windows.Forms.Label lblRemaining;
        private System.Windows.Forms.Panel ucTopPanel;
        private System.Windows.Forms.Panel ucTransparentPanel;
        private System.Windows.Forms.Label lblByProgressBar;
        private System.Windows.Forms.Panel pnlPicture;
        private ButtonPointer btnGoUp;
        private ButtonIOS btnMyComputer;
        private ButtonIOS btnDesktop;
        private System.Windows.Forms.Panel ucBrowserPanel;
        private System.Windows.Forms.Label label8;
        private WButton btnChangeDriveForPhotoStorage;
        private WButton btnCancelImportContinue;

        public override void Translate()
        {
            btnCancelImport.Text = TR.Buttons.Cancel;
            label8.Text = TR.Import.Find_and_select_a_folder;
        }

        #region Constructors and destructor

        /// <summary>
        /// The browser is added after InitializeComponent has placed ucTransparentPanel in the same
        /// panel, so the overlay stays at index 0 and is drawn in front of the browser.
        /// </summary>
        public ucImportView()
        {
            InitializeComponent();
            ucFileBrowser = new ucFileBrowser();
            fileBrowserPanel.SuspendLayout();
            fileBrowserPanel.Controls.Add(ucFileBrowser);
            ucFileBrowser.Dock = DockStyle.Fill;
            fileBrowserPanel.ResumeLayout();

            // A path change refreshes the folder label, item count and Import enabled state. A
            // selection change refreshes the Import button text and enabled state.
            ucFileBrowser.OnShellItemChanged += this.ucFileBrowser_CurrentPathChanged;
            ucFileBrowser.OnSelectionChanged += this.ucFileBrowser_OnSelectionChanged;
            pnlPicture.Paint += this.pnlPicture_Paint;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Picks the source in priority order: an explicit selection; else a current location that
        /// is an existing directory, which sets only RootImportFolderPath; else every item the
        /// browser lists. Items whose Tag reports Exists false are dropped. Folder items must carry
        /// a DirectoryInfoExt Tag and file items a FileInfoExt Tag, or the casts throw.
        /// </summary>
        public ImportRequest BuildImportProgress()
        {
            var ip = new ImportRequest();
            List<ShellItem> listToEvaluate = null;

            if (ucFileBrowser.Selection.Count > 0)
            {
                listToEvaluate = ucFileBrowser.Selection;
            }
            else if (uCoreServices.IO.FileSystem.IsDirectoryExists(ShellItem.GetConvertedPath(ucFileBrowser.CurrentShell)))
            {
                ip.RootImportFolderPath = ShellItem.GetConvertedPath(ucFileBrowser.CurrentShell);
            }
            else
            {
                listToEvaluate = ucFileBrowser.Items;
            }

            if (listToEvaluate != null)
            {
                ip.ElementsInDirectory = new List<FileSystemInfoExt>();
                foreach (ShellItem element in listToEvaluate)
                {
                    if (element.IsFolder)
                    {
                        if (((DirectoryInfoExt)element.Tag).Exists)
                        {
                            ip.ElementsInDirectory.Add((DirectoryInfoExt)element.Tag);
                        }
                    }
                    else if (((FileInfoExt)element.Tag).Exists)
                    {
                        ip.ElementsInDirectory.Add((FileInfoExt)element.Tag);
                    }
                }
            }

            // Set whatever branch was taken above, so a selection made at a drive's root still
            // carries the drive.
            if (ucFileBrowser.CurrentShell.Tag is DriveInfoExt)
                ip.RemovableDrive = (DriveInfoExt)ucFileBrowser.CurrentShell.Tag;

            return ip;
        }

        /// <summary>
        /// Returns null when no location is set, when the location is the desktop shell, or when
        /// its converted path is not an existing directory. The empty branch falls through to that
        /// null.
        /// </summary>
        public string CurrentPath
        {
            get
            {
                if (ucFileBrowser.CurrentShell == null ||
                    ucFileBrowser.CurrentShell == ucFileBrowser.DesktopShell)
                {
                }
                else
                {
                    if (uCoreServices.IO.FileSystem.IsDirectoryExists(ShellItem.GetConvertedPath(ucFileBrowser.CurrentShell)))
                        return ShellItem.GetConvertedPath((ucFileBrowser.CurrentShell));
                }

                return null;
            }
        }

        #region Internal

        #region Paths

        /// <summary>
        /// Scales the designed pixel sizes with FontManager. Panel heights are scaled before the
        /// buttons are centred in them. At scale 1 the 32 px buttons in the 58 px bottom panel get
        /// Top (58-32)/2 = 13.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            SuspendLayout();

            #region Scale Management

            ucTopPanel.Height = FontManager.ScaleInteger(ucTopPanel.Height);

            btnCancelImport.Width = FontManager.ScaleInteger(btnCancelImport.Width);
            btnCancelImport.Height = FontManager.ScaleInteger(btnCancelImport.Height);

            btnCancelImport.Left = Width - FontManager.ScaleInteger(btnCancelImport.Width + 32);
            btnCancelImport.Top = (ucTopPanel.Height - btnCancelImport.Height) / 2;

            btnImport.Width = FontManager.ScaleInteger(btnImport.Width);
            btnImport.Left = btnCancelImport.Left - FontManager.ScaleInteger(btnImport.Width + 16);
            btnImport.Height = FontManager.ScaleInteger(btnImport.Height);
            btnImport.Top = (ucTopPanel.Height - btnImport.Height) / 2;

            ucCaptionPanel.Height = FontManager.ScaleInteger(ucCaptionPanel.Height);
            ucBrowserPanel.Height = FontManager.ScaleInteger(ucBrowserPanel.Height);

            btnMyComputer.Size = FontManager.ScaleSize(btnMyComputer.Size);
            btnDesktop.Size = FontManager.ScaleSize(btnDesktop.Size);
            btnGoUp.Size = FontManager.ScaleSize(btnGoUp.Size);

            lblCaption.Font = FontManager.GetFont(lblCaption.Font, FontScale.ScaleDown);

            #endregion

            this.BackColor = System.Drawing.Color.Black;
            ucTopPanel.BackColor = System.Drawing.Color.DarkGray;

            ResumeLayout();
        }

        /// <summary>
        /// Navigates only when the browser has no location yet, so later calls keep the user's
        /// place. Each call re-sizes the navigation buttons, clears the selection and refreshes the
        /// UI.
        /// </summary>
        public void Init_2()
        {
            if (ucFileBrowser.CurrentShell == null)
            {
                if (FirstPath != null && uCoreServices.IO.FileSystem.IsDirectoryExists(FirstPath))
                {
                    ucFileBrowser.Init();
                    ucFileBrowser.SetPath(FirstPath);
                }
                else
                {
                    ucFileBrowser.Init();
                    ucFileBrowser.Go_Desktop();
                }
            }

            var g = CreateGraphics();

            #region Scale Management

            // Both buttons get the width of the wider shell name plus 16 scaled pixels. With names
            // 60 and 90 px wide at scale 1, both become 106; Desktop sits at 16, My Computer at
            // 138, and Go Up at 260.
            var sizeDesktop = g.MeasureString(ucFileBrowser.DesktopShell.Text, btnDesktop.Font);
            var sizeMyComputer = g.MeasureString(ucFileBrowser.MyPCShell.Text, btnMyComputer.Font);

            var maxWidth
                = Math.Max(Convert.ToInt32(sizeDesktop.Width + FontManager.ScaleInteger(16)),
                        Convert.ToInt32(sizeMyComputer.Width + FontManager.ScaleInteger(16)));
            btnMyComputer.Width = btnDesktop.Width = maxWidth;

            btnDesktop.Left = FontManager.ScaleInteger(16);
            btnMyComputer.Left = btnDesktop.Right + FontManager.ScaleInteger(16);
            btnGoUp.Left = btnMyComputer.Right + FontManager.ScaleInteger(16);

            lblCurrentFolder.Left = btnGoUp.Right + FontManager.ScaleInteger(16);

            #endregion

            g.Dispose();

            btnMyComputer.Text = ucFileBrowser.MyPCShell.Text;
            btnDesktop.Text = ucFileBrowser.DesktopShell.Text;

            // With an empty selection, IsThereSomethingToImport returns false, so Import starts
            // disabled unless a job is running.
            ucFileBrowser.Selection.Clear();

            pnlPicture.Visible = false;
            // Passing null disposes any preview left over from an earlier import.
            ShowPicture(null, false);

            Update_UI();
        }

        #endregion

        #region Interaction with ucFileBrowser

        private void ucFileBrowser_OnSelectionChanged(object sender, EventArgs e)
        {
            SetInterface_GoUp();
        }

        private void ucFileBrowser_CurrentPathChanged(object sender, EventArgs e)
        {
            lblCurrentFolder.Text = ucFileBrowser.CurrentShell.Path;

            // Counts only FileItems; folders in the listing are not included in the number shown.
            if (ucFileBrowser.FileItems.Count == 0)
            {
                lblInfo.Text = TR.Import.no_images;
            }
            else
            {
                lblInfo.Text = TextFormatter.FormatItems(ucFileBrowser.FileItems.Count);
            }

            btnImport.Enabled = IsThereSomethingToImport();
        }

        /// <summary>
        /// Scans all listed Items, not the selection, and stops at the first one whose Tag exists.
        /// An empty listing or an empty selection gives false.
        /// </summary>
        private bool IsThereSomethingToImport()
        {
            bool isThereFolder = false;
            bool isThereFile = false;

            foreach (ShellItem i in ucFileBrowser.Items)
            {
                if (i.IsFolder && ((DirectoryInfoExt)i.Tag).Exists)
                {
                    isThereFolder = true;
                    break;
                }
                else if (!i.IsFolder && ((FileInfoExt)i.Tag).Exists)
                {
                    isThereFile = true;
                    break;
                }
            }

            return (isThereFolder || isThereFile) && ucFileBrowser.Selection.Count > 0;
        }

        #endregion

        #region Interaction with ucImportViewProgress

        public void ShowCaption(string msg)
        {
            lblCaption.Text = msg;
        }

        /// <summary>
        /// Expects a fraction: 0.37 becomes Value 37.
        /// </summary>
        public void ShowProgress(double percentage)
        {
            panelProgress.Value = Convert.ToInt32(percentage * 100);
        }

        public void ShowRemaining(string msg)
        {
        }

        #endregion

        #endregion

        /// <summary>
        /// Draws a one-pixel line with the shared SeparatorLine pen; its coordinates come from
        /// ucCaptionPanel's size.
        /// </summary>
        private void pnlCaptionPanel_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLine(CustomColors.SeparatorLine, 0, ucCaptionPanel.Height - 1, ucCaptionPanel.Width, ucCaptionPanel.Height - 1);
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            ucFileBrowser.GoUp();
        }

        /// <summary>
        /// Acts in two modes. With no ImportJob it asks the host and, on approval, resets the stop
        /// flag and warning and closes the parent form with OK. With a job running the button acts
        /// as Stop. Parent must be a Form, or the cast throws.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            if (IsImportStarted() == false)
            {
                DriveInfoExt removableDrive = null;
                if (ucFileBrowser.CurrentShell.Tag is DriveInfoExt)
                    removableDrive = (DriveInfoExt)ucFileBrowser.CurrentShell.Tag;

                if (OnIsAllowedToStartImport(removableDrive, null))
                {
                    ucFileBrowser.Save();
                    importing_stopped = false;
                    currentWarning = null;
                    ShowProgress_ClearState();
                    Update_UI();
                    ((Form)Parent).DialogResult = DialogResult.OK;
                }
            }
            else
            {
                CancelAndCloseImport();
            }
        }

        /// <summary>
        /// Resets the same state as CancelAndCloseImport but closes the parent with Cancel and
        /// raises no stop event.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            importing_stopped = true;
            currentWarning = null;
            ShowProgress_ClearState();
            panelProgress.Marquue = false;
            pnlPicture.Visible = false;
            Update_UI();
            ((Form)Parent).DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Keeps the view open and notifies the host through OnCallStopImport. importing_stopped
        /// makes later warnings from the stopping job be ignored.
        /// </summary>
        private void CancelAndCloseImport()
        {
            importing_stopped = true;
            currentWarning = null;
            ShowProgress_ClearState();
            panelProgress.Marquue = false;
            pnlPicture.Visible = false;
            Update_UI();
            OnCallStopImport?.Invoke(this, EventArgs.Empty);
        }

        private bool IsImportStarted()
        {
            // An import counts as running exactly while the shared DataContext holds a
            // visible import job (ImportJob), whichever view started it.
            return uCoreServices.DataContext.Instance.ImportJob != null;
        }

        /// <summary>
        /// isImporting is always false here, so every state below follows currentWarning alone.
        /// With a warning, the caption panel and browser are disabled, and the browser gets the
        /// overlay panel with alpha 204; without one, alpha is 0 and there is no overlay.
        /// pnlPicture is hidden on each call, including after StartImportFiles_Safe has shown it.
        /// </summary>
        public void Update_UI()
        {
            SetInterface_GoUp();

            bool isImporting = false;

            ucCaptionPanel.Enabled = !isImporting && currentWarning == null;
            ucFileBrowser.OverlayControl = isImporting || currentWarning != null ? ucTransparentPanel : null;
            ucFileBrowser.ShadowValue = 48;
            ucFileBrowser.AlphaValue = isImporting || currentWarning != null ? (byte)204 : (byte)0;
            ucFileBrowser.Refresh();
            ucFileBrowser.Enabled = !isImporting && currentWarning == null;
            pnlPicture.Visible = isImporting;
            ucTransparentPanel.Visible = isImporting || currentWarning != null;
        }

        private void UpdateUI_Handler(object sender, EventArgs e)
        {
            Update_UI();
        }

        /// <summary>
        /// Internal entry point that simply reruns Update_UI.
        /// </summary>
        internal void UpdateInterface()
        {
            Update_UI();
        }

        private void btnMyComputer_Click(object sender, EventArgs e)
        {
            ucFileBrowser.GoMyComputer();
        }

        private void btnDesktop_Click(object sender, EventArgs e)
        {
            ucFileBrowser.Go_Desktop();
        }

        #region Paint

        /// <summary>
        /// Shows Stop only while a job exists and has not been stopped here. Enabled also while a
        /// job exists, so Stop stays clickable with nothing selected.
        /// </summary>
        private void SetInterface_GoUp()
        {
            if (IsImportStarted() && !importing_stopped)
            {
                btnImport.Text = TR.Import.Stop_Import;
            }
            else
            {
                if (ucFileBrowser.Selection.Count > 0)
                    btnImport.Text = TR.Import.Import_Selected;
                else
                    btnImport.Text = TR.Import.Import_Selected;
            }

            btnImport.Enabled = IsThereSomethingToImport() || IsImportStarted();
            btnImport.Refresh();
        }

        #endregion

        public void Display_Warning(WarningBase warning)
        {
            // Warnings can arrive from import work, so they are applied through RunOnUiThread rather
            // than by touching the controls directly.
            ApplicationModel.CurrentModel.RunOnUiThread(delegate ()
            {
                ShowProgress_Warning(warning);
            });
        }

        /// <summary>
        /// Clears only the texts that ShowProgress_Warning fills; the warning buttons keep their
        /// visibility.
        /// </summary>
        private void ShowProgress_ClearState()
        {
            lblCaption.Text = string.Empty;
            lblByProgressBar.Text = string.Empty;
            lblByProgressBar.Visible = false;
        }

        /// <summary>
        /// Must run on the UI thread; Display_Warning routes here. currentWarning is set before
        /// Update_UI so the overlay and disabled browser appear.
        /// </summary>
        private void ShowProgress_Warning(WarningBase e)
        {
            if (importing_stopped == true)
                return;

            currentWarning = e;

            lblCaption.Text = TR.Import.Import_was_not_started;
            lblByProgressBar.Text = Warning_FormatText(e);

            // A thumbnail-space shortage offers only Continue; a photo-copy shortage also offers
            // choosing another storage drive.
            if (e is Warning_SpaceForThumbnailsInsufficient)
            {
                btnCancelImportContinue.Visible = true;
            }

            if (e is Warning_SpaceForPhotoCopiesInsufficient)
            {
                btnCancelImportContinue.Visible = true;
                btnChangeDriveForPhotoStorage.Visible = true;
            }

            lblByProgressBar.Visible = true;
            panelProgress.Marquue = false;

            // Resizing fires ucTransparentPanel_SizeChanged, which recentres it: in a 1063×577
            // browser panel a 378×130 overlay lands at (342, 223).
            ucTransparentPanel.Height = (130);

            Update_UI();

            ucFileBrowser.Refresh();
            Refresh();
        }

        /// <summary>
        /// Maps the three known warning types to translated text; any other type returns null. The
        /// argument orders differ: the thumbnail template takes drive then space, the photo-copy
        /// template takes space then drive.
        /// </summary>
        public static string Warning_FormatText(WarningBase warning)
        {
            string s = null;

            if (warning is Warning_StoreIsNotAccessible)
            {
                s = TR.Import.The_local_photo_storage_is_unaccessible_Can_not_copy_photos_into + " " + ((Warning_StoreIsNotAccessible)warning).StorePath;
            }
            else if (warning is Warning_SpaceForThumbnailsInsufficient)
            {
                s = string.Format(TR.Import.There_is_insufficient_space_on_the_drive_0_to_start_import_Additional_1_is_required, ((Warning_SpaceForThumbnailsInsufficient)warning).DBDrive, ((Warning_SpaceForThumbnailsInsufficient)warning).AdditionalSpace);
            }
            else if (warning is Warning_SpaceForPhotoCopiesInsufficient)
            {
                s = string.Format(TR.Import.There_is_insufficient_space_in_the_local_store_to_copy_all_photos_from_removable_drive, ((Warning_SpaceForPhotoCopiesInsufficient)warning).AdditionalSpace, ((Warning_SpaceForPhotoCopiesInsufficient)warning).DBDrive);
            }

            return s;
        }

        /// <summary>
        /// Removes the warning and overlay but leaves importing_stopped and the warning buttons as
        /// they were.
        /// </summary>
        private void btnCancelImportContinue_Click(object sender, EventArgs e)
        {
            currentWarning = null;
            ShowProgress_ClearState();
            Update_UI();
        }

        /// <summary>
        /// Keeps the progress bar centred under the caption: a caption at Left 67, Width 245 has
        /// its centre at 189, so a 256 px bar gets Left 61.
        /// </summary>
        private void lblCaption_LocationChanged(object sender, EventArgs e)
        {
            var x = lblCaption.Left + lblCaption.Width / 2;
            panelProgress.Left = x - panelProgress.Width / 2;
        }

        private void lblCaption_SizeChanged(object sender, EventArgs e)
        {
            var x = lblCaption.Left + lblCaption.Width / 2;
            panelProgress.Left = x - panelProgress.Width / 2;
        }

        /// <summary>
        /// Safe to call from any thread; the layout change is marshalled to the UI thread.
        /// </summary>
        public void StartImportFiles()
        {
            ApplicationModel CurrentModel = ApplicationModel.CurrentModel;

            CurrentModel.RunOnUiThread(delegate ()
            {
                StartImportFiles_Safe();
            });
        }

        /// <summary>
        /// Call only on the UI thread. The fixed, unscaled values enlarge the overlay for the 260
        /// px preview and put the bar below it; the height change recentres the overlay.
        /// </summary>
        public void StartImportFiles_Safe()
        {
            panelProgress.Marquue = false;

            panelProgress.Top = 316;
            ucTransparentPanel.Height = (336);
            pnlPicture.Visible = true;

            ucFileBrowser.Refresh();
            Refresh();
        }

        private void btnChangeDriveForPhotoStorage_Click(object sender, EventArgs e)
        {
            // Does nothing unless the current warning is a photo-copy space shortage. The warning
            // stays shown, with its text replaced by the outcome.
            if (currentWarning is Warning_SpaceForPhotoCopiesInsufficient)
            {
                System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();

                if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (OnSetLocalStorePath(fbd.SelectedPath))
                    {
                        lblByProgressBar.Text = TR.Import.Local_store_is_changed_to + " " + fbd.SelectedPath;
                    }
                    else
                    {
                        lblByProgressBar.Text = string.Format(TR.Import.The_selected_location_0_can_not_be_used_as_local_store, fbd.SelectedPath);
                    }
                }
            }
        }

        #region Picture

        /// <summary>
        /// Takes ownership of the image, so callers must not dispose it or reuse the previous one;
        /// null just clears the preview. noflicker is not read.
        /// </summary>
        public void ShowPicture(System.Drawing.Image ms, bool noflicker)
        {
            if (img != null)
                img.Dispose();

            img = ms;
            pnlPicture.Refresh();
        }

        /// <summary>
        /// Fits the image inside the panel with its aspect ratio kept, centred on the short side. A
        /// 400×300 image in 260×260 gives ratio 0.65 and is drawn 260×195 at y 32.5. Square and
        /// portrait images are fitted by height instead. Any exception while drawing is swallowed,
        /// leaving the cleared background.
        /// </summary>
        private void pnlPicture_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(pnlPicture.BackColor);

            if (img != null)
            {
                try
                {
                    if (img.Width > img.Height)
                    {
                        float resizeRatio = ((float)(pnlPicture.Width)) / ((float)img.Width);
                        e.Graphics.DrawImage(img, 0, (pnlPicture.Height - (img.Height * resizeRatio)) / 2, pnlPicture.Width, (img.Height * resizeRatio));
                    }
                    else
                    {
                        float resizeRatio = ((float)(pnlPicture.Height)) / ((float)img.Height);
                        e.Graphics.DrawImage(img, (pnlPicture.Width - (img.Width * resizeRatio)) / 2, 0, (img.Width * resizeRatio), pnlPicture.Height);
                    }
                }
                catch { }
            }
        }

        #endregion

        /// <summary>
        /// Centres the overlay in fileBrowserPanel; runs when either panel changes size.
        /// </summary>
        private void ChangePathsPanelNext_SizeChanged(object sender, EventArgs e)
        {
            ucTransparentPanel.Left = (fileBrowserPanel.Width - ucTransparentPanel.Width) / 2;
            ucTransparentPanel.Top = (fileBrowserPanel.Height - ucTransparentPanel.Height) / 2;
        }

        private void ucTransparentPanel_SizeChanged(object sender, EventArgs e)
        {
            ChangePathsPanelNext_SizeChanged(null, null);
        }

        #region Component Designer generated code

        /// <summary>
        /// The overlay panel hosts the progress bar, caption, warning text, preview and both
        /// warning buttons, and starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblCurrentFolder = new System.Windows.Forms.Label();
            this.fileBrowserPanel = new System.Windows.Forms.Panel();
            this.ucTransparentPanel = new System.Windows.Forms.Panel();
            this.panelProgress = new uProgressBar();
            this.lblCaption = new System.Windows.Forms.Label();
            this.lblRemaining = new System.Windows.Forms.Label();
            this.lblByProgressBar = new System.Windows.Forms.Label();
            this.pnlPicture = new System.Windows.Forms.Panel();
            this.ucCaptionPanel = new System.Windows.Forms.Panel();
            this.btnMyComputer = new ButtonIOS();
            this.btnDesktop = new ButtonIOS();
            this.btnGoUp = new ButtonPointer();
            this.lblInfo = new System.Windows.Forms.Label();
            this.ucTopPanel = new System.Windows.Forms.Panel();
            this.btnImport = new ButtonIOS();
            this.btnCancelImport = new ButtonIOS();
            this.ucBrowserPanel = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.btnChangeDriveForPhotoStorage = new WButton();
            this.btnCancelImportContinue = new WButton();
            this.fileBrowserPanel.SuspendLayout();
            this.ucTransparentPanel.SuspendLayout();
            this.ucCaptionPanel.SuspendLayout();
            this.ucTopPanel.SuspendLayout();
            this.ucBrowserPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblCurrentFolder
            // 
            this.lblCurrentFolder.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblCurrentFolder.AutoEllipsis = true;
            this.lblCurrentFolder.AutoSize = true;
            this.lblCurrentFolder.BackColor = System.Drawing.Color.Transparent;
            this.lblCurrentFolder.Font = new System.Drawing.Font("", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblCurrentFolder.ForeColor = System.Drawing.Color.White;
            this.lblCurrentFolder.Location = new System.Drawing.Point(367, 13);
            this.lblCurrentFolder.Name = "lblCurrentFolder";
            this.lblCurrentFolder.Size = new System.Drawing.Size(28, 20);
            this.lblCurrentFolder.TabIndex = 11;
            this.lblCurrentFolder.Text = "";
            this.lblCurrentFolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fileBrowserPanel
            // 
            this.fileBrowserPanel.Controls.Add(this.ucTransparentPanel);
            this.fileBrowserPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fileBrowserPanel.Location = new System.Drawing.Point(0, 85);
            this.fileBrowserPanel.Name = "fileBrowserPanel";
            this.fileBrowserPanel.Size = new System.Drawing.Size(1063, 577);
            this.fileBrowserPanel.TabIndex = 18;
            this.fileBrowserPanel.SizeChanged += new System.EventHandler(this.ChangePathsPanelNext_SizeChanged);
            // 
            // ucTransparentPanel
            // 
            this.ucTransparentPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(30)))), ((int)(((byte)(30)))));
            this.ucTransparentPanel.Controls.Add(this.panelProgress);
            this.ucTransparentPanel.Controls.Add(this.btnChangeDriveForPhotoStorage);
            this.ucTransparentPanel.Controls.Add(this.btnCancelImportContinue);
            this.ucTransparentPanel.Controls.Add(this.lblCaption);
            this.ucTransparentPanel.Controls.Add(this.lblRemaining);
            this.ucTransparentPanel.Controls.Add(this.lblByProgressBar);
            this.ucTransparentPanel.Controls.Add(this.pnlPicture);
            this.ucTransparentPanel.ForeColor = System.Drawing.Color.White;
            this.ucTransparentPanel.Location = new System.Drawing.Point(269, 100);
            this.ucTransparentPanel.Name = "ucTransparentPanel";
            this.ucTransparentPanel.Size = new System.Drawing.Size(378, 382);
            this.ucTransparentPanel.TabIndex = 7;
            this.ucTransparentPanel.Visible = false;
            this.ucTransparentPanel.SizeChanged += new System.EventHandler(this.ucTransparentPanel_SizeChanged);
            // 
            // panelProgress
            // 
            this.panelProgress.AllowDrop = true;
            this.panelProgress.ForeColor = System.Drawing.Color.MediumOrchid;
            this.panelProgress.Image_Background = Properties.Resources.ProgressBarBackground;
            this.panelProgress.Image_Progress = Properties.Resources.ProgressBarProgress;
            this.panelProgress.Location = new System.Drawing.Point(62, 39);
            this.panelProgress.Marquue = false;
            this.panelProgress.Name = "panelProgress";
            this.panelProgress.Size = new System.Drawing.Size(256, 10);
            this.panelProgress.TabIndex = 27;
            this.panelProgress.Text = "panelProgress";
            this.panelProgress.Value = 50;
            // 
            // lblCaption
            // 
            this.lblCaption.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblCaption.Location = new System.Drawing.Point(67, 3);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(245, 21);
            this.lblCaption.TabIndex = 24;
            this.lblCaption.Text = "";
            this.lblCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblCaption.LocationChanged += new System.EventHandler(this.lblCaption_LocationChanged);
            this.lblCaption.SizeChanged += new System.EventHandler(this.lblCaption_SizeChanged);
            // 
            // lblRemaining
            // 
            this.lblRemaining.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRemaining.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblRemaining.Location = new System.Drawing.Point(323, 147);
            this.lblRemaining.Name = "lblRemaining";
            this.lblRemaining.Size = new System.Drawing.Size(48, 13);
            this.lblRemaining.TabIndex = 28;
            this.lblRemaining.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblRemaining.Visible = false;
            // 
            // lblByProgressBar
            // 
            this.lblByProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblByProgressBar.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblByProgressBar.Location = new System.Drawing.Point(2, 297);
            this.lblByProgressBar.Name = "lblByProgressBar";
            this.lblByProgressBar.Size = new System.Drawing.Size(372, 51);
            this.lblByProgressBar.TabIndex = 29;
            this.lblByProgressBar.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblByProgressBar.Visible = false;
            // 
            // pnlPicture
            // 
            this.pnlPicture.Location = new System.Drawing.Point(61, 32);
            this.pnlPicture.Name = "pnlPicture";
            this.pnlPicture.Size = new System.Drawing.Size(260, 260);
            this.pnlPicture.TabIndex = 32;
            this.pnlPicture.TabStop = false;
            this.pnlPicture.Visible = false;
            // 
            // ucCaptionPanel
            // 
            this.ucCaptionPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.ucCaptionPanel.Controls.Add(this.btnMyComputer);
            this.ucCaptionPanel.Controls.Add(this.btnDesktop);
            this.ucCaptionPanel.Controls.Add(this.btnGoUp);
            this.ucCaptionPanel.Controls.Add(this.lblCurrentFolder);
            this.ucCaptionPanel.Controls.Add(this.lblInfo);
            this.ucCaptionPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.ucCaptionPanel.Location = new System.Drawing.Point(0, 0);
            this.ucCaptionPanel.Name = "ucCaptionPanel";
            this.ucCaptionPanel.Size = new System.Drawing.Size(1063, 48);
            this.ucCaptionPanel.TabIndex = 19;
            // 
            // btnMyComputer
            // 
            this.btnMyComputer.AllowDrop = true;
            this.btnMyComputer.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnMyComputer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.btnMyComputer.BlueHighlight = false;
            this.btnMyComputer.ColorBorder = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(38)))), ((int)(((byte)(46)))));
            this.btnMyComputer.ColorFrom = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.btnMyComputer.ColorTo = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(81)))), ((int)(((byte)(98)))));
            this.btnMyComputer.Edge = ButtonEdge.None;
            this.btnMyComputer.FlatText = false;
            this.btnMyComputer.Font = new System.Drawing.Font("", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnMyComputer.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.btnMyComputer.GroupIndex = 0;
            this.btnMyComputer.HasBorder = true;
            this.btnMyComputer.Image = null;
            this.btnMyComputer.ImagePosition = System.Windows.Forms.HorizontalAlignment.Left;
            this.btnMyComputer.ImageToLeft = false;
            this.btnMyComputer.Location = new System.Drawing.Point(129, 9);
            this.btnMyComputer.Name = "btnMyComputer";
            this.btnMyComputer.Size = new System.Drawing.Size(96, 28);
            this.btnMyComputer.TabIndex = 21;
            this.btnMyComputer.Text = "";
            this.btnMyComputer.Click += new System.EventHandler(this.btnMyComputer_Click);
            // 
            // btnDesktop
            // 
            this.btnDesktop.AllowDrop = true;
            this.btnDesktop.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnDesktop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.btnDesktop.BlueHighlight = false;
            this.btnDesktop.ColorBorder = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(38)))), ((int)(((byte)(46)))));
            this.btnDesktop.ColorFrom = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.btnDesktop.ColorTo = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(81)))), ((int)(((byte)(98)))));
            this.btnDesktop.Edge = ButtonEdge.None;
            this.btnDesktop.FlatText = false;
            this.btnDesktop.Font = new System.Drawing.Font("", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnDesktop.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.btnDesktop.GroupIndex = 0;
            this.btnDesktop.HasBorder = true;
            this.btnDesktop.Image = null;
            this.btnDesktop.ImagePosition = System.Windows.Forms.HorizontalAlignment.Left;
            this.btnDesktop.ImageToLeft = false;
            this.btnDesktop.Location = new System.Drawing.Point(15, 9);
            this.btnDesktop.Name = "btnDesktop";
            this.btnDesktop.Size = new System.Drawing.Size(96, 28);
            this.btnDesktop.TabIndex = 20;
            this.btnDesktop.Text = "";
            this.btnDesktop.Click += new System.EventHandler(this.btnDesktop_Click);
            // 
            // btnGoUp
            // 
            this.btnGoUp.AllowDrop = true;
            this.btnGoUp.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnGoUp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.btnGoUp.BlueHighlight = false;
            this.btnGoUp.ColorBorder = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(19)))), ((int)(((byte)(19)))));
            this.btnGoUp.ColorFrom = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.btnGoUp.ColorTo = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(81)))), ((int)(((byte)(98)))));
            this.btnGoUp.Edge = ButtonEdge.None;
            this.btnGoUp.FlatText = false;
            this.btnGoUp.Font = new System.Drawing.Font("", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnGoUp.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.btnGoUp.GroupIndex = 0;
            this.btnGoUp.HasBorder = true;
            this.btnGoUp.Image = null;
            this.btnGoUp.ImagePosition = System.Windows.Forms.HorizontalAlignment.Left;
            this.btnGoUp.ImageToLeft = false;
            this.btnGoUp.Location = new System.Drawing.Point(250, 10);
            this.btnGoUp.Name = "btnGoUp";
            this.btnGoUp.Size = new System.Drawing.Size(90, 26);
            this.btnGoUp.TabIndex = 18;
            this.btnGoUp.Text = "";
            this.btnGoUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // lblInfo
            // 
            this.lblInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInfo.ForeColor = System.Drawing.Color.White;
            this.lblInfo.Location = new System.Drawing.Point(848, 7);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(207, 33);
            this.lblInfo.TabIndex = 17;
            this.lblInfo.Text = "";
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ucTopPanel
            // 
            this.ucTopPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(69)))), ((int)(((byte)(69)))), ((int)(((byte)(69)))));
            this.ucTopPanel.Controls.Add(this.btnImport);
            this.ucTopPanel.Controls.Add(this.btnCancelImport);
            this.ucTopPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ucTopPanel.Location = new System.Drawing.Point(0, 662);
            this.ucTopPanel.Name = "ucTopPanel";
            this.ucTopPanel.Size = new System.Drawing.Size(1063, 58);
            this.ucTopPanel.TabIndex = 21;
            // 
            // btnImport
            // 
            this.btnImport.AllowDrop = true;
            this.btnImport.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnImport.BlueHighlight = false;
            this.btnImport.ColorBorder = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(38)))), ((int)(((byte)(46)))));
            this.btnImport.ColorFrom = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(153)))), ((int)(((byte)(235)))));
            this.btnImport.ColorTo = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(99)))), ((int)(((byte)(226)))));
            this.btnImport.Edge = ButtonEdge.None;
            this.btnImport.FlatText = false;
            this.btnImport.Font = new System.Drawing.Font("", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnImport.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.btnImport.GroupIndex = 0;
            this.btnImport.HasBorder = true;
            this.btnImport.Image = null;
            this.btnImport.ImagePosition = System.Windows.Forms.HorizontalAlignment.Left;
            this.btnImport.ImageToLeft = false;
            this.btnImport.Location = new System.Drawing.Point(740, 13);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(160, 32);
            this.btnImport.TabIndex = 18;
            this.btnImport.Text = "";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnCancelImport
            // 
            this.btnCancelImport.AllowDrop = true;
            this.btnCancelImport.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnCancelImport.BlueHighlight = false;
            this.btnCancelImport.ColorBorder = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(38)))), ((int)(((byte)(46)))));
            this.btnCancelImport.ColorFrom = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(115)))), ((int)(((byte)(130)))));
            this.btnCancelImport.ColorTo = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(81)))), ((int)(((byte)(98)))));
            this.btnCancelImport.Edge = ButtonEdge.None;
            this.btnCancelImport.FlatText = false;
            this.btnCancelImport.Font = new System.Drawing.Font("", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnCancelImport.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.btnCancelImport.GroupIndex = 0;
            this.btnCancelImport.HasBorder = true;
            this.btnCancelImport.Image = null;
            this.btnCancelImport.ImagePosition = System.Windows.Forms.HorizontalAlignment.Left;
            this.btnCancelImport.ImageToLeft = false;
            this.btnCancelImport.Location = new System.Drawing.Point(917, 13);
            this.btnCancelImport.Name = "btnCancelImport";
            this.btnCancelImport.Size = new System.Drawing.Size(130, 32);
            this.btnCancelImport.TabIndex = 19;
            this.btnCancelImport.Text = "";
            this.btnCancelImport.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ucBrowserPanel
            // 
            this.ucBrowserPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.ucBrowserPanel.Controls.Add(this.label8);
            this.ucBrowserPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.ucBrowserPanel.Location = new System.Drawing.Point(0, 48);
            this.ucBrowserPanel.Name = "ucBrowserPanel";
            this.ucBrowserPanel.Size = new System.Drawing.Size(1063, 37);
            this.ucBrowserPanel.TabIndex = 8;
            this.ucBrowserPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlCaptionPanel_Paint);
            // 
            // label8
            // 
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label8.AutoEllipsis = true;
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Font = new System.Drawing.Font("", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(379, 10);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(286, 20);
            this.label8.TabIndex = 12;
            this.label8.Text = "";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnChangeDriveForPhotoStorage
            // 
            this.btnChangeDriveForPhotoStorage.AllowDrop = true;
            this.btnChangeDriveForPhotoStorage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChangeDriveForPhotoStorage.BackColorDown = System.Drawing.Color.Empty;
            this.btnChangeDriveForPhotoStorage.BackColorHover = System.Drawing.Color.Empty;
            this.btnChangeDriveForPhotoStorage.BackgroundImage = ((System.Drawing.Image)(Properties.Resources.SmallButton));
            this.btnChangeDriveForPhotoStorage.BackgroundImageDisabled = null;
            this.btnChangeDriveForPhotoStorage.BackgroundImageDown = Properties.Resources.SmallButtonHovered;
            this.btnChangeDriveForPhotoStorage.BackgroundImageHovered = Properties.Resources.SmallButtonHovered;
            this.btnChangeDriveForPhotoStorage.BackgroundImagePressed = Properties.Resources.SmallButtonHovered;
            this.btnChangeDriveForPhotoStorage.BackImage = null;
            this.btnChangeDriveForPhotoStorage.ColorFrom = System.Drawing.Color.Empty;
            this.btnChangeDriveForPhotoStorage.ColorTo = System.Drawing.Color.Empty;
            this.btnChangeDriveForPhotoStorage.ForeColor = System.Drawing.Color.Black;
            this.btnChangeDriveForPhotoStorage.GradientBackground = false;
            this.btnChangeDriveForPhotoStorage.GroupIndex = 0;
            this.btnChangeDriveForPhotoStorage.Image = null;
            this.btnChangeDriveForPhotoStorage.ImagePadding = new System.Windows.Forms.Padding(0);
            this.btnChangeDriveForPhotoStorage.LabelPadding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.btnChangeDriveForPhotoStorage.Location = new System.Drawing.Point(220, 357);
            this.btnChangeDriveForPhotoStorage.Name = "btnChangeDriveForPhotoStorage";
            this.btnChangeDriveForPhotoStorage.Size = new System.Drawing.Size(73, 22);
            this.btnChangeDriveForPhotoStorage.TabIndex = 31;
            this.btnChangeDriveForPhotoStorage.Text = "";
            this.btnChangeDriveForPhotoStorage.Visible = false;
            this.btnChangeDriveForPhotoStorage.Click += new System.EventHandler(this.btnChangeDriveForPhotoStorage_Click);
            // 
            // btnCancelImportContinue
            // 
            this.btnCancelImportContinue.AllowDrop = true;
            this.btnCancelImportContinue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancelImportContinue.BackColorDown = System.Drawing.Color.Empty;
            this.btnCancelImportContinue.BackColorHover = System.Drawing.Color.Empty;
            this.btnCancelImportContinue.BackgroundImage = ((System.Drawing.Image)(Properties.Resources.SmallButton));
            this.btnCancelImportContinue.BackgroundImageDisabled = null;
            this.btnCancelImportContinue.BackgroundImageDown = Properties.Resources.SmallButtonHovered;
            this.btnCancelImportContinue.BackgroundImageHovered = Properties.Resources.SmallButtonHovered;
            this.btnCancelImportContinue.BackgroundImagePressed = Properties.Resources.SmallButtonHovered;
            this.btnCancelImportContinue.BackImage = null;
            this.btnCancelImportContinue.ColorFrom = System.Drawing.Color.Empty;
            this.btnCancelImportContinue.ColorTo = System.Drawing.Color.Empty;
            this.btnCancelImportContinue.ForeColor = System.Drawing.Color.Black;
            this.btnCancelImportContinue.GradientBackground = false;
            this.btnCancelImportContinue.GroupIndex = 0;
            this.btnCancelImportContinue.Image = null;
            this.btnCancelImportContinue.ImagePadding = new System.Windows.Forms.Padding(0);
            this.btnCancelImportContinue.LabelPadding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.btnCancelImportContinue.Location = new System.Drawing.Point(299, 357);
            this.btnCancelImportContinue.Name = "btnCancelImportContinue";
            this.btnCancelImportContinue.Size = new System.Drawing.Size(70, 22);
            this.btnCancelImportContinue.TabIndex = 30;
            this.btnCancelImportContinue.Text = "";
            this.btnCancelImportContinue.Visible = false;
            this.btnCancelImportContinue.Click += new System.EventHandler(this.btnCancelImportContinue_Click);
            // 
            // ucImportView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fileBrowserPanel);
            this.Controls.Add(this.ucBrowserPanel);
            this.Controls.Add(this.ucCaptionPanel);
            this.Controls.Add(this.ucTopPanel);
            this.Font = new System.Drawing.Font("", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "ucImportView";
            this.Size = new System.Drawing.Size(1063, 720);
            this.fileBrowserPanel.ResumeLayout(false);
            this.ucTransparentPanel.ResumeLayout(false);
            this.ucCaptionPanel.ResumeLayout(false);
            this.ucCaptionPanel.PerformLayout();
            this.ucTopPanel.ResumeLayout(false);
            this.ucBrowserPanel.ResumeLayout(false);
            this.ucBrowserPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Static drawing objects shared by every instance; SeparatorLine is the pen used by the
        /// separator paint handler.
        /// </summary>
        private sealed class CustomColors
        {
            internal static Color Background = Color.FromArgb(79, 79, 79);
            internal static Color Separator = Color.FromArgb(65, 65, 65);
            internal static SolidBrush BackgroundBrush = new SolidBrush(Background);
            internal static Pen SeparatorLine = new Pen(Separator);
        }

        #region Delegates

        /// <summary>
        /// Returns true when the host accepts the path as the new local store.
        /// </summary>
        public delegate bool SetLocalStorePathDelegate(string path);

        #endregion
    }
}
