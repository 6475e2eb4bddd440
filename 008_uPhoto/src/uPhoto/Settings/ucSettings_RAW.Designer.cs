namespace uPhoto.Settings
{
    partial class ucSettings_RAW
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
            this._lbl_raw_ext = new System.Windows.Forms.Label();
            this._lbl_raw_title = new System.Windows.Forms.Label();
            this._lbl_raw_ext_downl = new System.Windows.Forms.Label();
            this._lnkraw_extensions_ms = new System.Windows.Forms.LinkLabel();
            this._rad_use_emb_preview = new System.Windows.Forms.RadioButton();
            this._rad_use_decoder = new System.Windows.Forms.RadioButton();
            this._lbl_heic_ext = new System.Windows.Forms.Label();
            this._lnk_heic_extensions_ms = new System.Windows.Forms.LinkLabel();
            this._lbl_heic_ext_downl = new System.Windows.Forms.Label();
            this._chk_dont_ask = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _lbl_raw_ext
            // 
            this._lbl_raw_ext.Font = new System.Drawing.Font("", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this._lbl_raw_ext.Location = new System.Drawing.Point(34, 18);
            this._lbl_raw_ext.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this._lbl_raw_ext.Name = "_lbl_raw_ext";
            this._lbl_raw_ext.Size = new System.Drawing.Size(278, 22);
            this._lbl_raw_ext.TabIndex = 13;
            this._lbl_raw_ext.Text = "";
            this._lbl_raw_ext.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lbl_raw_title
            // 
            this._lbl_raw_title.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._lbl_raw_title.Font = new System.Drawing.Font("", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this._lbl_raw_title.Location = new System.Drawing.Point(27, 280);
            this._lbl_raw_title.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this._lbl_raw_title.Name = "_lbl_raw_title";
            this._lbl_raw_title.Size = new System.Drawing.Size(285, 69);
            this._lbl_raw_title.TabIndex = 14;
            this._lbl_raw_title.Text = "";
            this._lbl_raw_title.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lbl_raw_ext_downl
            // 
            this._lbl_raw_ext_downl.Font = new System.Drawing.Font("", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this._lbl_raw_ext_downl.Location = new System.Drawing.Point(321, 18);
            this._lbl_raw_ext_downl.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this._lbl_raw_ext_downl.Name = "_lbl_raw_ext_downl";
            this._lbl_raw_ext_downl.Size = new System.Drawing.Size(410, 50);
            this._lbl_raw_ext_downl.TabIndex = 21;
            this._lbl_raw_ext_downl.Text = "";
            // 
            // _lnkraw_extensions_ms
            // 
            this._lnkraw_extensions_ms.Font = new System.Drawing.Font("", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this._lnkraw_extensions_ms.LinkColor = System.Drawing.Color.RoyalBlue;
            this._lnkraw_extensions_ms.Location = new System.Drawing.Point(321, 68);
            this._lnkraw_extensions_ms.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this._lnkraw_extensions_ms.Name = "_lnkraw_extensions_ms";
            this._lnkraw_extensions_ms.Size = new System.Drawing.Size(398, 27);
            this._lnkraw_extensions_ms.TabIndex = 22;
            this._lnkraw_extensions_ms.TabStop = true;
            this._lnkraw_extensions_ms.Text = "";
            this._lnkraw_extensions_ms.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lnkraw_extensions_ms_LinkClicked);
            // 
            // _rad_use_emb_preview
            // 
            this._rad_use_emb_preview.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._rad_use_emb_preview.AutoSize = true;
            this._rad_use_emb_preview.Font = new System.Drawing.Font("", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this._rad_use_emb_preview.Location = new System.Drawing.Point(321, 280);
            this._rad_use_emb_preview.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this._rad_use_emb_preview.Name = "_rad_use_emb_preview";
            this._rad_use_emb_preview.Size = new System.Drawing.Size(224, 21);
            this._rad_use_emb_preview.TabIndex = 24;
            this._rad_use_emb_preview.TabStop = true;
            this._rad_use_emb_preview.Text = "";
            this._rad_use_emb_preview.UseVisualStyleBackColor = true;
            // 
            // _rad_use_decoder
            // 
            this._rad_use_decoder.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._rad_use_decoder.Font = new System.Drawing.Font("", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this._rad_use_decoder.Location = new System.Drawing.Point(321, 312);
            this._rad_use_decoder.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this._rad_use_decoder.Name = "_rad_use_decoder";
            this._rad_use_decoder.Size = new System.Drawing.Size(354, 48);
            this._rad_use_decoder.TabIndex = 25;
            this._rad_use_decoder.TabStop = true;
            this._rad_use_decoder.Text = "";
            this._rad_use_decoder.UseVisualStyleBackColor = true;
            // 
            // _lbl_heic_ext
            // 
            this._lbl_heic_ext.Font = new System.Drawing.Font("", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this._lbl_heic_ext.Location = new System.Drawing.Point(34, 107);
            this._lbl_heic_ext.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this._lbl_heic_ext.Name = "_lbl_heic_ext";
            this._lbl_heic_ext.Size = new System.Drawing.Size(278, 24);
            this._lbl_heic_ext.TabIndex = 26;
            this._lbl_heic_ext.Text = "";
            this._lbl_heic_ext.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lnk_heic_extensions_ms
            // 
            this._lnk_heic_extensions_ms.Font = new System.Drawing.Font("", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this._lnk_heic_extensions_ms.LinkColor = System.Drawing.Color.RoyalBlue;
            this._lnk_heic_extensions_ms.Location = new System.Drawing.Point(321, 160);
            this._lnk_heic_extensions_ms.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this._lnk_heic_extensions_ms.Name = "_lnk_heic_extensions_ms";
            this._lnk_heic_extensions_ms.Size = new System.Drawing.Size(327, 27);
            this._lnk_heic_extensions_ms.TabIndex = 28;
            this._lnk_heic_extensions_ms.TabStop = true;
            this._lnk_heic_extensions_ms.Text = "";
            this._lnk_heic_extensions_ms.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lnk_heic_extensions_ms_LinkClicked);
            // 
            // _lbl_heic_ext_downl
            // 
            this._lbl_heic_ext_downl.Font = new System.Drawing.Font("", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this._lbl_heic_ext_downl.Location = new System.Drawing.Point(321, 107);
            this._lbl_heic_ext_downl.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this._lbl_heic_ext_downl.Name = "_lbl_heic_ext_downl";
            this._lbl_heic_ext_downl.Size = new System.Drawing.Size(410, 48);
            this._lbl_heic_ext_downl.TabIndex = 27;
            this._lbl_heic_ext_downl.Text = "";
            this._lbl_heic_ext_downl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _chk_dont_ask
            // 
            this._chk_dont_ask.AutoSize = true;
            this._chk_dont_ask.Font = new System.Drawing.Font("", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this._chk_dont_ask.Location = new System.Drawing.Point(321, 204);
            this._chk_dont_ask.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this._chk_dont_ask.Name = "_chk_dont_ask";
            this._chk_dont_ask.Size = new System.Drawing.Size(186, 21);
            this._chk_dont_ask.TabIndex = 29;
            this._chk_dont_ask.Text = "";
            this._chk_dont_ask.UseVisualStyleBackColor = true;
            // 
            // ucSettings_RAW
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
            this.Controls.Add(this._chk_dont_ask);
            this.Controls.Add(this._lnk_heic_extensions_ms);
            this.Controls.Add(this._lbl_heic_ext_downl);
            this.Controls.Add(this._lbl_heic_ext);
            this.Controls.Add(this._rad_use_decoder);
            this.Controls.Add(this._rad_use_emb_preview);
            this.Controls.Add(this._lnkraw_extensions_ms);
            this.Controls.Add(this._lbl_raw_ext_downl);
            this.Controls.Add(this._lbl_raw_title);
            this.Controls.Add(this._lbl_raw_ext);
            this.Margin = new System.Windows.Forms.Padding(6, 3, 6, 3);
            this.Name = "ucSettings_RAW";
            this.Size = new System.Drawing.Size(749, 419);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label _lbl_raw_ext;
        private System.Windows.Forms.Label _lbl_raw_title;
        private System.Windows.Forms.Label _lbl_raw_ext_downl;
        private System.Windows.Forms.LinkLabel _lnkraw_extensions_ms;
        private System.Windows.Forms.RadioButton _rad_use_emb_preview;
        private System.Windows.Forms.RadioButton _rad_use_decoder;
        private System.Windows.Forms.Label _lbl_heic_ext;
        private System.Windows.Forms.LinkLabel _lnk_heic_extensions_ms;
        private System.Windows.Forms.Label _lbl_heic_ext_downl;
        private System.Windows.Forms.CheckBox _chk_dont_ask;
    }
}
