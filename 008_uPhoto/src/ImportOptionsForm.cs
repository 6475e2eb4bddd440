/*
 * Dialog for import options: the target folder, whether files are copied to the library, and how
 * imported pictures are auto-split into events. The constructor builds the designer controls and
 * then fills the split combo box with six event-split choices in a fixed order. Translate sets the
 * title, the caption labels and the button texts from the translation tables. Dispose releases the
 * designer's component container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Calretec.UI;
using Calretec.UI.Properties;
using uStorage;

internal sealed partial class ImportOptionsForm : FormTR
{
	/// <summary>
	/// Handler stored for folder changes; nothing in the code here raises it.
	/// </summary>
	private EventHandler folderChanged;

	/// <summary>
	/// Kept alongside the combo box, whose items are these same objects in the same order, so a
	/// selected item can be matched to this list.
	/// </summary>
	private List<uCoreServices.SelectionItems.EventSplit_Base> eventSplits;

	private string targetFolder;

	private bool copyToLibrary;

	/// <summary>
	/// Records whether the user changed the target folder, separately from the folder value itself.
	/// </summary>
	private bool folderWasChanged;

	private IContainer components;

	private Button startImportButton;

	private Button changeFolderButton;

	private Label folderCaptionLabel;

	private Label folderPathLabel;

	private Button cancelButton;

	private Label optionsNoteLabel;

	private Label localDrivesLabel;

	private Label localDrivesValueLabel;

	private Label copiedFilesLabel;

	private ComboBox eventSplitComboBox;

	private Label autosplitLabel;

	private Label autosplitNoteLabel;

	public ImportOptionsForm()
	{
		InitializeComponent();
		eventSplits = new List<uCoreServices.SelectionItems.EventSplit_Base>();
		eventSplits.Add(new uCoreServices.SelectionItems.EventSplit_Day());
		eventSplits.Add(new uCoreServices.SelectionItems.EventSplit_Week());
		eventSplits.Add(new uCoreServices.SelectionItems.EventSplit_Gap_2());
		eventSplits.Add(new uCoreServices.SelectionItems.EventSplit_Gap_8());
		eventSplits.Add(new uCoreServices.SelectionItems.EventSplit_Folder());
		eventSplits.Add(new uCoreServices.SelectionItems.EventSplit_NoEvents());
		// The combo box order follows the order of the Add calls above: day, week, the two gap
		// splits, folder, then no events.
		eventSplitComboBox.Items.AddRange(eventSplits.ToArray());
	}

	/// <summary>
	/// folderCaptionLabel, folderPathLabel, localDrivesValueLabel and autosplitNoteLabel get no
	/// text here, so whatever sets them lies outside this method.
	/// </summary>
	public override void Translate()
	{
		Text = uPhoto.TR.ImportOptions.File_and_Folder;
		localDrivesLabel.Text = uPhoto.TR.ImportOptions.Files_imported_from_local_drives;
		copiedFilesLabel.Text = uPhoto.TR.ImportOptions.Copied_files_will_be_saved;
		autosplitLabel.Text = uPhoto.TR.Settings.Autosplit_into_events;
		optionsNoteLabel.Text = uPhoto.TR.ImportOptions.The_options_listed_above;
		changeFolderButton.Text = uPhoto.TR.frmLibraryManage.Change_folder;
		startImportButton.Text = uPhoto.TR.ImportOptions.Start_Import;
		cancelButton.Text = uPhoto.TR.Buttons.Cancel;
	}

	protected override void Dispose(bool disposing)
	{
		// components stays null when the designer added no components, so the check prevents a
		// null dereference.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
}
