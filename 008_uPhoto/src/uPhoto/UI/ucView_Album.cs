/*
 * Three WinForms panels that edit storage items: an album, a folder and a live album. Each panel
 * is loaded first (SetItem or SetLiveAlbum), which stores the item and shows its name. Save then
 * trims the name box and runs a DbPhysical_SetName command on the stored item. Translate replaces
 * the designer label texts with strings from TR. The live-album panel also edits a list of
 * conditions, one LiveAlbumForm per condition, and writes that list back with
 * LiveAlbum_SetConditions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Windows.Forms;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using static uStorage.DB;
using uPhoto.Controls;
using Calretec.UI;
namespace uPhoto.UI;

public class ucView_Album : UserControlTR, ITranslate
{
	/// <summary>
	/// Album given to SetItem; Save renames this object.
	/// </summary>
	private uStorage.Data.Album fAlbum;

	private IContainer components;

	private Label lblName;

	private TextBox txtName;

	private CheckBox chkUseSelectedItems;

	internal ucView_Album()
	{
		InitializeComponent();
	}

	public override void Translate()
	{
		lblName.Text = TR.frmSafeProperty.Name;
		chkUseSelectedItems.Text = TR.ucViewProperty.Use_selected_items_in_new_album;
	}

	internal bool UseSelectedItems()
	{
		return chkUseSelectedItems.Checked;
	}

	internal void SetUseSelectedItems(bool value)
	{
		chkUseSelectedItems.Checked = value;
	}

	internal void SetItem(uStorage.Data.Album folder)
	{
		fAlbum = folder;
		txtName.Text = folder.Name;
		txtName.SelectAll();
		// SelectAll followed by moving SelectionStart to the text length leaves the caret after
		// the last character with no text selected.
		txtName.SelectionStart = txtName.Text.Length;
	}

	internal void Save()
	{
		new DbPhysical_SetName(fAlbum, txtName.Text.Trim()).Execute();
	}

	internal void SetFocus()
	{
		Focus();
		txtName.Focus();
		txtName.SelectAll();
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
		lblName = new Label();
		txtName = new TextBox();
		chkUseSelectedItems = new CheckBox();
		SuspendLayout();
		lblName.AutoSize = true;
		lblName.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
		lblName.Location = new Point(3, 15);
		lblName.Name = "lblName";
		lblName.Size = new Size(47, 17);
		lblName.TabIndex = 2;
		lblName.Text = "Name:";
		txtName.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
		txtName.Location = new Point(66, 12);
		txtName.Name = "txtName";
		txtName.Size = new Size(246, 25);
		txtName.TabIndex = 0;
		chkUseSelectedItems.AutoSize = true;
		chkUseSelectedItems.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
		chkUseSelectedItems.Location = new Point(66, 42);
		chkUseSelectedItems.Name = "chkUseSelectedItems";
		chkUseSelectedItems.Size = new Size(225, 21);
		chkUseSelectedItems.TabIndex = 1;
		chkUseSelectedItems.Text = "Use selected items in new album";
		chkUseSelectedItems.UseVisualStyleBackColor = true;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		BackColor = Color.FromArgb(236, 236, 236);
		Controls.Add(chkUseSelectedItems);
		Controls.Add(txtName);
		Controls.Add(lblName);
		Name = "ucView_Album";
		Size = new Size(382, 78);
		ResumeLayout(false);
		PerformLayout();
	}
}
public class ucView_Folder : UserControlTR, ITranslate
{
	/// <summary>
	/// Folder given to SetItem; Save renames this object.
	/// </summary>
	private uStorage.Data.Folder fSource;

	private IContainer components;

	private TextBox txtName;

	private Label lblName;

	internal ucView_Folder()
	{
		InitializeComponent();
	}

	public override void Translate()
	{
		lblName.Text = TR.frmSafeProperty.Name;
	}

	internal void SetItem(uStorage.Data.Folder folder)
	{
		fSource = folder;
		txtName.Text = folder.Name;
		txtName.SelectAll();
		txtName.SelectionStart = txtName.Text.Length;
	}

	internal void Save()
	{
		new DbPhysical_SetName(fSource, txtName.Text.Trim()).Execute();
	}

	internal void SetFocus()
	{
		Focus();
		txtName.Focus();
		txtName.SelectAll();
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
		txtName = new TextBox();
		lblName = new Label();
		SuspendLayout();
		txtName.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
		txtName.Location = new Point(79, 12);
		txtName.Name = "txtName";
		txtName.Size = new Size(246, 25);
		txtName.TabIndex = 0;
		lblName.AutoSize = true;
		lblName.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
		lblName.Location = new Point(3, 15);
		lblName.Name = "lblName";
		lblName.Size = new Size(47, 17);
		lblName.TabIndex = 2;
		lblName.Text = "Name:";
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		BackColor = Color.FromArgb(236, 236, 236);
		Controls.Add(txtName);
		Controls.Add(lblName);
		Name = "ucView_Folder";
		Size = new Size(345, 70);
		ResumeLayout(false);
		PerformLayout();
	}
}
public class ucView_LiveAlbum : UserControlTR, ITranslate
{
	private LiveAlbum fLiveAlbum;

	/// <summary>
	/// Working copy of the album's conditions; adds and removes change only this list until Save
	/// sends it back.
	/// </summary>
	private List<LiveAlbumCondition> fMediaObjectConditions;

	/// <summary>
	/// One LiveAlbumForm per condition, keyed by the condition object, so a list entry finds its
	/// view and removal drops both together.
	/// </summary>
	private Dictionary<LiveAlbumCondition, LiveAlbumForm> fMediaConditionViews;

	private IContainer components;

	private Label lblLiveAlbumName;

	private TextBox txtLiveAlbumName;

	private Panel pnlConditions;

	private Label lblConditionDescription;

	private Label lblTrackTheFollowingItems;

	private ErrorProvider errorProvider;

	internal ucView_LiveAlbum()
	{
		InitializeComponent();
	}

	public override void Translate()
	{
		lblLiveAlbumName.Text = TR.ucView_LiveAlbum.Live_Album_name;
		lblTrackTheFollowingItems.Text = TR.ucView_LiveAlbum.Track_the_next_folders;
		lblConditionDescription.Text = TR.ucView_LiveAlbum.Live_Album_is_populated;
	}

	internal int NeededPanelHeight()
	{
		if (fMediaObjectConditions.Count > 0)
		{
			// The first form's height stands for every row, plus 12 per row; with 3 conditions of
			// height 30 this gives 125 + 3 * 42 = 251, and with none it gives 125.
			return 125 + fMediaObjectConditions.Count * (fMediaConditionViews[fMediaObjectConditions.FirstOrDefault()].Height + 12);
		}
		return 125;
	}

	internal void SetFocus()
	{
		Focus();
		txtLiveAlbumName.Focus();
		txtLiveAlbumName.SelectAll();
	}

	internal void SetLiveAlbum(LiveAlbum album)
	{
		fLiveAlbum = album;
		txtLiveAlbumName.Text = ((DbPhysical)album).GetName();
		fMediaObjectConditions = new List<LiveAlbumCondition>(fLiveAlbum.Conditions);
		fMediaConditionViews = new Dictionary<LiveAlbumCondition, LiveAlbumForm>();
		foreach (LiveAlbumCondition mediaObjectCondition in fMediaObjectConditions)
		{
			AddCondition(mediaObjectCondition);
		}
		// Runs after all forms exist so that each one gets the same enablement flag.
		SetCommandButtonsVisibility();
	}

	internal void Save()
	{
		LiveAlbumCondition key = null;
		new DbPhysical_SetName(fLiveAlbum, txtLiveAlbumName.Text.Trim()).Execute();
		foreach (LiveAlbumCondition item in fMediaObjectConditions)
		{
			key = item;
			// Each form writes its edits into its condition before the whole list is passed to
			// LiveAlbum_SetConditions.
			fMediaConditionViews[key].Save();
		}
		DBInstance.ExecCommand(new LiveAlbum_SetConditions(fLiveAlbum, fMediaObjectConditions));
	}

	internal bool Validate()
	{
		// ToList runs Validate on every form before Any checks the results, so no form is skipped
		// after a failure; with no forms the result is true.
		return !fMediaConditionViews.Values.Select((LiveAlbumForm f) => f.Validate()).ToList().Any((bool f) => !f);
	}

	private void SetCommandButtonsVisibility()
	{
		for (int i = 0; i < fMediaObjectConditions.Count; i++)
		{
			// Passes false when there is only one condition and true when there are two or more.
			fMediaConditionViews[fMediaObjectConditions[i]].SetButtonsEnablement(fMediaObjectConditions.Count > 1);
		}
	}

	private void AddCondition(LiveAlbumCondition conditionItem)
	{
		LiveAlbumForm liveAlbumCondtionView = new LiveAlbumForm();
		liveAlbumCondtionView.SetItem(conditionItem);
		liveAlbumCondtionView.SetAddEventHandler(AddEventHandler);
		liveAlbumCondtionView.SetRemoveEventHandler(RemoveEventHandler);
		((Control)liveAlbumCondtionView).Dock = DockStyle.Top;
		fMediaConditionViews.Add(conditionItem, liveAlbumCondtionView);
		((Control)liveAlbumCondtionView).Parent = pnlConditions;
	}

	private void AddEventHandler(object sender, EventArgs e)
	{
		LiveAlbumCondition liveAlbumCondition = new LiveAlbumCondition();
		// A condition added from a form's add button starts with an empty path for the user to
		// fill in.
		liveAlbumCondition.Path = string.Empty;
		fMediaObjectConditions.Add(liveAlbumCondition);
		AddCondition(liveAlbumCondition);
		SetCommandButtonsVisibility();
	}

	private void RemoveEventHandler(object sender, EventArgs e)
	{
		LiveAlbumForm view = sender as LiveAlbumForm;
		// The sender form reports its own condition, which is removed from both the list and the
		// dictionary before the form is detached from the panel.
		fMediaObjectConditions.Remove(view.Condition());
		fMediaConditionViews.Remove(view.Condition());
		((Control)view).Parent = null;
		SetCommandButtonsVisibility();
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
		components = new Container();
		lblLiveAlbumName = new Label();
		txtLiveAlbumName = new TextBox();
		pnlConditions = new Panel();
		lblConditionDescription = new Label();
		lblTrackTheFollowingItems = new Label();
		errorProvider = new ErrorProvider(components);
		((ISupportInitialize)errorProvider).BeginInit();
		SuspendLayout();
		lblLiveAlbumName.AutoSize = true;
		lblLiveAlbumName.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
		lblLiveAlbumName.Location = new Point(8, 15);
		lblLiveAlbumName.Name = "lblLiveAlbumName";
		lblLiveAlbumName.Size = new Size(116, 17);
		lblLiveAlbumName.TabIndex = 0;
		lblLiveAlbumName.Text = "Live Album name:";
		txtLiveAlbumName.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
		txtLiveAlbumName.Location = new Point(170, 13);
		txtLiveAlbumName.Name = "txtLiveAlbumName";
		txtLiveAlbumName.Size = new Size(185, 25);
		txtLiveAlbumName.TabIndex = 0;
		pnlConditions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		pnlConditions.AutoScroll = true;
		pnlConditions.Location = new Point(22, 74);
		pnlConditions.Name = "pnlConditions";
		pnlConditions.Size = new Size(652, 104);
		pnlConditions.TabIndex = 6;
		lblConditionDescription.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		lblConditionDescription.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
		lblConditionDescription.Location = new Point(19, 181);
		lblConditionDescription.Name = "lblConditionDescription";
		lblConditionDescription.Size = new Size(656, 53);
		lblConditionDescription.TabIndex = 7;
		lblConditionDescription.Text = "Live Album is populated with items from the tracked folders.";
		lblTrackTheFollowingItems.AutoSize = true;
		lblTrackTheFollowingItems.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
		lblTrackTheFollowingItems.Location = new Point(8, 47);
		lblTrackTheFollowingItems.Name = "lblTrackTheFollowingItems";
		lblTrackTheFollowingItems.Size = new Size(248, 17);
		lblTrackTheFollowingItems.TabIndex = 8;
		lblTrackTheFollowingItems.Text = "Track the following folders:";
		errorProvider.ContainerControl = this;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		BackColor = Color.FromArgb(236, 236, 236);
		Controls.Add(lblTrackTheFollowingItems);
		Controls.Add(lblConditionDescription);
		Controls.Add(pnlConditions);
		Controls.Add(txtLiveAlbumName);
		Controls.Add(lblLiveAlbumName);
		Name = "ucView_LiveAlbum";
		Size = new Size(700, 239);
		((ISupportInitialize)errorProvider).EndInit();
		ResumeLayout(false);
		PerformLayout();
	}
}
