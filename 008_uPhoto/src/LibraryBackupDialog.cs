/*
 * Dialog whose Translate localizes the title, three caption labels and four buttons after calling
 * the base Translate. The constructor only calls InitializeComponent, so these texts stay as it
 * set them until Translate runs.
 */
using Calretec.UI;
using System;
using System.ComponentModel;
using System.Windows.Forms;

internal sealed partial class LibraryBackupDialog : FormTR
{
    private EventHandler backupHandler;

    private EventHandler restoreHandler;

    private IContainer components;

    private Label lastBackupPathLabel;

    private Label lastBackupDateValueLabel;

    private Label lastBackupPathValueLabel;

    private Button backupButton;

    private Button closeButton;

    private Button changeButton;

    private TextBox backupPathTextBox;

    private Label thisBackupPathLabel;

    private TableLayoutPanel layoutPanel;

    private Label lastBackupDateLabel;

    private Button restoreButton;

    public LibraryBackupDialog()
    {
        InitializeComponent();
    }

    public override void Translate()
    {
        // The base runs first, so any text it sets on these controls is replaced by the lines
        // below.
        base.Translate();
        Text = uPhoto.TR.LibraryBackupView.Library_Backup;
        // Only the caption labels change. The date and path value labels and the path text box
        // keep their contents through a re-translation.
        lastBackupDateLabel.Text = uPhoto.TR.LibraryBackupView.Last_backup_was_on;
        lastBackupPathLabel.Text = uPhoto.TR.LibraryBackupView.Last_backup_path;
        thisBackupPathLabel.Text = uPhoto.TR.LibraryBackupView.This_backup_path;
        changeButton.Text = uPhoto.TR.Buttons.Change___;
        backupButton.Text = uPhoto.TR.LibraryBackupView.Backup_library;
        restoreButton.Text = uPhoto.TR.LibraryBackupView.Restore_library;
        closeButton.Text = uPhoto.TR.Buttons.Close;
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
