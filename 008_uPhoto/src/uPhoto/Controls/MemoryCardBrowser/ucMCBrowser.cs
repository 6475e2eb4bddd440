/*
 * Lists the photos on a removable drive or portable device, hides or marks those already in the
 * database, and starts, stops or cancels their import. Init starts a BackgroundWorker that fills
 * the files field; bw_RunWorkerCompleted then sorts it, copies it into files_all, splits off the
 * imported files and shows the rest through Calculate_Date_and_Already_Imported. A BGWSimple token
 * passed to the worker lets Finit invalidate a pending search, so a late completion is ignored.
 * The checkbox handler rebuilds the view from files_all and only runs once all_files_found is set.
 * Clicking Import raises OnImport_Start and publishes an ImportRequestRegular; Import_Completed or
 * the Stop/Cancel clicks reset the buttons through the UI thread.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using uCoreServices;
using uCoreServices.Delegates;
using uCoreServices.FAL;
using uCoreServices.Logger;
using uCoreServices.IO;
using static uCoreServices.IO.FileSystem;
using uCoreServices.Text;

using uStorage.Data;
using Calretec.BusinessLogic;

namespace uPhoto.Controls.MemoryCardBrowser {
	/// <summary>
	/// ucMCBrowser replaces Import Form (frmImport) and combines Import Mode with Searching Mode
	/// </summary>
	public partial class ucMCBrowser : UserControlTR {
		public enum ControlMode { None, Importing, Searching }
		public ControlMode Mode = ControlMode.None;
		private List<FileInfoExt> files = null; // files shown

		/// <summary>
		/// Kept intact after a search so the checkbox handler can rebuild files without enumerating
		/// the drive again.
		/// </summary>
		private List<FileInfoExt> files_all = new List<FileInfoExt>(); // all files on the drive
		/// <summary>
		/// Holds the same FileInfoExt objects as files_all, so the Contains checks elsewhere match
		/// the objects they were built from.
		/// </summary>
		private List<FileInfoExt> files_imported = null; // files from files_all found in the database
		/// <summary>
		/// The inverse of chbSowAllImages.Checked, whose caption says hide already imported: true
		/// means imported files stay in the list.
		/// </summary>
		private bool all_files = false; // flag set by checkbox to show all files or only unimported
		/// <summary>
		/// Guards chbSowAllImages_CheckedChanged; false while a search is running or after Finit,
		/// so that handler returns before reading lists that are not ready yet.
		/// </summary>
		private bool all_files_found = false;

		private DriveInfoExt drive;
		/// <summary>
		/// Database records of earlier imports from this device, matched against drive files by
		/// name in SplitByImported.
		/// </summary>
		private List<RemovableFile> photos_from_memorycards = null;

		public Calretec.BusinessLogic.Import.ImportRequest ImportArguments;

		// Import

		public event EventHandlerWithBoolResult OnImport_Start = null;
		/// <summary>
		/// Raised when btnImport is clicked during an import, where that button acts as Stop.
		/// </summary>
		public event EventHandler OnImport_Stop = null;
		/// <summary>
		/// Raised when btnImportSelected is clicked during an import, where that button acts as
		/// Cancel.
		/// </summary>
		public event EventHandler OnImport_Cancel = null;

		/// <summary>
		/// Null while the text box shows its placeholder; set in tbxEventName_Leave and used as the
		/// event name of the import request.
		/// </summary>
		private string EventName = null;
		public object DriveNode;

		// Search

		private string progressText = null; // number of files found during search process

		/// <summary>
		/// Token of the current search; Finit clears Active so bw_RunWorkerCompleted drops that
		/// search's result.
		/// </summary>
		private BGWSimple BGWorkerSimple = null;

		private sealed class BGWSimple {
			internal bool Active;
		}

		public ucMCBrowser() {
			InitializeComponent();
			ucMCFileViewer.OnSelectionChanged += this.OnSelectionChanged;
			picLoading.Image = R.EventName_Edit;
			lblDrive.Text = string.Empty;
			lblDate.Text = string.Empty;
		}

		/// <summary>
		/// init after translation
		/// </summary>
		public override void Translate() {
			this.chbSowAllImages.Text = TR.MCBrowser.Hide_already_imported;
			this.chkSplitEvents.Text = TR.MCBrowser.Split_Events;
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			string text = string.Format(TR.MCBrowser.Import_0_Photos, Properties.Resources.EAN);
			string text2 = TR.MCBrowser.Import_Selected;
			Graphics g = CreateGraphics();
			// Each caption width plus 32 scaled pixels of padding; the wider of the two sets both
			// buttons, so they stay the same size.
			float SIZE = g.MeasureString(text, btnImport.Font).Width + FontManager.ScaleInteger(32);
			float SIZE2 = g.MeasureString(text2, btnImport.Font).Width + FontManager.ScaleInteger(32);
			btnImport.Width = btnImportSelected.Width = Convert.ToInt32(Math.Max(SIZE, SIZE2));
			// Right-aligns btnImport with a 32 scaled pixel margin, then places btnImportSelected
			// the same gap to its left.
			btnImport.Left = panel1.Width - btnImport.Width - FontManager.ScaleInteger(32);
			btnImportSelected.Left = btnImport.Left - btnImportSelected.Width - FontManager.ScaleInteger(32);
			panelCDIco.Size = new Size(FontManager.ScaleInteger(36), FontManager.ScaleInteger(32));
			g.Dispose();
		}

		/// <summary>
		/// Shows files on disk, filters from existing in the database, adds events.
		/// </summary>
		/// <param name="drive">drive description</param>
		/// <param name="photos_from_memorycards">Collection of photos from this device from the database</param>
		public void Init(DriveInfoExt drive, IEnumerable<RemovableFile> photos_from_memorycards) {
			this.Cursor = Cursors.WaitCursor;
			// Cleared first so that setting chbSowAllImages.Checked below, which raises
			// CheckedChanged, returns at once instead of rebuilding from stale lists.
			all_files_found = false;

			Logger.Append("Init drive: " + drive.ToString());

			// common init

			if (Mode == ControlMode.None) {
				this.drive = drive;
				ucMCFileViewer.PortableDevice = drive.StorageType == FALStorage.WPD; // no splitter wor portable devices
				lblDrive.Text = drive.VolumeLabel;
				lblDate.Text = string.Empty;
				lblAlreadyImported.Text = string.Empty;
				lblFilesCnt.Text = string.Empty;
				chbSowAllImages.Checked = true; // show all images for the first time
				all_files = false; // or all_images == true would make all images checked to prevent spurious re-import
				picLoading.Visible = false;
				lblSearching.Visible = false; // searching progress
				lblSearching.Text = string.Empty;

				btnImport.Text = string.Format(TR.MCBrowser.Import_0_Photos, String.Empty);
				btnImportSelected.Text = TR.MCBrowser.Import_Selected;
				panelCDIco.BackgroundImage = IconOfDrive(drive);

				if (EventName != null) {
					tbxEventName.Text = EventName;
					tbxEventName.Font = FontManager.GetFont(tbxEventName.Font, FontStyle.Regular);
				}
				else {
					tbxEventName.Text = TR.MCBrowser.Add_event_name;
					tbxEventName.Font = FontManager.GetFont(tbxEventName.Font, FontStyle.Italic);
				}
				// Copied into a list once, since SplitByImported searches it for every drive file.
				this.photos_from_memorycards = photos_from_memorycards.ToList(); // get previously imported files from drive
				Logger.Append($"Previously imported files from drive: {this.photos_from_memorycards.Count}");
				picLoading.Visible = true;
				lblSearching.Text = TR.MCBrowser.Searching_photos;
				lblSearching.Visible = true;
				// Both import buttons stay disabled until the search completes; the completion
				// handler re-enables btnImport.
				btnImport.Enabled = false;
				btnImportSelected.Enabled = false;
				ucMCFileViewer.ClearItems();

				BGWorkerSimple = new ucMCBrowser.BGWSimple { Active = true };
				BackgroundWorker bw = new BackgroundWorker();
				bw.DoWork += this.bw_DoWork;
				bw.RunWorkerCompleted += this.bw_RunWorkerCompleted;
				// The token is the worker argument and comes back as e.Result, so the completion
				// handler checks the token of this very search.
				bw.RunWorkerAsync(BGWorkerSimple);
			}
			this.Cursor = Cursors.Default;
			// Set here only when Mode is not None, so the checkbox handler works on whatever lists
			// are already loaded; a started search sets it when it completes.
			if (Mode != ControlMode.None) all_files_found = true;
			this.Refresh();
		}

		private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {

			// On an enumeration error only the progress indicators are hidden; the buttons stay
			// disabled and the list stays empty.
			if (e.Error != null) {
				Logger.Append("bw_RunWorkerCompleted error: " + e.Error.Message);
				picLoading.Visible = false;
				lblSearching.Text = string.Empty;
				lblSearching.Visible = false;
				return;
			}
			// Finit set Active to false, so this search was cancelled and its results are not
			// shown.
			if (!(e.Result as BGWSimple).Active) return;
			all_files_found = true;

			btnImport.Enabled = true;
			picLoading.Visible = false;
			lblSearching.Text = string.Empty;
			lblSearching.Visible = false;

			Logger.Append(files != null ? "bw_RunWorkerCompleted.files.Count = " + files.Count : "bw_RunWorkerCompleted.files: null");
			// An empty list lets the steps below run when no files came back.
			if (files == null) files = new List<FileInfoExt>();

			files.Sort(new FileInfoExtDateComparer()); // all
			files_all = files.ToList();
			files_imported = SplitByImported();
			Logger.Append("files_imported could be found in database: " + files_imported.Count);
			// Shows only new files at first, matching all_files being false after Init.
			files.RemoveAll(x => files_imported.Contains(x)); // hide already imported
			ucMCFileViewer.RemoveFromCache(files_imported); // discard wasted thumbnails

			// Runs after the lists are final, before Calculate_Date_and_Already_Imported
			// repopulates the viewer.
			ucMCFileViewer.StopLoadAndClearCache(this); // discards previously stored thumbnails linked to old data on pictureboxes, clears cache

			Logger.Append("files.Count: " + files.Count);
			Calculate_Date_and_Already_Imported(); // calc Date, updates statistics, shows files

			Logger.Append("bw_RunWorkerCompleted done");
		}

		/// <summary>
		/// Cancel, hide control
		/// </summary>
		public void Finit() {
			if (Mode == ControlMode.None || Mode == ControlMode.Searching) {
				ucMCFileViewer.StopLoadAndClearCache(this); // discards thumbnails
				all_files_found = false;
				if (BGWorkerSimple != null) {
					BGWorkerSimple.Active = false;
					BGWorkerSimple = null;
				}
			}
		}

		public void ProgressHandler(object sender, EventArgs e) {
			// Only stores the text; ATimer_Elapsed copies it to the label every 500 ms on the UI
			// thread.
			progressText = string.Format(TR.MCBrowser.Searching_photos_found, (sender as FilesEnumerationProgress).Count);
		}

		// read filtered list of files to search

		private void bw_DoWork(object sender, DoWorkEventArgs e) {
			e.Result = e.Argument;
			Logger.Append("bw_DoWork started");

			// Only portable devices report enumeration progress; other drives are enumerated
			// without the timer.
			if (drive.StorageType == FALStorage.WPD) {
				FilesEnumerationProgress progress = new FilesEnumerationProgress();
				progress.ProgressCallback = this.ProgressHandler;
				System.Timers.Timer aTimer = new System.Timers.Timer(500);
				aTimer.AutoReset = true;
				aTimer.Elapsed += this.ATimer_Elapsed;
				aTimer.Enabled = true;

				// Blocks this worker thread until enumeration ends; the timer keeps updating the
				// label meanwhile.
				files = FileSystem.EnumerateFilesFlat(new DirectoryInfoExt(drive), true, progress);

				aTimer.Enabled = false;
				aTimer.Dispose();
			}
			else {
				files = FileSystem.EnumerateFilesFlat(new DirectoryInfoExt(drive), true);
			}
		}

		private void ATimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e) {
			// System.Timers.Timer fires on a pool thread, so the label update goes through Invoke,
			// and only when the window handle exists.
			if (IsHandleCreated) {
				Invoke((MethodInvoker)delegate {
				  this.lblSearching_Set_Text();
				});
			}
		}

		private void lblSearching_Set_Text() {
			lblSearching.Text = progressText;
			lblSearching.Refresh();
		}

		private void OnSelectionChanged(object sender, EventArgs e) { // called after any Control.AddItem()
			// During an import btnImportSelected acts as Cancel, so it stays enabled even with
			// nothing selected.
			btnImportSelected.Enabled = ucMCFileViewer.Selection.Count > 0 || Mode == ControlMode.Importing;
		}

		private void Calculate_Date_and_Already_Imported() {
			DateTime date_min = DateTime.MaxValue, date_max = DateTime.MinValue, this_date;
			foreach (var item in files) {
				// Each file's date is the earlier of its creation and last write times.
				DateTime d = item.CreationTime < item.LastWriteTime ? item.CreationTime : item.LastWriteTime;
				if (date_min > (this_date = files.Count > 0 ? d : DateTime.MinValue))
					date_min = this_date;
				date_max = this_date > date_max ? this_date : date_max;
			}
			// Two photos taken at 10:00 and 18:00 on one day share date_min.Date, so one date is
			// shown; with no files date_min stays MaxValue and date_max MinValue, so the else
			// branch clears the label.
			if (date_min.Date == date_max.Date) {
				lblDate.Text = string.Format(TR.MCBrowser.Photos_taken, date_min);
			}
			else {
				if (date_min != DateTime.MaxValue) {
					lblDate.Text = string.Format(TR.MCBrowser.Photos_taken_period, date_min, date_max);
				}
				else {
					lblDate.Text = string.Empty;
				}
			}
			// lblDrive auto-sizes to the volume label, so the date is placed 40 pixels after its
			// current width.
			lblDate.Left = lblDrive.Left + lblDrive.Width + 40;
			if (all_files) {
				lblAlreadyImported.Text = TR.MCBrowser.All_Photos;
			}
			else {
				// One imported file uses the singular wording, two or more the plural; with none
				// the text is empty.
				string already = files_imported.Count > 0 ? files_imported.Count == 1 ? string.Format(TR.MCBrowser.__already_imported, files_imported.Count, TR.MCBrowser.is_imported_already) :
						string.Format(TR.MCBrowser.__already_imported, files_imported.Count, TR.MCBrowser.are_imported_already) : string.Empty;
				string new_photos = files.Count > 0 ? TR.MCBrowser.New_Photos : TR.MCBrowser.There_are_no_new_photos;
				lblAlreadyImported.Text = new_photos + already;
			}
			lblFilesCnt.Text = TextFormatter.FormatPhotos(files.Count);
			btnImport.Text = string.Format(TR.MCBrowser.Import_0_Photos, files.Count);
			btnImportSelected.Text = TR.MCBrowser.Import_Selected;
			ucMCFileViewer.ClearItems();
			ucMCFileViewer.Populate(files);
			// Populate may have selected items, so the button state is read after it.
			btnImportSelected.Enabled = ucMCFileViewer.Selection.Count > 0;
		}

		// On checkbox click show all or unimported files

		private void chbSowAllImages_CheckedChanged(object sender, EventArgs e) {
			if (!all_files_found) return;
			// Checked means hide imported files, so all_files is its inverse.
			all_files = !chbSowAllImages.Checked;
			files = files_all.ToList();
			files.Sort(new FileInfoExtDateComparer()); // all

			files_imported = SplitByImported();

			if (!all_files) {
				// Hides every file found in files_imported; when all_files is true they stay and
				// are marked below.
				files.RemoveAll(ImageIsStored);
				ucMCFileViewer.RemoveFromCache(files_imported); // discard wasted thumbnails
			}
			Calculate_Date_and_Already_Imported(); // sets Date, already imported files and forma strings

			// show without reload
			if (all_files)
				foreach (var item in ucMCFileViewer.Items) {
					// Marks imported files in the viewer instead of removing them, so the user
					// sees which were imported before.
					if (files_imported.Contains(item.File)) {
						item.Marked = true; // !!!! shows "Already_imported" info
					}
				}
			btnImportSelected.Refresh();
			btnImport.Refresh();
			ucMCFileViewer.Focus();
		}

		private bool ImageIsStored(FileInfoExt file) {
			return files_imported.Contains(file);
		}

		private List<FileInfoExt> SplitByImported() {
			List<FileInfoExt> ret = new List<FileInfoExt>();
			string volume_serial = drive.Serial;
			foreach (FileInfoExt item in files) {
				// Matches by file name only; the serial check below decides whether a same-named
				// record belongs to this drive.
				RemovableFile rfile = this.photos_from_memorycards.FirstOrDefault(x => x.Name == item.Name);
				if (rfile != null) {
					// compare volume_serials for portable devices, because filenames in camera always IMG000001.jpg
					if (string.IsNullOrEmpty(rfile.VolumeSerialString) || rfile.VolumeSerialString == "0000-0000" || rfile.VolumeSerialString.Equals(volume_serial, StringComparison.OrdinalIgnoreCase)) {
						ret.Add(item);
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Also acts as Stop and Cancel while Mode is Importing, following the captions set in
		/// lblSearching_reset_Text.
		/// </summary>
		private void ClickBtnImport(object sender, EventArgs e) { // btnImport or btnImportSelected may be clicked
			if (Mode == ControlMode.None) { // start import
				// A portable device with no event name typed uses its disk name; any other drive
				// passes EventName as it stands, which may be null.
				ImportArguments = new Calretec.BusinessLogic.Import.ImportRequest {
					StoreEventInDB = true,
					EventName = EventName != null || drive.StorageType != FALStorage.WPD ? EventName : drive.DiskName,
					RemovableDrive = drive,
					HasNoUI = true
				};
				// btnImport takes every item shown in the viewer; btnImportSelected takes only the
				// selection.
				if (sender == btnImport)
					ImportArguments.ElementsInDirectory = ucMCFileViewer.Items.Select(x => x.File as FileSystemInfoExt).ToList();
				else
					ImportArguments.ElementsInDirectory = ucMCFileViewer.Selection.Select(x => x.File as FileSystemInfoExt).ToList(); // take only selected

				Logger.Append($"ElementsInDirectory.Count={ImportArguments.ElementsInDirectory.Count}");

				// Subscribers decide whether the import may start; the request is published only
				// when they return true.
				if (OnImport_Start(this, null)) {
					Logger.Append($"Import enabled: OnImport_Start returned true");
					// Thumbnail reads from portable devices stop during the import and resume when
					// it is stopped, cancelled or completed.
					ucMCFileViewer.DontReadPortableThumbnails = true; // no thumbnails are read from portable devices while importing
					Messages.Instance.Publish(new ImportRequestRegular(ImportArguments));
				}
				else {
					Logger.Append($"Import disabled: OnImport_Start returned false");
				}
			}
			else {
				if (Mode == ControlMode.Importing) {
					if (sender == btnImport) {
						OnImport_Stop(this, null);
						ucMCFileViewer.DontReadPortableThumbnails = false;
					}
					else {
						OnImport_Cancel(this, null);
						ucMCFileViewer.DontReadPortableThumbnails = false;
					}
					// Returns to idle right after raising Stop or Cancel, then resets the buttons.
					Mode = ControlMode.None;
					Set_State_Controls();
				}
			}
		}

		private void Set_State_Controls() {
			MethodInvoker method = delegate {
				lblSearching_reset_Text();
			};
			// Invoke runs the reset on the UI thread, so Import_Completed can be called from
			// another thread.
			this.Invoke(method);
		}

		/// <summary>
		/// sets controls according to the mode:
		/// in import mode both buttons are enabled; btnImport_Selected becomes Cancel;
		/// btnImport becomes Stop;
		/// otherwise progress indicators are removed
		/// </summary>
		private void lblSearching_reset_Text() {
			if (Mode == ControlMode.None) { // import finished
				picLoading.Visible = false;
				lblSearching.Visible = false;
				btnImportSelected.Text = TR.MCBrowser.Import_Selected;
				btnImportSelected.Enabled = ucMCFileViewer.Selection.Count > 0;
				// Restores the Import caption with the count of files currently shown, or 0 before
				// any search.
				btnImport.Text = string.Format(TR.MCBrowser.Import_0_Photos, files == null ? 0 : files.Count);
			}
			else if (Mode == ControlMode.Importing) {
				btnImportSelected.Enabled = true;
				btnImportSelected.Text = TR.Buttons.Cancel;
				btnImport.Text = TR.Buttons.Stop;
				picLoading.Visible = true;
				lblSearching.Text = string.Empty;
				lblSearching.Visible = true;
			}
		}

		public void SetProgress(string text) {
			lblSearching.Text = text;
		}

		/// <summary>
		/// import is closed from outside
		/// </summary>
		public void Import_Completed() {
			Mode = ControlMode.None;
			Set_State_Controls();
			ucMCFileViewer.DontReadPortableThumbnails = false;
		}

		private void tbxEventName_Enter(object sender, EventArgs e) {
			// While the placeholder is shown, entering clears it and switches to the regular font
			// for typing.
			if (this.EventName == null) {
				tbxEventName.Text = string.Empty;
				tbxEventName.Font = FontManager.GetFont(tbxEventName.Font, FontStyle.Regular);
			}
		}

		private void tbxEventName_Leave(object sender, EventArgs e) {
			// An emptied box restores the italic placeholder and clears EventName; any other text,
			// even spaces, becomes the event name.
			if (tbxEventName.Text == string.Empty) {
				tbxEventName.Text = TR.MCBrowser.Add_event_name;
				tbxEventName.Font = FontManager.GetFont(tbxEventName.Font, FontStyle.Italic);
				EventName = null;
			}
			else {
				EventName = tbxEventName.Text;
				tbxEventName.Font = FontManager.GetFont(tbxEventName.Font, FontStyle.Regular);
			}
		}

		/// <summary>
		/// Returns drive or removable device icon
		/// </summary>
		/// <param name="d"></param>
		/// <returns></returns>
		private Bitmap IconOfDrive(DriveInfoExt d) {
			if (d.DeviceType == PortableDeviceType.BlueRay) return R.MCIcon_Blueray;
			if (d.DeviceType == PortableDeviceType.Camera) return R.MCIcon_Nikon;
			if (d.DeviceType == PortableDeviceType.SD_Card) return R.MCIcon_SD;
			if (d.DeviceType == PortableDeviceType.USBDrive) return R.MCIcon_Flash;
			// Any other device type gets the CD icon.
			return R.MCIcon_CD;
		}
	}
}
