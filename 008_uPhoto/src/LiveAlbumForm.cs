/*
 * Dialog for editing a live album's folder condition. It holds the condition, OK and cancel
 * handlers, a modified flag, a folder box with a browse button and an error provider. Translate
 * sets the folder caption.
 */
using System;
using System.Windows.Forms;
using Calretec.UI;
using uPhoto;
using uStorageData = uStorage.Data;

internal sealed partial class LiveAlbumForm : FormTR, ITranslate
{
	private EventHandler okHandler;

	private EventHandler cancelHandler;

	private bool modified;

	private uStorageData.LiveAlbumCondition condition;

	private System.ComponentModel.IContainer components;

	private Button okButton;

	private Button cancelButton;

	private Label folderLabel;

	private TextBox folderTextBox;

	private Button browseButton;

	private ErrorProvider errorProvider;

	internal LiveAlbumForm()
	{
		InitializeComponent();
	}

	public override void Translate()
	{
		folderLabel.Text = TR.SmartAlbums.Folder;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
}
