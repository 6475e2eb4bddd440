namespace uPhoto.UI
{
    partial class frmProtectPhotos
    {
        private System.ComponentModel.IContainer? components = null;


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
            label_SafeName = new System.Windows.Forms.Label();
            _TextBox_SafeName = new System.Windows.Forms.TextBox();
            _TextBox_Password = new System.Windows.Forms.TextBox();
            label_Password = new System.Windows.Forms.Label();
            _TextBox_PasswordRepeat = new System.Windows.Forms.TextBox();
            label_RepeatPassword = new System.Windows.Forms.Label();
            _Button_Cancel = new System.Windows.Forms.Button();
            _Button_OK = new System.Windows.Forms.Button();
            label_MoveHere = new System.Windows.Forms.Label();
            _RadioButton_ExistingSafe = new System.Windows.Forms.RadioButton();
            _RadioButton_NewSafe = new System.Windows.Forms.RadioButton();
            _GroupBox = new System.Windows.Forms.GroupBox();
            _Label_Description = new System.Windows.Forms.Label();
            _CheckBox_Invisible = new System.Windows.Forms.CheckBox();
            _ListBox_Safe = new System.Windows.Forms.ListBox();
            _GroupBox.SuspendLayout();
            SuspendLayout();
            // 
            // label_SafeName
            // 
            label_SafeName.AutoSize = true;
            label_SafeName.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label_SafeName.Location = new System.Drawing.Point(6, 89);
            label_SafeName.Name = "label_SafeName";
            label_SafeName.Size = new System.Drawing.Size(36, 17);
            label_SafeName.TabIndex = 0;
            label_SafeName.Text = "Safe";
            // 
            // _TextBox_SafeName
            // 
            _TextBox_SafeName.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _TextBox_SafeName.Location = new System.Drawing.Point(180, 86);
            _TextBox_SafeName.Name = "_TextBox_SafeName";
            _TextBox_SafeName.Size = new System.Drawing.Size(149, 25);
            _TextBox_SafeName.TabIndex = 1;
            // 
            // _TextBox_Password
            // 
            _TextBox_Password.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            _TextBox_Password.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _TextBox_Password.Location = new System.Drawing.Point(180, 125);
            _TextBox_Password.Name = "_TextBox_Password";
            _TextBox_Password.PasswordChar = '●';
            _TextBox_Password.Size = new System.Drawing.Size(149, 25);
            _TextBox_Password.TabIndex = 1;
            _TextBox_Password.TextChanged += textBox_PasswordRepeat_TextChanged;
            // 
            // label_Password
            // 
            label_Password.AutoSize = true;
            label_Password.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label_Password.Location = new System.Drawing.Point(6, 128);
            label_Password.Name = "label_Password";
            label_Password.Size = new System.Drawing.Size(67, 17);
            label_Password.TabIndex = 3;
            label_Password.Text = "Password";
            // 
            // _TextBox_PasswordRepeat
            // 
            _TextBox_PasswordRepeat.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            _TextBox_PasswordRepeat.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _TextBox_PasswordRepeat.Location = new System.Drawing.Point(180, 163);
            _TextBox_PasswordRepeat.Name = "_TextBox_PasswordRepeat";
            _TextBox_PasswordRepeat.PasswordChar = '●';
            _TextBox_PasswordRepeat.Size = new System.Drawing.Size(149, 25);
            _TextBox_PasswordRepeat.TabIndex = 2;
            _TextBox_PasswordRepeat.TextChanged += textBox_PasswordRepeat_TextChanged;
            // 
            // label_RepeatPassword
            // 
            label_RepeatPassword.AutoSize = true;
            label_RepeatPassword.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label_RepeatPassword.Location = new System.Drawing.Point(6, 166);
            label_RepeatPassword.Name = "label_RepeatPassword";
            label_RepeatPassword.Size = new System.Drawing.Size(113, 17);
            label_RepeatPassword.TabIndex = 5;
            label_RepeatPassword.Text = "Repeat password";
            // 
            // _Button_Cancel
            // 
            _Button_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            _Button_Cancel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _Button_Cancel.Location = new System.Drawing.Point(250, 366);
            _Button_Cancel.Name = "_Button_Cancel";
            _Button_Cancel.Size = new System.Drawing.Size(120, 30);
            _Button_Cancel.TabIndex = 2;
            _Button_Cancel.Text = "Cancel";
            _Button_Cancel.UseVisualStyleBackColor = true;
            _Button_Cancel.Click += _Button_Cancel_Click;
            // 
            // _Button_OK
            // 
            _Button_OK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            _Button_OK.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _Button_OK.Location = new System.Drawing.Point(111, 366);
            _Button_OK.Name = "_Button_OK";
            _Button_OK.Size = new System.Drawing.Size(120, 30);
            _Button_OK.TabIndex = 1;
            _Button_OK.Text = "OK";
            _Button_OK.UseVisualStyleBackColor = true;
            _Button_OK.Click += _Button_OK_Click;
            // 
            // label_MoveHere
            // 
            label_MoveHere.AutoSize = true;
            label_MoveHere.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label_MoveHere.Location = new System.Drawing.Point(6, 17);
            label_MoveHere.Name = "label_MoveHere";
            label_MoveHere.Size = new System.Drawing.Size(157, 17);
            label_MoveHere.TabIndex = 10;
            label_MoveHere.Text = "Move selected items into";
            // 
            // _RadioButton_ExistingSafe
            // 
            _RadioButton_ExistingSafe.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            _RadioButton_ExistingSafe.AutoSize = true;
            _RadioButton_ExistingSafe.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _RadioButton_ExistingSafe.Location = new System.Drawing.Point(231, 49);
            _RadioButton_ExistingSafe.Name = "_RadioButton_ExistingSafe";
            _RadioButton_ExistingSafe.Size = new System.Drawing.Size(98, 21);
            _RadioButton_ExistingSafe.TabIndex = 11;
            _RadioButton_ExistingSafe.Text = "existing safe";
            _RadioButton_ExistingSafe.UseVisualStyleBackColor = true;
            _RadioButton_ExistingSafe.CheckedChanged += radioButton_ExistingSafe_CheckedChanged;
            // 
            // _RadioButton_NewSafe
            // 
            _RadioButton_NewSafe.AutoSize = true;
            _RadioButton_NewSafe.Checked = true;
            _RadioButton_NewSafe.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _RadioButton_NewSafe.Location = new System.Drawing.Point(9, 49);
            _RadioButton_NewSafe.Name = "_RadioButton_NewSafe";
            _RadioButton_NewSafe.Size = new System.Drawing.Size(77, 21);
            _RadioButton_NewSafe.TabIndex = 12;
            _RadioButton_NewSafe.TabStop = true;
            _RadioButton_NewSafe.Text = "new safe";
            _RadioButton_NewSafe.UseVisualStyleBackColor = true;
            _RadioButton_NewSafe.CheckedChanged += radioButton_CheckedChanged;
            // 
            // _GroupBox
            // 
            _GroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _GroupBox.Controls.Add(_Label_Description);
            _GroupBox.Controls.Add(_CheckBox_Invisible);
            _GroupBox.Controls.Add(label_MoveHere);
            _GroupBox.Controls.Add(_RadioButton_NewSafe);
            _GroupBox.Controls.Add(label_SafeName);
            _GroupBox.Controls.Add(_RadioButton_ExistingSafe);
            _GroupBox.Controls.Add(_TextBox_SafeName);
            _GroupBox.Controls.Add(label_Password);
            _GroupBox.Controls.Add(_TextBox_Password);
            _GroupBox.Controls.Add(label_RepeatPassword);
            _GroupBox.Controls.Add(_TextBox_PasswordRepeat);
            _GroupBox.Controls.Add(_ListBox_Safe);
            _GroupBox.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _GroupBox.Location = new System.Drawing.Point(6, 2);
            _GroupBox.Name = "_GroupBox";
            _GroupBox.Size = new System.Drawing.Size(364, 358);
            _GroupBox.TabIndex = 0;
            _GroupBox.TabStop = false;
            // 
            // _Label_Description
            // 
            _Label_Description.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _Label_Description.Location = new System.Drawing.Point(6, 250);
            _Label_Description.Name = "_Label_Description";
            _Label_Description.Size = new System.Drawing.Size(341, 59);
            _Label_Description.TabIndex = 13;
            _Label_Description.Text = "Safes are located";
            // 
            // _CheckBox_Invisible
            // 
            _CheckBox_Invisible.AutoSize = true;
            _CheckBox_Invisible.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _CheckBox_Invisible.Location = new System.Drawing.Point(9, 201);
            _CheckBox_Invisible.Name = "_CheckBox_Invisible";
            _CheckBox_Invisible.Size = new System.Drawing.Size(101, 21);
            _CheckBox_Invisible.TabIndex = 3;
            _CheckBox_Invisible.Text = "Invisible safe";
            _CheckBox_Invisible.UseVisualStyleBackColor = true;
            // 
            // _ListBox_Safe
            // 
            _ListBox_Safe.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _ListBox_Safe.FormattingEnabled = true;
            _ListBox_Safe.ItemHeight = 17;
            _ListBox_Safe.Location = new System.Drawing.Point(180, 86);
            _ListBox_Safe.Name = "_ListBox_Safe";
            _ListBox_Safe.Size = new System.Drawing.Size(149, 123);
            _ListBox_Safe.TabIndex = 14;
            _ListBox_Safe.Visible = false;
            _ListBox_Safe.SelectedIndexChanged += _ListBox_Safe_SelectedIndexChanged;
            // 
            // frmProtectPhotos
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(378, 405);
            Controls.Add(_GroupBox);
            Controls.Add(_Button_Cancel);
            Controls.Add(_Button_OK);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Name = "frmProtectPhotos";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Protect items";
            _GroupBox.ResumeLayout(false);
            _GroupBox.PerformLayout();
            ResumeLayout(false);
        }


        private System.Windows.Forms.Label label_SafeName;
        private System.Windows.Forms.TextBox _TextBox_SafeName;
        private System.Windows.Forms.TextBox _TextBox_Password;
        private System.Windows.Forms.Label label_Password;
        private System.Windows.Forms.TextBox _TextBox_PasswordRepeat;
        private System.Windows.Forms.Label label_RepeatPassword;
        private System.Windows.Forms.Button _Button_Cancel;
        private System.Windows.Forms.Button _Button_OK;
        private System.Windows.Forms.Label label_MoveHere;
        private System.Windows.Forms.RadioButton _RadioButton_ExistingSafe;
        private System.Windows.Forms.RadioButton _RadioButton_NewSafe;
        private System.Windows.Forms.GroupBox _GroupBox;
        private System.Windows.Forms.CheckBox _CheckBox_Invisible;
        private System.Windows.Forms.Label _Label_Description;
        private System.Windows.Forms.ListBox _ListBox_Safe;
    }
}
