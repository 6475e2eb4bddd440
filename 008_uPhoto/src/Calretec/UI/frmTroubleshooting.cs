/*
 * A troubleshooting dialog that shows video-controller, OS and DPI details and offers library
 * repair actions. On load, the details are gathered, shown read-only in the text box and copied to
 * the application logger. Some buttons run repair commands directly on the database through
 * DBInstance.ExecCommand. Others hand the work to the owner through the delegates m_delOnFixCovers
 * and m_delOnCheckAccessRights or the OnFixImages event, which the owner must set before the
 * dialog is used. Removing nested faces also queues a metadata write-back for each affected image
 * still on disk.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GraphicProcessor;
using GraphicProcessor.Commands;
using Calretec.BusinessLogic.TaskScheduler;
using Calretec.Models;
using Calretec.Platform.Win;
using Calretec.UI.Jobs;
using uCoreServices;
using uCoreServices.FAL;
using uCoreServices.Logger;
using static uCoreServices.Settings;
using static uPhoto.TR;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using static uStorage.DB;

namespace Calretec.UI;

public partial class frmTroubleshooting : FormTR
{
	/// <summary>
	/// Set by the owner. button1 invokes it with a null sender and null args, and the click does
	/// nothing while it is unset.
	/// </summary>
	internal EventHandler m_delOnFixCovers;

	/// <summary>
	/// Invoked after pending web albums are deleted in cmdFixPendingAlbums_Click, and skipped when
	/// unset.
	/// </summary>
	internal EventHandler m_delOnCheckAccessRights;

	private EventHandler m_onFixImages;

	private IContainer components;

	private Button cmdClose;

	private Label label1;

	private global::System.Windows.Forms.TextBox tbInfo;

	private Label label2;

	private Button cmdFix;

	private Button cmdFixImages;

	private CheckBox chkLog;

	private Button cmdRemoveFaces;

	private Button button1;

	private Button button3;

	private Button cmdFixFaces;

	public frmTroubleshooting()
	{
		InitializeComponent();
	}

	public override void Translate()
	{
		Text = global::uPhoto.TR.frmTroubleshooting.Troubleshooting;
		label1.Text = global::uPhoto.TR.frmTroubleshooting.OpenGL_hardware_info;
		chkLog.Text = global::uPhoto.TR.frmTroubleshooting.Write_to_diagnostic_log;
		label2.Text = global::uPhoto.TR.frmTroubleshooting.Locate_the_log_file;
		cmdFix.Text = global::uPhoto.TR.frmTroubleshooting.Fix_Library;
		cmdFixImages.Text = global::uPhoto.TR.frmTroubleshooting.Fix_dates;
		cmdRemoveFaces.Text = global::uPhoto.TR.frmTroubleshooting.Remove_faces;
		cmdClose.Text = global::uPhoto.TR.Buttons.Close;
	}

	/// <summary>
	/// Each accessor reads the field, builds the combined or reduced delegate, and stores it only
	/// if the field still holds the value read. Otherwise it retries with the newer value, so a
	/// handler added at the same time on another thread is not lost.
	/// </summary>
	public event EventHandler OnFixImages
	{
		add
		{
			EventHandler eventHandler = m_onFixImages;
			EventHandler eventHandler2;
			do
			{
				eventHandler2 = eventHandler;
				EventHandler value2 = (EventHandler)System.Delegate.Combine(eventHandler2, value);
				eventHandler = global::System.Threading.Interlocked.CompareExchange(ref m_onFixImages, value2, eventHandler2);
			}
			while (eventHandler != eventHandler2);
		}
		remove
		{
			EventHandler eventHandler = m_onFixImages;
			EventHandler eventHandler2;
			do
			{
				eventHandler2 = eventHandler;
				EventHandler value2 = (EventHandler)System.Delegate.Remove(eventHandler2, value);
				eventHandler = global::System.Threading.Interlocked.CompareExchange(ref m_onFixImages, value2, eventHandler2);
			}
			while (eventHandler != eventHandler2);
		}
	}

	private void cmdClose_Click(object sender, EventArgs e)
	{
		Close();
	}

	private void frmTroubleshooting_Load(object sender, EventArgs e)
	{
		WMI.VideoControllerInfo videoController;
		List<string> list = WMI.GetVideoControllerInfo(out videoController);
		// Both inserts go to index 0, so the final order is the Windows version, then the frame
		// buffer size, then the WMI lines, and the DPI line last.
		list.Insert(0, $"FrameBufferMemorySize = {videoController.FrameBufferMemorySize} MB");
		list.Insert(0, "Windows Version: " + Environment.OSVersion.VersionString);
		list.Add("DPI: " + ApplicationModel.CurrentModel.ScaleX + " scale=" + ApplicationModel.CurrentModel.ScaleY);
		tbInfo.Lines = list.ToArray();
		List<string> arg = list;
		// The same lines are written to the application log, so they also appear in the file that
		// label2 opens.
		arg.ForEach(Logger.Append);
	}

	private void label2_MouseClick(object sender, global::System.Windows.Forms.MouseEventArgs e)
	{
		FileUtilite.OpenInExplorer(Logger.Instance.Filename);
	}

	private void cmdFix_Click(object sender, EventArgs e)
	{
		// Runs in order: indexes are repaired, the folder tree is rebuilt using the nested-layout
		// setting, and the covers are checked. The confirmation is shown only after all three
		// return.
		DBInstance.ExecCommand(new FixCorruptedIndexesCommand());
		DBInstance.ExecCommand(new RebuildFoldersTree(true, uCoreServices.Settings.ProjectSettings.TreePanel.LayoutNested));
		DBInstance.ExecCommand(new Event_CheckAllCovers());
		string text = global::uPhoto.TR.frmTroubleshooting.Library_is_fixed;
		global::System.Windows.Forms.MessageBox.Show(text, Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
	}

	private void cmdFixImages_Click(object sender, EventArgs e)
	{
		// Raises OnFixImages with this form as sender and null args, so a handler must be
		// subscribed before this button is clicked.
		m_onFixImages(this, null);
	}

	private void chkLog_CheckedChanged(object sender, EventArgs e)
	{
		// Enabling sets the flag before logging and disabling logs before clearing it, so both
		// messages are written while the flag is on.
		if (chkLog.Checked)
		{
			Job_Diagnostic.DiagnosticOn = true;
			Job_Diagnostic.Log("Diagnostic log is on");
		}
		else
		{
			Job_Diagnostic.Log("Diagnostic log is off");
			Job_Diagnostic.DiagnosticOn = false;
		}
	}

	private void cmdRemoveFaces_Click(object sender, EventArgs e)
	{
		if (global::System.Windows.Forms.MessageBox.Show(global::uPhoto.TR.frmTroubleshooting.You_are_about_to_remove, string.Empty, MessageBoxButtons.YesNo) == DialogResult.Yes)
		{
			DBInstance.ExecCommand(new Face_RemoveAllFaces());
			global::System.Windows.Forms.MessageBox.Show(global::uPhoto.TR.frmTroubleshooting.Faces_are_removed);
		}
	}

	private void button1_Click(object sender, EventArgs e)
	{
		EventHandler delOnFixCovers = m_delOnFixCovers;
		delOnFixCovers?.Invoke(null, null);
	}

	private void cmdFixPendingAlbums_Click(object sender, EventArgs e)
	{
		if (global::System.Windows.Forms.MessageBox.Show("Are you sure to remove pending Flickr albums?", string.Empty, MessageBoxButtons.YesNo) == DialogResult.Yes)
		{
			// StopAsync is not awaited. The UI thread blocks for 2000 ms before the current task
			// and the task list are cleared.
			TaskScheduler.Instance.StopAsync();
			global::System.Threading.Thread.Sleep(2000);
			DBInstance.Executor.Tasks_SetCurrent(null);
			DBInstance.Executor.Tasks_Clear();
			DBInstance.ExecCommand(new WebAlbum_DeletePendingFlickrAlbums());
			m_delOnCheckAccessRights?.Invoke(null, null);
			// The scheduler is left stopped, and nothing here restarts it.
			global::System.Windows.Forms.MessageBox.Show("Do not forget to start the task scheduler");
		}
	}

	private void cmdFixFaces_Click(object sender, EventArgs e)
	{
		if (global::System.Windows.Forms.MessageBox.Show("You are about to remove nested faces. No image files will be changed. Are you sure?", string.Empty, MessageBoxButtons.YesNo) != DialogResult.Yes)
		{
			return;
		}
		// The command returns ids that are resolved below as picture files. An empty list only
		// shows the "not found" message.
		List<int> removedIds = DBInstance.ExecCommand(new Face_RemoveNestedFaces());
		if (removedIds.Count > 0)
		{
			foreach (int item in removedIds)
			{
				PictureFile pictureFile = global::uStorage.DB.DBInstance.Executor.Obj(item) as PictureFile;
				// Files missing from disk are skipped, but the database change has already been
				// made for them.
				if (!new FileInfoExt(pictureFile.FullFilePath).Exists)
				{
					continue;
				}
				// Only faces that are not hidden and are assigned to a person (named) are
				// written back to the file.
				global::System.Collections.Generic.List<MetaData_Face> faces = global::System.Linq.Enumerable.ToList(global::System.Linq.Enumerable.Where(pictureFile.MetaDataArray.Faces, (MetaData_Face v) => v.State != FaceState.Hidden && !string.IsNullOrEmpty(v.Name)));
				if (global::uCoreServices.Settings.ProjectSettings.ImageProcessing.AddPersonNameToKeywords)
				{
					DBInstance.ExecCommand(new AddKeywordsToPictureFile(pictureFile, string.Empty, faces.ConvertAll(v => v.Name)));
				}
				// Only the face and keyword fields are written. The command is queued, and Tag
				// carries the picture file with it.
				GraphicCmd_WriteMetadata gcmd = new GraphicCmd_WriteMetadata
				{
					FilePath = pictureFile.FullFilePath,
					Faces = faces,
					Metadata = pictureFile.MetaDataArray,
					Fields = MetadataFields.Faces | MetadataFields.Keywords,
					Tag = pictureFile
				};
				GraficCmdManager.PutCMD(gcmd);
				pictureFile.SetFileTimeAttributes(pictureFile.FullFilePath);
			}
			// The count is the number of returned ids, including those skipped because their file
			// was missing.
			global::System.Windows.Forms.MessageBox.Show($"{removedIds.Count} face(s) are removed");
			return;
		}
		global::System.Windows.Forms.MessageBox.Show("No nested faces are found");
	}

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
		cmdClose = new global::System.Windows.Forms.Button();
		label1 = new global::System.Windows.Forms.Label();
		tbInfo = new global::System.Windows.Forms.TextBox();
		label2 = new global::System.Windows.Forms.Label();
		cmdFix = new global::System.Windows.Forms.Button();
		cmdFixImages = new global::System.Windows.Forms.Button();
		chkLog = new global::System.Windows.Forms.CheckBox();
		cmdRemoveFaces = new global::System.Windows.Forms.Button();
		button1 = new global::System.Windows.Forms.Button();
		button3 = new global::System.Windows.Forms.Button();
		cmdFixFaces = new global::System.Windows.Forms.Button();
		SuspendLayout();
		cmdClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cmdClose.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		cmdClose.Location = new global::System.Drawing.Point(619, 549);
		cmdClose.Margin = new global::System.Windows.Forms.Padding(4);
		cmdClose.Name = "cmdClose";
		cmdClose.Size = new global::System.Drawing.Size(128, 38);
		cmdClose.TabIndex = 0;
		cmdClose.Text = "Close";
		cmdClose.UseVisualStyleBackColor = true;
		cmdClose.Click += new global::System.EventHandler(cmdClose_Click);
		label1.AutoSize = true;
		label1.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		label1.Location = new global::System.Drawing.Point(16, 7);
		label1.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
		label1.Name = "label1";
		label1.Size = new global::System.Drawing.Size(201, 23);
		label1.TabIndex = 1;
		label1.Text = "Open GL hardware info";
		tbInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		tbInfo.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		tbInfo.Location = new global::System.Drawing.Point(16, 41);
		tbInfo.Margin = new global::System.Windows.Forms.Padding(4);
		tbInfo.Multiline = true;
		tbInfo.Name = "tbInfo";
		tbInfo.ReadOnly = true;
		tbInfo.ScrollBars = ScrollBars.Vertical;
		tbInfo.Size = new global::System.Drawing.Size(729, 363);
		tbInfo.TabIndex = 2;
		label2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		label2.AutoSize = true;
		label2.Cursor = global::System.Windows.Forms.Cursors.Hand;
		label2.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		label2.ForeColor = global::System.Drawing.Color.RoyalBlue;
		label2.Location = new global::System.Drawing.Point(16, 554);
		label2.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
		label2.Name = "label2";
		label2.Size = new global::System.Drawing.Size(146, 23);
		label2.TabIndex = 3;
		label2.Text = "Locate the log file";
		label2.MouseClick += new global::System.Windows.Forms.MouseEventHandler(label2_MouseClick);
		cmdFix.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cmdFix.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		cmdFix.Location = new global::System.Drawing.Point(197, 549);
		cmdFix.Margin = new global::System.Windows.Forms.Padding(4);
		cmdFix.Name = "cmdFix";
		cmdFix.Size = new global::System.Drawing.Size(128, 38);
		cmdFix.TabIndex = 4;
		cmdFix.Text = "Fix library";
		cmdFix.UseVisualStyleBackColor = true;
		cmdFix.Click += new global::System.EventHandler(cmdFix_Click);
		cmdFixImages.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cmdFixImages.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		cmdFixImages.Location = new global::System.Drawing.Point(333, 549);
		cmdFixImages.Margin = new global::System.Windows.Forms.Padding(4);
		cmdFixImages.Name = "cmdFixImages";
		cmdFixImages.Size = new global::System.Drawing.Size(128, 38);
		cmdFixImages.TabIndex = 5;
		cmdFixImages.Text = "Fix dates";
		cmdFixImages.UseVisualStyleBackColor = true;
		cmdFixImages.Click += new global::System.EventHandler(cmdFixImages_Click);
		chkLog.AutoSize = true;
		chkLog.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 204);
		chkLog.Location = new global::System.Drawing.Point(20, 412);
		chkLog.Margin = new global::System.Windows.Forms.Padding(4);
		chkLog.Name = "chkLog";
		chkLog.Size = new global::System.Drawing.Size(184, 24);
		chkLog.TabIndex = 6;
		chkLog.Text = "Write to diagnostic log";
		chkLog.UseVisualStyleBackColor = true;
		chkLog.CheckedChanged += new global::System.EventHandler(chkLog_CheckedChanged);
		cmdRemoveFaces.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cmdRemoveFaces.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		cmdRemoveFaces.Location = new global::System.Drawing.Point(476, 549);
		cmdRemoveFaces.Margin = new global::System.Windows.Forms.Padding(4);
		cmdRemoveFaces.Name = "cmdRemoveFaces";
		cmdRemoveFaces.Size = new global::System.Drawing.Size(135, 38);
		cmdRemoveFaces.TabIndex = 7;
		cmdRemoveFaces.Text = "Remove faces";
		cmdRemoveFaces.UseVisualStyleBackColor = true;
		cmdRemoveFaces.Click += new global::System.EventHandler(cmdRemoveFaces_Click);
		button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		button1.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		button1.Location = new global::System.Drawing.Point(20, 499);
		button1.Margin = new global::System.Windows.Forms.Padding(4);
		button1.Name = "button1";
		button1.Size = new global::System.Drawing.Size(128, 38);
		button1.TabIndex = 8;
		button1.Text = "Fix correct covers";
		button1.UseVisualStyleBackColor = true;
		button1.Click += new global::System.EventHandler(button1_Click);
		button3.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		button3.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		button3.Location = new global::System.Drawing.Point(197, 499);
		button3.Margin = new global::System.Windows.Forms.Padding(4);
		button3.Name = "button3";
		button3.Size = new global::System.Drawing.Size(128, 38);
		button3.TabIndex = 9;
		button3.Text = "check access rights";
		button3.UseVisualStyleBackColor = true;
		button3.Click += new global::System.EventHandler(cmdFixPendingAlbums_Click);
		cmdFixFaces.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cmdFixFaces.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		cmdFixFaces.Location = new global::System.Drawing.Point(333, 499);
		cmdFixFaces.Margin = new global::System.Windows.Forms.Padding(4);
		cmdFixFaces.Name = "cmdFixFaces";
		cmdFixFaces.Size = new global::System.Drawing.Size(128, 38);
		cmdFixFaces.TabIndex = 10;
		cmdFixFaces.Text = "Remove nested faces";
		cmdFixFaces.UseVisualStyleBackColor = true;
		cmdFixFaces.Click += new global::System.EventHandler(cmdFixFaces_Click);
		base.AutoScaleDimensions = new global::System.Drawing.SizeF(8f, 16f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.ClientSize = new global::System.Drawing.Size(763, 602);
		base.Controls.Add(cmdFixFaces);
		base.Controls.Add(button3);
		base.Controls.Add(button1);
		base.Controls.Add(cmdRemoveFaces);
		base.Controls.Add(chkLog);
		base.Controls.Add(cmdFixImages);
		base.Controls.Add(cmdFix);
		base.Controls.Add(label2);
		base.Controls.Add(tbInfo);
		base.Controls.Add(label1);
		base.Controls.Add(cmdClose);
		base.Margin = new global::System.Windows.Forms.Padding(4);
		base.Name = "frmTroubleshooting";
		base.StartPosition = FormStartPosition.CenterScreen;
		Text = "Troubleshooting";
		base.Load += new global::System.EventHandler(frmTroubleshooting_Load);
		ResumeLayout(false);
		PerformLayout();
	}
}
