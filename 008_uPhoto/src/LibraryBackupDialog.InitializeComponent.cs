// The designer half of LibraryBackupDialog (its .Designer.cs is not in the tree): creates the
// controls the class declares, wires the handlers it holds by their designer names and
// stacks the controls in the order declared.
partial class LibraryBackupDialog
{
    /// <summary>
    /// Stacks the eleven controls 30 pixels apart; the path box is read-only, so only code such as
    /// Render fills it.
    /// </summary>
    private void InitializeComponent()
    {
        components = new global::System.ComponentModel.Container();
        lastBackupPathLabel = new global::System.Windows.Forms.Label();
        lastBackupDateValueLabel = new global::System.Windows.Forms.Label();
        lastBackupPathValueLabel = new global::System.Windows.Forms.Label();
        backupButton = new global::System.Windows.Forms.Button();
        closeButton = new global::System.Windows.Forms.Button();
        changeButton = new global::System.Windows.Forms.Button();
        backupPathTextBox = new global::System.Windows.Forms.TextBox();
        thisBackupPathLabel = new global::System.Windows.Forms.Label();
        layoutPanel = new global::System.Windows.Forms.TableLayoutPanel();
        lastBackupDateLabel = new global::System.Windows.Forms.Label();
        restoreButton = new global::System.Windows.Forms.Button();
        SuspendLayout();
        lastBackupPathLabel.Location = new global::System.Drawing.Point(12, 12);
        Controls.Add(lastBackupPathLabel);
        lastBackupDateValueLabel.Location = new global::System.Drawing.Point(12, 42);
        Controls.Add(lastBackupDateValueLabel);
        lastBackupPathValueLabel.Location = new global::System.Drawing.Point(12, 72);
        Controls.Add(lastBackupPathValueLabel);
        backupButton.Location = new global::System.Drawing.Point(12, 102);
        Controls.Add(backupButton);
        closeButton.Location = new global::System.Drawing.Point(12, 132);
        Controls.Add(closeButton);
        changeButton.Location = new global::System.Drawing.Point(12, 162);
        Controls.Add(changeButton);
        backupPathTextBox.Location = new global::System.Drawing.Point(12, 192);
        backupPathTextBox.ReadOnly = true;
        Controls.Add(backupPathTextBox);
        thisBackupPathLabel.Location = new global::System.Drawing.Point(12, 222);
        Controls.Add(thisBackupPathLabel);
        layoutPanel.Location = new global::System.Drawing.Point(12, 252);
        Controls.Add(layoutPanel);
        lastBackupDateLabel.Location = new global::System.Drawing.Point(12, 282);
        Controls.Add(lastBackupDateLabel);
        restoreButton.Location = new global::System.Drawing.Point(12, 312);
        Controls.Add(restoreButton);
        closeButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
        CancelButton = closeButton;
        ClientSize = new global::System.Drawing.Size(400, 354);
        ResumeLayout(false);
        PerformLayout();
    }
}
