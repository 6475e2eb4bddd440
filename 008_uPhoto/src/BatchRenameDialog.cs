/*
 * Previews and applies a batch rename. SetSource hands in the photos and the base name; every
 * change to a control, and SetSource itself, runs RefreshNames, which recomputes each new name
 * through NewName, updates the sample and decides which controls and the OK button are enabled.
 * Translate fills the leading-zeros list and selects its second entry, and NewName reads that
 * index, so the zero padding is chosen only once Translate has run. OK runs RenameFiles, which
 * asks for confirmation, moves each file within its own folder, then records the new path and name
 * in the library, and closes the dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Calretec.UI;
using uCoreServices.FAL;
using uPhoto;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using static uStorage.DB;

/// <summary>
/// Batch rename of the selected photos' files (ActionHandlers.Action_BatchRename): a new base name,
/// optionally followed by a sequential number (from a start value, with or without leading zeros)
/// and by the photo's date in a chosen format; the list shows each current and new name.
/// </summary>
internal sealed class BatchRenameDialog : FormTR
{
    /// <summary>
    /// Custom date format strings passed to CreationTime.ToString; the first one is preselected in
    /// the constructor. Each uses only digits, dashes and underscores, so none adds a character
    /// that is invalid in a file name.
    /// </summary>
    private static readonly string[] TimestampFormats = { "yyyy-MM-dd", "yyyyMMdd", "yyyy-MM-dd_HH-mm-ss", "yyyyMMdd_HHmmss" };

    private readonly Label nameLabel = new Label { AutoSize = true, Left = 12, Top = 15 };
    private readonly TextBox nameTextBox = new TextBox { Left = 160, Top = 12, Width = 300 };
    private readonly CheckBox numbersCheckBox = new CheckBox { AutoSize = true, Left = 12, Top = 45, Checked = true };
    private readonly Label startLabel = new Label { AutoSize = true, Left = 30, Top = 75 };
    /// <summary>
    /// Start number from 0 to 1,000,000, default 1; the first photo gets this number and each next
    /// photo one more.
    /// </summary>
    private readonly NumericUpDown startUpDown = new NumericUpDown { Left = 160, Top = 72, Width = 80, Minimum = 0, Maximum = 1000000, Value = 1 };
    /// <summary>
    /// Empty until Translate adds its two entries; index 1 means leading zeros.
    /// </summary>
    private readonly ComboBox zerosComboBox = new ComboBox { Left = 250, Top = 72, Width = 210, DropDownStyle = ComboBoxStyle.DropDownList };
    private readonly CheckBox timestampCheckBox = new CheckBox { AutoSize = true, Left = 12, Top = 105 };
    private readonly Label formatLabel = new Label { AutoSize = true, Left = 30, Top = 135 };
    private readonly ComboBox formatComboBox = new ComboBox { Left = 160, Top = 132, Width = 300, DropDownStyle = ComboBoxStyle.DropDownList };
    private readonly Label sampleLabel = new Label { AutoSize = true, Left = 12, Top = 165 };
    /// <summary>
    /// Two columns, the current name and the new name, headed in Translate.
    /// </summary>
    private readonly ListView namesListView = new ListView { Left = 12, Top = 190, Width = 448, Height = 200, View = View.Details, FullRowSelect = true };
    private readonly Button okButton = new Button { Left = 280, Top = 400, Width = 90 };
    /// <summary>
    /// Its DialogResult closes the dialog with Cancel without a handler; the OK button has none, so
    /// the dialog stays open until RenameFiles sets the result.
    /// </summary>
    private readonly Button cancelButton = new Button { Left = 375, Top = 400, Width = 85, DialogResult = DialogResult.Cancel };

    /// <summary>
    /// Starts empty, so previews made before SetSource list nothing and leave OK disabled.
    /// </summary>
    private List<PictureFile> pictures = new List<PictureFile>();

    public BatchRenameDialog()
    {
        ClientSize = new System.Drawing.Size(472, 435);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        StartPosition = FormStartPosition.CenterParent;
        namesListView.Columns.Add(string.Empty, 220);
        namesListView.Columns.Add(string.Empty, 220);
        Controls.AddRange(new Control[] { nameLabel, nameTextBox, numbersCheckBox, startLabel, startUpDown, zerosComboBox, timestampCheckBox, formatLabel, formatComboBox, sampleLabel, namesListView, okButton, cancelButton });
        formatComboBox.Items.AddRange(TimestampFormats);
        formatComboBox.SelectedIndex = 0;
        AcceptButton = okButton;
        CancelButton = cancelButton;
        // Each control that feeds NewName refreshes the preview when it changes.
        nameTextBox.TextChanged += (_, _) => RefreshNames();
        numbersCheckBox.CheckedChanged += (_, _) => RefreshNames();
        startUpDown.ValueChanged += (_, _) => RefreshNames();
        zerosComboBox.SelectedIndexChanged += (_, _) => RefreshNames();
        timestampCheckBox.CheckedChanged += (_, _) => RefreshNames();
        formatComboBox.SelectedIndexChanged += (_, _) => RefreshNames();
        okButton.Click += (_, _) => RenameFiles();
    }

    public override void Translate()
    {
        Text = TR.frmBatchRename.Batch_rename_files;
        nameLabel.Text = TR.frmBatchRename.New_file_name;
        numbersCheckBox.Text = TR.frmBatchRename.Add_numbers_to_names;
        startLabel.Text = TR.frmBatchRename.Start_with;
        zerosComboBox.Items.Clear();
        zerosComboBox.Items.AddRange(new object[] { TR.frmBatchRename.No_leading_zero, TR.frmBatchRename.Leading_zeros });
        // Leading zeros is the default choice; setting the index also refreshes the preview
        // through the handler.
        zerosComboBox.SelectedIndex = 1;
        timestampCheckBox.Text = TR.frmBatchRename.Add_timestamps_to_names;
        formatLabel.Text = TR.frmBatchRename.Format;
        namesListView.Columns[0].Text = TR.frmBatchRename.Current_name;
        namesListView.Columns[1].Text = TR.frmBatchRename.New_name;
        okButton.Text = TR.frmBatchRename.Rename_files;
        cancelButton.Text = TR.Buttons.Cancel;
    }

    /// <summary>The photos to rename and the offered base name (null: the first photo's name).</summary>
    internal void SetSource(List<PictureFile> files, string baseName)
    {
        // The caller's list itself is kept; the rename later walks it in this order, and the order
        // gives each photo its number.
        pictures = files;
        // Setting the text fires TextChanged, so the preview is refreshed there as well as on the
        // next line.
        nameTextBox.Text = baseName ?? (files.Count > 0 ? files[0].Name : string.Empty);
        RefreshNames();
    }

    /// <summary>
    /// The new name of the index-th photo: base name, then the number (zero-padded to the width of
    /// the largest number when leading zeros are chosen), then the photo's date.
    /// </summary>
    private string NewName(int index, PictureFile picture)
    {
        string name = nameTextBox.Text;
        if (numbersCheckBox.Checked)
        {
            long start = (long)startUpDown.Value;
            long number = start + index;
            // The width is the digit count of the last number: start 1 with 12 photos ends at 12,
            // width 2, so the first is 01; start 95 with 10 photos ends at 104, width 3, so the
            // first is 095. Width 1 pads nothing.
            int width = zerosComboBox.SelectedIndex == 1 ? (start + pictures.Count - 1).ToString().Length : 1;
            name += number.ToString().PadLeft(width, '0');
        }
        if (timestampCheckBox.Checked)
        {
            // An underscore separates the date only when something precedes it: base Trip with
            // number 3 and format yyyyMMdd gives Trip3_ followed by the eight date digits; with an
            // empty base and no number the date stands alone.
            name += (name.Length > 0 ? "_" : string.Empty) + picture.CreationTime.ToString((string)formatComboBox.SelectedItem);
        }
        return name;
    }

    private void RefreshNames()
    {
        namesListView.BeginUpdate();
        namesListView.Items.Clear();
        for (int i = 0; i < pictures.Count; i++)
        {
            // The shown current name and its extension come from GetFileSecondPath; the extension
            // is kept and only the part before it changes.
            string current = pictures[i].GetFileSecondPath;
            namesListView.Items.Add(new ListViewItem(new[] { current, NewName(i, pictures[i]) + Path.GetExtension(current) }));
        }
        namesListView.EndUpdate();
        // The sample is the first photo's new name with its extension, or nothing when there are
        // no photos.
        sampleLabel.Text = TR.frmBatchRename.Sample + " " + (pictures.Count > 0 ? NewName(0, pictures[0]) + Path.GetExtension(pictures[0].GetFileSecondPath) : string.Empty);
        // The options of an unchecked part are greyed out but keep their values.
        startUpDown.Enabled = zerosComboBox.Enabled = numbersCheckBox.Checked;
        formatComboBox.Enabled = timestampCheckBox.Checked;
        // OK needs at least one photo, at least one part that can give text (a base name, the
        // number or the date) and a base name free of characters Windows forbids in file names.
        okButton.Enabled = pictures.Count > 0 && (nameTextBox.Text.Length > 0 || numbersCheckBox.Checked || timestampCheckBox.Checked) && nameTextBox.Text.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
    }

    /// <summary>
    /// Renames each file on disk and in the library; a file whose new name is taken, or that can't
    /// be moved, keeps its name and is logged.
    /// </summary>
    private void RenameFiles()
    {
        // Declining returns with the dialog still open and its settings kept.
        if (MessageBox.Show(this, string.Format(TR.frmBatchRename.You_are_about_to_rename_0, pictures.Count), BasicConstant.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
            return;
        for (int i = 0; i < pictures.Count; i++)
        {
            PictureFile picture = pictures[i];
            // The full path comes from the library, not from the shown name; the target stays in
            // the same folder with the same extension.
            string source = DBInstance.Executor.Pic_GetFullFilePath(picture);
            string newName = NewName(i, picture);
            string target = Path.Combine(Path.GetDirectoryName(source), newName + Path.GetExtension(source));
            // Unchanged names are skipped; the comparison ignores case, so a change only in letter
            // case is skipped too.
            if (string.Equals(source, target, StringComparison.OrdinalIgnoreCase))
                continue;
            try
            {
                // File.Move throws when the target already exists, which lands in the catch and
                // leaves that file as it was; the library is written only after a successful move.
                File.Move(source, target);
                // One write session per file records the new path and the new name without its
                // extension.
                using (new DBSessionWrite(DBInstance))
                {
                    picture.SetSecondPath(new FileInfoExt(target));
                    DBInstance.Executor.ChangeConstraint(source, picture);
                    DBInstance.ExecCommand(new DbPhysical_SetName(picture, newName));
                }
            }
            catch (Exception ex)
            {
                // The loop goes on with the next photo.
                uCoreServices.Logger.Logger.Append("BatchRename " + source + " " + ex.Message);
            }
        }
        // The completion message appears however many files failed; failures show only in the log.
        MessageBox.Show(this, TR.frmBatchRename.Batch_rename_completed, BasicConstant.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        // Setting DialogResult closes the modal dialog and reports OK to the caller.
        DialogResult = DialogResult.OK;
    }
}
