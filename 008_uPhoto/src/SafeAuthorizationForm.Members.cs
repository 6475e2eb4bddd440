using System;
using System.Collections.Generic;
using System.Windows.Forms;
using uPhoto;
using uStorage.Data;

// The members SafeCommands calls on SafeAuthorizationForm (the older frmSafeOpen holds the same
// dialog): the safe list and the password check. OK closes the dialog only after the typed
// password equals the one the library stores for the selected safe (Safe.Pass).
internal sealed partial class SafeAuthorizationForm
{
	public void Setup(Safe safe, bool lockSelector)
	{
		Setup(new List<Safe> { safe }, lockSelector);
	}

	/// <summary>
	/// Fills the safe list. With lockSelector and a single safe, that safe is selected and the
	/// list cannot be changed.
	/// </summary>
	public void Setup(List<Safe> safes, bool lockSelector)
	{
		this.Text = TR.Protected.Open_safe;
		this.safes = safes;
		this.comboSafes.Items.AddRange(this.safes.ToArray());
		if (lockSelector && safes.Count == 1)
		{
			this.labelLeaveSafe.Visible = false;
			this.comboSafes.Enabled = false;
			this.comboSafes.SelectedItem = this.comboSafes.Items[0];
		}
		this.textPassword.UseSystemPasswordChar = true;
		this.labelWrongPassword.Visible = false;
		this.textPassword.TextChanged += (sender, e) => this.labelWrongPassword.Visible = false;
		this.textPassword.Focus();
	}

	/// <summary>
	/// OK (button or Enter) is accepted only for a selected safe whose stored password equals the
	/// typed one; otherwise the dialog stays open and shows the wrong-password text.
	/// </summary>
	protected override void OnFormClosing(FormClosingEventArgs e)
	{
		if (this.DialogResult == DialogResult.OK && !this.isAuthorized)
		{
			if (this.comboSafes.SelectedItem is Safe selected && this.textPassword.Text == selected.Pass)
			{
				this.safe = selected;
				this.isAuthorized = true;
			}
			else
			{
				e.Cancel = true;
				this.labelWrongPassword.Visible = true;
				this.textPassword.Focus();
			}
		}
		base.OnFormClosing(e);
	}
}
