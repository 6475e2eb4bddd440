using System;
using System.Drawing;
using System.Windows.Forms;
using uCoreServices.Text;
using uPhoto;

// The members SafeCommands.Action_EditSafe calls on SafePasswordForm (the older frmSafeProperty
// holds the same dialog): the safe's name, password and invisible flag. OK is accepted only when
// both password boxes match and the password is the stored one or a valid new password
// (TextUtilities.IsValidPassword).
internal sealed partial class SafePasswordForm
{
    /// <summary>The name typed for the safe.</summary>
    public string TextTitle => this.nameTextBox.Text;

    /// <summary>The password typed for the safe (Safe_SetProperties stores it as the safe's password).</summary>
    public string TextDesc => this.passwordTextBox.Text;

    /// <summary>The invisible-safe box; the safe's Visible flag is its inverse.</summary>
    public bool CheckProtect => this.invisibleCheckBox.Checked;

    /// <summary>Fills the form from an existing safe.</summary>
    public void FillObject(uStorage.Data.Safe safe)
    {
        this.Text = TR.Protected.Edit_safe;
        this.safe = safe;
        this.nameTextBox.Text = safe.Name;
        this.passwordTextBox.UseSystemPasswordChar = true;
        this.repeatPasswordTextBox.UseSystemPasswordChar = true;
        this.passwordTextBox.Text = safe.Pass;
        this.repeatPasswordTextBox.Text = safe.Pass;
        this.invisibleCheckBox.Checked = !safe.Visible;
        this.passwordTextBox.TextChanged += this.PasswordTextChanged;
        this.repeatPasswordTextBox.TextChanged += this.PasswordTextChanged;
        this.PasswordTextChanged(null, EventArgs.Empty);
        this.nameTextBox.Focus();
    }

    private bool IsPasswordAccepted()
    {
        return this.passwordTextBox.Text == this.repeatPasswordTextBox.Text
            && ((this.safe != null && this.passwordTextBox.Text == this.safe.Pass) || TextUtilities.IsValidPassword(this.passwordTextBox.Text));
    }

    private void PasswordTextChanged(object sender, EventArgs e)
    {
        this.repeatPasswordTextBox.BackColor = this.passwordTextBox.Text != this.repeatPasswordTextBox.Text ? Color.MistyRose : SystemColors.Window;
        this.okButton.Enabled = this.IsPasswordAccepted();
    }
}
