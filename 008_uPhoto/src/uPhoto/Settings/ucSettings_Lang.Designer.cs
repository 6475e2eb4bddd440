namespace uPhoto.Settings
{
    partial class ucSettings_Lang
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._lbl_text = new System.Windows.Forms.Label();
            this._lbl_lang_title = new System.Windows.Forms.Label();
            this._cbo_langs = new System.Windows.Forms.ComboBox();
            this._lbl_restart = new System.Windows.Forms.Label();
            this._img_lang_restart = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _lbl_text
            // 
            this._lbl_text.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._lbl_text.Font = new System.Drawing.Font("", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbl_text.Location = new System.Drawing.Point(21, 4);
            this._lbl_text.Name = "_lbl_text";
            this._lbl_text.Size = new System.Drawing.Size(499, 41);
            this._lbl_text.TabIndex = 13;
            this._lbl_text.Text = "";
            this._lbl_text.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _lbl_lang_title
            // 
            this._lbl_lang_title.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._lbl_lang_title.Font = new System.Drawing.Font("", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbl_lang_title.Location = new System.Drawing.Point(21, 65);
            this._lbl_lang_title.Name = "_lbl_lang_title";
            this._lbl_lang_title.Size = new System.Drawing.Size(122, 44);
            this._lbl_lang_title.TabIndex = 14;
            this._lbl_lang_title.Text = "";
            this._lbl_lang_title.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _cbo_langs
            // 
            this._cbo_langs.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._cbo_langs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbo_langs.Font = new System.Drawing.Font("", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._cbo_langs.FormattingEnabled = true;
            this._cbo_langs.Location = new System.Drawing.Point(172, 62);
            this._cbo_langs.Name = "_cbo_langs";
            this._cbo_langs.Size = new System.Drawing.Size(258, 25);
            this._cbo_langs.TabIndex = 15;
            // 
            // _lbl_restart
            // 
            this._lbl_restart.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._lbl_restart.Font = new System.Drawing.Font("", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._lbl_restart.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lbl_restart.Location = new System.Drawing.Point(49, 109);
            this._lbl_restart.Name = "_lbl_restart";
            this._lbl_restart.Size = new System.Drawing.Size(485, 41);
            this._lbl_restart.TabIndex = 16;
            this._lbl_restart.Text = "";
            this._lbl_restart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lbl_restart.Visible = false;
            // 
            // _img_lang_restart
            // 
            this._img_lang_restart.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._img_lang_restart.Image = global::uPhoto.Properties.Resources.RestartRequired;
            this._img_lang_restart.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._img_lang_restart.Location = new System.Drawing.Point(21, 106);
            this._img_lang_restart.Name = "_img_lang_restart";
            this._img_lang_restart.Size = new System.Drawing.Size(25, 49);
            this._img_lang_restart.TabIndex = 18;
            this._img_lang_restart.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._img_lang_restart.Visible = false;
            // 
            // ucSettings_Lang
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
            this.Controls.Add(this._img_lang_restart);
            this.Controls.Add(this._lbl_restart);
            this.Controls.Add(this._cbo_langs);
            this.Controls.Add(this._lbl_lang_title);
            this.Controls.Add(this._lbl_text);
            this.Name = "ucSettings_Lang";
            this.Size = new System.Drawing.Size(550, 194);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label _lbl_text;
        private System.Windows.Forms.Label _lbl_lang_title;
        private System.Windows.Forms.ComboBox _cbo_langs;
        private System.Windows.Forms.Label _lbl_restart;
        private System.Windows.Forms.Label _img_lang_restart;
    }
}
