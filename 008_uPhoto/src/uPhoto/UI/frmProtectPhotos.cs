/*
 * Dialog that asks where selected items should go: into a new safe, described by a name, a
 * password and an invisible flag, or into an existing safe picked from a list. Init fills the list
 * from the database, sets the item-count text and calls RefreshGUI. RefreshGUI shows the controls
 * that fit the chosen radio button and then calls RefreshGUI2. RefreshGUI2 decides whether OK is
 * enabled. The public properties read the chosen values straight from the controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Calretec.UI;
using uStorage;
using uStorage.Data;


#pragma warning disable CS8618



namespace uPhoto.UI
{
    public partial class frmProtectPhotos : FormTR, ITranslate
    {
        public frmProtectPhotos()
        {
            InitializeComponent();
        }


        public override void Translate()
        {
            Text = TR.frmProtectPhotos.Protect_items;

            label_MoveHere.Text = TR.frmProtectPhotos.Move_selected_items_into;
            label_Password.Text = TR.frmProtectPhotos.Password;
            label_RepeatPassword.Text = TR.frmProtectPhotos.Repeat_password;
            label_SafeName.Text = TR.frmProtectPhotos.Safe;
            _Label_Description.Text = TR.frmProtectPhotos.Safes_are_located;
            _CheckBox_Invisible.Text = TR.frmProtectPhotos.Invisible_safe;
            _RadioButton_ExistingSafe.Text = TR.frmProtectPhotos.existing_safe;
            _RadioButton_NewSafe.Text = TR.frmProtectPhotos.new_safe;
            _Button_Cancel.Text = TR.Buttons.Cancel;
            _Button_OK.Text = TR.Buttons.Ok;
        }


        public string SafeName => _TextBox_SafeName.Text;


        public string Password => _TextBox_Password.Text;


        public bool Invisible => _CheckBox_Invisible.Checked;


        /// <summary>
        /// In new-safe mode this is always null; otherwise it is the list selection, which is null
        /// if nothing is selected.
        /// </summary>
        public Safe? SelectedSafe
        {
            get 
            {
                if (_RadioButton_NewSafe.Checked)
                    return null;
                return (Safe)_ListBox_Safe.SelectedItem!;
            }
        }


        public bool IsNewSafe => _RadioButton_NewSafe.Checked;


        public void Init(int itemscount)
        {
            Safe[] safes;

            // The query runs inside a read session, and the recycler safe is filtered out so it is
            // never offered as a target.
            using (new uStorage.DBSessionRead())
                safes = [.. uStorage.DB.DBInstance.Executor.Safes.Where(e => e.SafeID != uStorage.Data.Safe.RecyclerSafeId)];

            _ListBox_Safe.Items.AddRange(safes);

            // With itemscount 1 the singular text is used and with 2 the plural one. Zero and
            // negative counts also get the singular text.
            label_MoveHere.Text = string.Format(itemscount > 1 ? TR.Protected.Move_0_unprotected_items_into : TR.Protected.Move_0_unprotected_item_into, itemscount);
            RefreshGUI();

            // The default name is set after RefreshGUI, so the name box is visible when Focus is
            // called.
            _TextBox_SafeName.Text = TR.Protected.New_safe;
            _TextBox_SafeName.Focus();
        }


        private void _Button_OK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }


        private void _Button_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }


        private void RefreshGUI()
        {
            if (_RadioButton_NewSafe.Checked)
            {
                _ListBox_Safe.Visible = false;
                // Clearing the selection means a safe picked earlier does not stay selected after
                // switching back to new-safe mode.
                _ListBox_Safe.SelectedItem = null;

                _TextBox_SafeName.Visible = label_Password.Visible = _TextBox_Password.Visible = label_RepeatPassword.Visible = _TextBox_PasswordRepeat.Visible = true;
                _CheckBox_Invisible.Visible = true;
            }
            else
            {
                _ListBox_Safe.Visible = true;

                _TextBox_SafeName.Visible = label_Password.Visible = _TextBox_Password.Visible = label_RepeatPassword.Visible = _TextBox_PasswordRepeat.Visible = false;
                _CheckBox_Invisible.Visible = false;
            }

            RefreshGUI2();
        }


        private void RefreshGUI2()
        {
            if (_RadioButton_NewSafe.Checked)
            {
                // The two passwords only have to match, so two empty boxes also enable OK. For
                // example, "abc" against "ab" turns the repeat box MistyRose and disables OK.
                _TextBox_PasswordRepeat.BackColor = _TextBox_Password.Text == _TextBox_PasswordRepeat.Text ? SystemColors.Window : Color.MistyRose;
                _Button_OK.Enabled = _TextBox_Password.Text == _TextBox_PasswordRepeat.Text;
            }
            else
            {
                _TextBox_PasswordRepeat.BackColor = _TextBox_Password.BackColor = SystemColors.Window;
                // In existing-safe mode, OK stays disabled until a Safe is selected in the list.
                _Button_OK.Enabled = _ListBox_Safe.SelectedItem is Safe;
            }
        }


        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            RefreshGUI();
        }


        private void radioButton_ExistingSafe_CheckedChanged(object sender, EventArgs e)
        {
            RefreshGUI();
        }


        /// <summary>
        /// Both password boxes use this handler, so an edit in either box checks the match again.
        /// </summary>
        private void textBox_PasswordRepeat_TextChanged(object sender, EventArgs e)
        {
            RefreshGUI2();
        }


        private void _ListBox_Safe_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshGUI2();
        }
    }
}
