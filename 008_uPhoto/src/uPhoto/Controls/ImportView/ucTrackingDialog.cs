/*
 * Presents the tracked folders from project settings as a checklist and reports which of three
 * buttons the user pressed. Init fills the list, OnUserSelected delivers Yes, No or Cancel from
 * the matching button click, and ListBox exposes the list so its check states can be read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using uCoreServices;
using WinRT;
using uStorage;

namespace uPhoto.Controls.ImportView;

[WinRTRuntimeClassName("Windows.Foundation.IClosable")]
public class ucTrackingDialog : UserControl
{
	public delegate void UserSelectedDelegate(DialogResult result);

	private UserSelectedDelegate _userSelected;

	private IContainer components = null;

	private CheckedListBox foldersListBox;

	private Label headerLabel;

	private Label footerLabel;

	private Button yesButton;

	private Button noButton;

	private Button cancelButton;

	public event UserSelectedDelegate OnUserSelected
	{
		add
		{
			UserSelectedDelegate userSelectedDelegate = _userSelected;
			UserSelectedDelegate userSelectedDelegate2;
			do
			{
				userSelectedDelegate2 = userSelectedDelegate;
				// Lock-free update: if another thread replaced _userSelected after it was read,
				// CompareExchange returns that newer value and the loop retries against it, so no
				// concurrent subscription is lost.
				UserSelectedDelegate value2 = (UserSelectedDelegate)Delegate.Combine(userSelectedDelegate2, value);
				userSelectedDelegate = Interlocked.CompareExchange(ref _userSelected, value2, userSelectedDelegate2);
			}
			while ((object)userSelectedDelegate != userSelectedDelegate2);
		}
		remove
		{
			UserSelectedDelegate userSelectedDelegate = _userSelected;
			UserSelectedDelegate userSelectedDelegate2;
			do
			{
				userSelectedDelegate2 = userSelectedDelegate;
				UserSelectedDelegate value2 = (UserSelectedDelegate)Delegate.Remove(userSelectedDelegate2, value);
				userSelectedDelegate = Interlocked.CompareExchange(ref _userSelected, value2, userSelectedDelegate2);
			}
			while ((object)userSelectedDelegate != userSelectedDelegate2);
		}
	}

	public CheckedListBox ListBox => foldersListBox;

	public ucTrackingDialog()
	{
		InitializeComponent();
		base.DoubleBuffered = true;
	}

	public void Init()
	{
		// Clearing first lets Init be called again without duplicating entries.
		foldersListBox.Items.Clear();
		Settings_Tracking_Folder settings_Tracking_Folder = default(Settings_Tracking_Folder);
		foreach (Settings_Tracking_Folder trackedFolder in uCoreServices.Settings.ProjectSettings.TrackingFolders.TrackedFolders)
		{
			settings_Tracking_Folder = trackedFolder;
			// Each item is the settings object itself, so its ToString supplies the visible text;
			// it starts checked only when TrackOption is Track.
			foldersListBox.Items.Add(settings_Tracking_Folder, (settings_Tracking_Folder.TrackOption == TrackingFolder_Option.Track) ? CheckState.Checked : CheckState.Unchecked);
		}
	}

	private void yesButton_Click(object sender, EventArgs e)
	{
		_userSelected(DialogResult.Yes);
	}

	private void noButton_Click(object sender, EventArgs e)
	{
		_userSelected(DialogResult.No);
	}

	private void cancelButton_Click(object sender, EventArgs e)
	{
		_userSelected(DialogResult.Cancel);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds the fixed layout between SuspendLayout and ResumeLayout so positions and sizes are
	/// applied in one pass; the fonts come from FontManager.GetFont with the same jx.byw key as
	/// FontFamilies.Verdana.
	/// </summary>
	private void InitializeComponent()
	{
		foldersListBox = new System.Windows.Forms.CheckedListBox();
		headerLabel = new System.Windows.Forms.Label();
		footerLabel = new System.Windows.Forms.Label();
		yesButton = new System.Windows.Forms.Button();
		noButton = new System.Windows.Forms.Button();
		cancelButton = new System.Windows.Forms.Button();
		SuspendLayout();
		foldersListBox.Font = FontManager.GetFont(jx.byw(-1980273712), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		foldersListBox.FormattingEnabled = true;
		foldersListBox.Location = new System.Drawing.Point(36, 79);
		foldersListBox.Name = jx.byw(-1980245156);
		foldersListBox.Size = new System.Drawing.Size(542, 96);
		foldersListBox.TabIndex = 1;
		headerLabel.Font = FontManager.GetFont(jx.byw(-1980273712), 11.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
		headerLabel.ForeColor = System.Drawing.Color.White;
		headerLabel.Location = new System.Drawing.Point(21, 13);
		headerLabel.Name = jx.byw(-1980279022);
		headerLabel.Size = new System.Drawing.Size(714, 62);
		headerLabel.TabIndex = 2;
		headerLabel.Text = jx.byw(-1980245150);
		footerLabel.Font = FontManager.GetFont(jx.byw(-1980273712), 11.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
		footerLabel.ForeColor = System.Drawing.Color.White;
		footerLabel.Location = new System.Drawing.Point(22, 190);
		footerLabel.Name = jx.byw(-1980293606);
		footerLabel.Size = new System.Drawing.Size(704, 60);
		footerLabel.TabIndex = 3;
		footerLabel.Text = jx.byw(-1980245195);
		yesButton.ForeColor = System.Drawing.Color.White;
		yesButton.Location = new System.Drawing.Point(36, 259);
		yesButton.Name = jx.byw(-1980280371);
		yesButton.Size = new System.Drawing.Size(172, 30);
		yesButton.TabIndex = 4;
		yesButton.Text = jx.byw(-1980245091);
		yesButton.UseVisualStyleBackColor = true;
		yesButton.Click += new System.EventHandler(yesButton_Click);
		noButton.ForeColor = System.Drawing.Color.White;
		noButton.Location = new System.Drawing.Point(239, 259);
		noButton.Name = jx.byw(-1980280353);
		noButton.Size = new System.Drawing.Size(153, 30);
		noButton.TabIndex = 5;
		noButton.Text = jx.byw(-1980245060);
		noButton.UseVisualStyleBackColor = true;
		noButton.Click += new System.EventHandler(noButton_Click);
		cancelButton.ForeColor = System.Drawing.Color.White;
		cancelButton.Location = new System.Drawing.Point(425, 259);
		cancelButton.Name = jx.byw(-1980280326);
		cancelButton.Size = new System.Drawing.Size(153, 30);
		cancelButton.TabIndex = 6;
		cancelButton.Text = jx.byw(-1980245435);
		cancelButton.UseVisualStyleBackColor = true;
		cancelButton.Click += new System.EventHandler(cancelButton_Click);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		BackColor = System.Drawing.Color.FromArgb(118, 118, 118);
		base.Controls.Add(cancelButton);
		base.Controls.Add(noButton);
		base.Controls.Add(yesButton);
		base.Controls.Add(footerLabel);
		base.Controls.Add(headerLabel);
		base.Controls.Add(foldersListBox);
		Font = FontManager.GetFont(jx.byw(-1980273712), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 204);
		base.Name = jx.byw(-1980245398);
		base.Size = new System.Drawing.Size(748, 309);
		ResumeLayout(performLayout: false);
	}
}
