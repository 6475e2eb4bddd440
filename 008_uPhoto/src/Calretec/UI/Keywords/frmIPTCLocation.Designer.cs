namespace Calretec.UI.Keywords
{
    partial class frmIPTCLocation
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
            this.gbJournal = new System.Windows.Forms.GroupBox();
            this.tbCountry = new System.Windows.Forms.TextBox();
            this.tbProvinceState = new System.Windows.Forms.TextBox();
            this.tbCity = new System.Windows.Forms.TextBox();
            this.tbSubLocation = new System.Windows.Forms.TextBox();
            this.lbCountry = new System.Windows.Forms.Label();
            this.lbProvince = new System.Windows.Forms.Label();
            this.lbCity = new System.Windows.Forms.Label();
            this.lbSubLocation = new System.Windows.Forms.Label();
            this.gbMap = new System.Windows.Forms.GroupBox();
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.btCancel = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.lbGeoPosition = new System.Windows.Forms.Label();
            this.btClear = new System.Windows.Forms.Button();
            this.gbJournal.SuspendLayout();
            this.gbMap.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbJournal
            // 
            this.gbJournal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.gbJournal.Controls.Add(this.tbCountry);
            this.gbJournal.Controls.Add(this.tbProvinceState);
            this.gbJournal.Controls.Add(this.tbCity);
            this.gbJournal.Controls.Add(this.tbSubLocation);
            this.gbJournal.Controls.Add(this.lbCountry);
            this.gbJournal.Controls.Add(this.lbProvince);
            this.gbJournal.Controls.Add(this.lbCity);
            this.gbJournal.Controls.Add(this.lbSubLocation);
            this.gbJournal.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gbJournal.Location = new System.Drawing.Point(14, 45);
            this.gbJournal.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.gbJournal.Name = "gbJournal";
            this.gbJournal.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.gbJournal.Size = new System.Drawing.Size(446, 380);
            this.gbJournal.TabIndex = 0;
            this.gbJournal.TabStop = false;
            this.gbJournal.Text = "Location address";
            // 
            // tbCountry
            // 
            this.tbCountry.Location = new System.Drawing.Point(203, 210);
            this.tbCountry.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tbCountry.Name = "tbCountry";
            this.tbCountry.Size = new System.Drawing.Size(221, 25);
            this.tbCountry.TabIndex = 11;
            // 
            // tbProvinceState
            // 
            this.tbProvinceState.Location = new System.Drawing.Point(203, 156);
            this.tbProvinceState.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tbProvinceState.Name = "tbProvinceState";
            this.tbProvinceState.Size = new System.Drawing.Size(221, 25);
            this.tbProvinceState.TabIndex = 10;
            // 
            // tbCity
            // 
            this.tbCity.Location = new System.Drawing.Point(203, 103);
            this.tbCity.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tbCity.Name = "tbCity";
            this.tbCity.Size = new System.Drawing.Size(221, 25);
            this.tbCity.TabIndex = 9;
            // 
            // tbSubLocation
            // 
            this.tbSubLocation.Location = new System.Drawing.Point(203, 54);
            this.tbSubLocation.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tbSubLocation.Name = "tbSubLocation";
            this.tbSubLocation.Size = new System.Drawing.Size(221, 25);
            this.tbSubLocation.TabIndex = 8;
            // 
            // lbCountry
            // 
            this.lbCountry.Location = new System.Drawing.Point(16, 213);
            this.lbCountry.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbCountry.Name = "lbCountry";
            this.lbCountry.Size = new System.Drawing.Size(173, 25);
            this.lbCountry.TabIndex = 6;
            this.lbCountry.Text = "Country";
            this.lbCountry.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbProvince
            // 
            this.lbProvince.Location = new System.Drawing.Point(16, 159);
            this.lbProvince.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbProvince.Name = "lbProvince";
            this.lbProvince.Size = new System.Drawing.Size(173, 25);
            this.lbProvince.TabIndex = 4;
            this.lbProvince.Text = "Province";
            this.lbProvince.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbCity
            // 
            this.lbCity.Location = new System.Drawing.Point(13, 106);
            this.lbCity.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbCity.Name = "lbCity";
            this.lbCity.Size = new System.Drawing.Size(176, 25);
            this.lbCity.TabIndex = 2;
            this.lbCity.Text = "City";
            this.lbCity.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbSubLocation
            // 
            this.lbSubLocation.Location = new System.Drawing.Point(13, 58);
            this.lbSubLocation.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbSubLocation.Name = "lbSubLocation";
            this.lbSubLocation.Size = new System.Drawing.Size(176, 25);
            this.lbSubLocation.TabIndex = 0;
            this.lbSubLocation.Text = "Sublocation";
            this.lbSubLocation.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // gbMap
            // 
            this.gbMap.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbMap.Controls.Add(this.elementHost);
            this.gbMap.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gbMap.Location = new System.Drawing.Point(474, 45);
            this.gbMap.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.gbMap.Name = "gbMap";
            this.gbMap.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.gbMap.Size = new System.Drawing.Size(567, 380);
            this.gbMap.TabIndex = 12;
            this.gbMap.TabStop = false;
            this.gbMap.Text = "Click on the map";
            // 
            // elementHost
            // 
            this.elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost.Location = new System.Drawing.Point(4, 21);
            this.elementHost.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(559, 356);
            this.elementHost.TabIndex = 0;
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btCancel.Location = new System.Drawing.Point(895, 513);
            this.btCancel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(140, 39);
            this.btCancel.TabIndex = 14;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btOk.Location = new System.Drawing.Point(734, 513);
            this.btOk.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(140, 39);
            this.btOk.TabIndex = 13;
            this.btOk.Text = "OK";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btButtonOk_Click);
            // 
            // lbGeoPosition
            // 
            this.lbGeoPosition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbGeoPosition.AutoSize = true;
            this.lbGeoPosition.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbGeoPosition.Location = new System.Drawing.Point(474, 442);
            this.lbGeoPosition.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbGeoPosition.Name = "lbGeoPosition";
            this.lbGeoPosition.Size = new System.Drawing.Size(84, 17);
            this.lbGeoPosition.TabIndex = 15;
            this.lbGeoPosition.Text = "Coordinates";
            // 
            // btClear
            // 
            this.btClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btClear.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btClear.Location = new System.Drawing.Point(950, 442);
            this.btClear.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btClear.Name = "btClear";
            this.btClear.Size = new System.Drawing.Size(88, 29);
            this.btClear.TabIndex = 16;
            this.btClear.Text = "Clear";
            this.btClear.UseVisualStyleBackColor = true;
            this.btClear.Click += new System.EventHandler(this.btButtonClear_Click);
            // 
            // frmIPTCLocation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1055, 568);
            this.Controls.Add(this.btClear);
            this.Controls.Add(this.lbGeoPosition);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.gbMap);
            this.Controls.Add(this.gbJournal);
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "frmIPTCLocation";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edit location";
            this.gbJournal.ResumeLayout(false);
            this.gbJournal.PerformLayout();
            this.gbMap.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox gbJournal;
        private System.Windows.Forms.TextBox tbSubLocation;
        private System.Windows.Forms.Label lbCountry;
        private System.Windows.Forms.Label lbProvince;
        private System.Windows.Forms.Label lbCity;
        private System.Windows.Forms.Label lbSubLocation;
        private System.Windows.Forms.TextBox tbCountry;
        private System.Windows.Forms.TextBox tbProvinceState;
        private System.Windows.Forms.TextBox tbCity;
        private System.Windows.Forms.GroupBox gbMap;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Label lbGeoPosition;
        private System.Windows.Forms.Button btClear;
        private System.Windows.Forms.Integration.ElementHost elementHost;
    }
}
