using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using uCoreServices.Text;
using uPhoto;
using uStorage.Data;

// The members SafeCommands.Action_Protect calls on ProtectPhotosDialog (the older frmProtectPhotos
// holds the same dialog): a new safe (name, password, invisible) or an existing one. A new safe's
// password must be typed twice alike and pass TextUtilities.IsValidPassword.
internal sealed partial class ProtectPhotosDialog
{
    public bool IsNewSafe => newSafeRadioButton.Checked;

    /// <summary>The new safe's name.</summary>
    public string Title => safeNameTextBox.Text;

    /// <summary>The new safe's password (Safe_Add takes it after the name).</summary>
    public string Description => passwordTextBox.Text;

    public bool IsHidden => invisibleSafeCheckBox.Checked;

    /// <summary>The existing safe picked; null when a new safe is made.</summary>
    public Safe SelectedSafe => newSafeRadioButton.Checked ? null : safesListBox.SelectedItem as Safe;

    /// <summary>Lists the safes and starts in new-safe mode.</summary>
    public void Setup(int itemsCount)
    {
        Safe[] safes;

        using (new uStorage.DBSessionRead())
            safes = [.. uStorage.DB.DBInstance.Executor.Safes.Where(e => e.SafeID != Safe.RecyclerSafeId)];

        safesListBox.Items.AddRange(safes);

        moveIntoLabel.Text = string.Format(itemsCount > 1 ? TR.Protected.Move_0_unprotected_items_into : TR.Protected.Move_0_unprotected_item_into, itemsCount);

        passwordTextBox.UseSystemPasswordChar = true;
        repeatPasswordTextBox.UseSystemPasswordChar = true;
        newSafeRadioButton.Checked = true;
        newSafeRadioButton.CheckedChanged += (sender, e) => RefreshControls();
        existingSafeRadioButton.CheckedChanged += (sender, e) => RefreshControls();
        passwordTextBox.TextChanged += (sender, e) => RefreshOk();
        repeatPasswordTextBox.TextChanged += (sender, e) => RefreshOk();
        safesListBox.SelectedIndexChanged += (sender, e) => RefreshOk();
        RefreshControls();

        safeNameTextBox.Text = TR.Protected.New_safe;
        safeNameTextBox.Focus();
    }

    private void RefreshControls()
    {
        bool isNew = newSafeRadioButton.Checked;
        safesListBox.Visible = !isNew;
        if (isNew)
        {
            safesListBox.SelectedItem = null;
        }
        safeNameTextBox.Visible = passwordLabel.Visible = passwordTextBox.Visible = repeatPasswordLabel.Visible = repeatPasswordTextBox.Visible = isNew;
        invisibleSafeCheckBox.Visible = isNew;
        RefreshOk();
    }

    private bool IsInputValid()
    {
        if (newSafeRadioButton.Checked)
        {
            return passwordTextBox.Text == repeatPasswordTextBox.Text && TextUtilities.IsValidPassword(passwordTextBox.Text);
        }
        return safesListBox.SelectedItem is Safe;
    }

    private void RefreshOk()
    {
        repeatPasswordTextBox.BackColor = newSafeRadioButton.Checked && passwordTextBox.Text != repeatPasswordTextBox.Text ? Color.MistyRose : SystemColors.Window;
        okButton.Enabled = IsInputValid();
    }
}
