namespace uPhoto.Controls.MemoryCardBrowser {
	partial class ucMCBrowser {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnImport = new ButtonIOS();
			this.btnImportSelected = new ButtonIOS();
			this.chkSplitEvents = new System.Windows.Forms.CheckBox();
			this.tbxEventName = new System.Windows.Forms.TextBox();
			this.chbSowAllImages = new System.Windows.Forms.CheckBox();
			this.ucMCFileViewer = new ucMCFileViewer();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panelCDIco = new System.Windows.Forms.Panel();
			this.lblAlreadyImported = new System.Windows.Forms.Label();
			this.lblFilesCnt = new System.Windows.Forms.Label();
			this.lblSearching = new System.Windows.Forms.Label();
			this.picLoading = new System.Windows.Forms.PictureBox();
			this.lblDate = new System.Windows.Forms.Label();
			this.lblDrive = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picLoading)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.FromArgb(69, 69, 69);
			this.panel1.BackgroundImage = R.Panel_Bottom_Background;
			this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.panel1.Controls.Add(this.btnImport);
			this.panel1.Controls.Add(this.btnImportSelected);
			this.panel1.Controls.Add(this.chkSplitEvents);
			this.panel1.Controls.Add(this.tbxEventName);
			this.panel1.Controls.Add(this.chbSowAllImages);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 443);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(943, 56);
			this.panel1.TabIndex = 2;
			// 
			// btnImport
			// 
			this.btnImport.AllowDrop = true;
			this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnImport.BackColor = System.Drawing.Color.FromArgb(69, 69, 69);
			this.btnImport.BlueHighlight = false;
			this.btnImport.ColorBorder = System.Drawing.Color.FromArgb(35, 38, 46);
			this.btnImport.ColorFrom = System.Drawing.Color.FromArgb(109, 153, 235);
			this.btnImport.ColorTo = System.Drawing.Color.FromArgb(24, 99, 226);
			this.btnImport.Edge = ButtonEdge.None;
			this.btnImport.FlatText = false;
			this.btnImport.Font = new System.Drawing.Font(this.Font.FontFamily, 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.btnImport.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.btnImport.GroupIndex = 0;
			this.btnImport.HasBorder = true;
			this.btnImport.Image = null;
			this.btnImport.ImagePosition = System.Windows.Forms.HorizontalAlignment.Left;
			this.btnImport.ImageToLeft = false;
			this.btnImport.Location = new System.Drawing.Point(759, 13);
			this.btnImport.Name = "btnImport";
			this.btnImport.Size = new System.Drawing.Size(150, 30);
			this.btnImport.TabIndex = 9;
			this.btnImport.Click += new System.EventHandler(this.ClickBtnImport);
			// 
			// btnImportSelected
			// 
			this.btnImportSelected.AllowDrop = true;
			this.btnImportSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnImportSelected.BackColor = System.Drawing.Color.FromArgb(69, 69, 69);
			this.btnImportSelected.BlueHighlight = false;
			this.btnImportSelected.ColorBorder = System.Drawing.Color.FromArgb(35, 38, 46);
			this.btnImportSelected.ColorFrom = System.Drawing.Color.FromArgb(109, 153, 235);
			this.btnImportSelected.ColorTo = System.Drawing.Color.FromArgb(24, 99, 226);
			this.btnImportSelected.Edge = ButtonEdge.None;
			this.btnImportSelected.FlatText = false;
			this.btnImportSelected.Font = new System.Drawing.Font(this.Font.FontFamily, 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.btnImportSelected.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.btnImportSelected.GroupIndex = 0;
			this.btnImportSelected.HasBorder = true;
			this.btnImportSelected.Image = null;
			this.btnImportSelected.ImagePosition = System.Windows.Forms.HorizontalAlignment.Left;
			this.btnImportSelected.ImageToLeft = false;
			this.btnImportSelected.Location = new System.Drawing.Point(590, 13);
			this.btnImportSelected.Name = "btnImportSelected";
			this.btnImportSelected.Size = new System.Drawing.Size(150, 30);
			this.btnImportSelected.TabIndex = 8;
			this.btnImportSelected.Click += new System.EventHandler(this.ClickBtnImport);
			// 
			// chkSplitEvents
			// 
			this.chkSplitEvents.AutoSize = true;
			this.chkSplitEvents.BackColor = System.Drawing.Color.Transparent;
			this.chkSplitEvents.Checked = true;
			this.chkSplitEvents.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkSplitEvents.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.chkSplitEvents.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.chkSplitEvents.Location = new System.Drawing.Point(425, 18);
			this.chkSplitEvents.Name = "chkSplitEvents";
			this.chkSplitEvents.Size = new System.Drawing.Size(96, 22);
			this.chkSplitEvents.TabIndex = 2;
			this.chkSplitEvents.UseVisualStyleBackColor = false;
			// 
			// tbxEventName
			// 
			this.tbxEventName.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.tbxEventName.Location = new System.Drawing.Point(245, 17);
			this.tbxEventName.Name = "tbxEventName";
			this.tbxEventName.Size = new System.Drawing.Size(165, 23);
			this.tbxEventName.TabIndex = 1;
			this.tbxEventName.Enter += new System.EventHandler(this.tbxEventName_Enter);
			this.tbxEventName.Leave += new System.EventHandler(this.tbxEventName_Leave);
			// 
			// chbSowAllImages
			// 
			this.chbSowAllImages.AutoSize = true;
			this.chbSowAllImages.BackColor = System.Drawing.Color.Transparent;
			this.chbSowAllImages.Checked = true;
			this.chbSowAllImages.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbSowAllImages.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.chbSowAllImages.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.chbSowAllImages.Location = new System.Drawing.Point(19, 18);
			this.chbSowAllImages.Name = "chbSowAllImages";
			this.chbSowAllImages.Size = new System.Drawing.Size(157, 22);
			this.chbSowAllImages.TabIndex = 0;
			this.chbSowAllImages.UseVisualStyleBackColor = false;
			this.chbSowAllImages.CheckedChanged += new System.EventHandler(this.chbSowAllImages_CheckedChanged);
			// 
			// ucMCFileViewer
			// 
			this.ucMCFileViewer.BackColor = System.Drawing.Color.FromArgb(60, 60, 60);
			this.ucMCFileViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucMCFileViewer.DontReadPortableThumbnails = false;
			this.ucMCFileViewer.Location = new System.Drawing.Point(0, 84);
			this.ucMCFileViewer.Name = "ucMCFileViewer";
			this.ucMCFileViewer.PortableDevice = false;
			this.ucMCFileViewer.Size = new System.Drawing.Size(943, 359);
			this.ucMCFileViewer.TabIndex = 0;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.FromArgb(69, 69, 69);
			this.panel2.BackgroundImage = R.Panel_Top_Background;
			this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.panel2.Controls.Add(this.panelCDIco);
			this.panel2.Controls.Add(this.lblAlreadyImported);
			this.panel2.Controls.Add(this.lblFilesCnt);
			this.panel2.Controls.Add(this.lblSearching);
			this.panel2.Controls.Add(this.picLoading);
			this.panel2.Controls.Add(this.lblDate);
			this.panel2.Controls.Add(this.lblDrive);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(943, 84);
			this.panel2.TabIndex = 1;
			// 
			// panelCDIco
			// 
			this.panelCDIco.BackColor = System.Drawing.Color.Transparent;
			this.panelCDIco.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.panelCDIco.Location = new System.Drawing.Point(16, 10);
			this.panelCDIco.Name = "panelCDIco";
			this.panelCDIco.Size = new System.Drawing.Size(36, 32);
			this.panelCDIco.TabIndex = 7;
			// 
			// lblAlreadyImported
			// 
			this.lblAlreadyImported.BackColor = System.Drawing.Color.Transparent;
			this.lblAlreadyImported.Font = new System.Drawing.Font(this.Font.FontFamily, 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblAlreadyImported.ForeColor = System.Drawing.Color.White;
			this.lblAlreadyImported.Location = new System.Drawing.Point(15, 56);
			this.lblAlreadyImported.Name = "lblAlreadyImported";
			this.lblAlreadyImported.Size = new System.Drawing.Size(473, 19);
			this.lblAlreadyImported.TabIndex = 0;
			// 
			// lblFilesCnt
			// 
			this.lblFilesCnt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblFilesCnt.BackColor = System.Drawing.Color.Transparent;
			this.lblFilesCnt.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblFilesCnt.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblFilesCnt.Location = new System.Drawing.Point(779, 56);
			this.lblFilesCnt.Name = "lblFilesCnt";
			this.lblFilesCnt.Size = new System.Drawing.Size(130, 19);
			this.lblFilesCnt.TabIndex = 1;
			this.lblFilesCnt.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblSearching
			// 
			this.lblSearching.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.lblSearching.AutoSize = true;
			this.lblSearching.BackColor = System.Drawing.Color.Transparent;
			this.lblSearching.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblSearching.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblSearching.Location = new System.Drawing.Point(498, 18);
			this.lblSearching.Name = "lblSearching";
			this.lblSearching.Size = new System.Drawing.Size(202, 18);
			this.lblSearching.TabIndex = 6;
			this.lblSearching.Visible = false;
			// 
			// picLoading
			// 
			this.picLoading.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.picLoading.BackColor = System.Drawing.Color.Transparent;
			this.picLoading.Location = new System.Drawing.Point(455, 18);
			this.picLoading.Name = "picLoading";
			this.picLoading.Size = new System.Drawing.Size(22, 22);
			this.picLoading.TabIndex = 5;
			this.picLoading.TabStop = false;
			this.picLoading.Visible = false;
			// 
			// lblDate
			// 
			this.lblDate.BackColor = System.Drawing.Color.Transparent;
			this.lblDate.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblDate.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblDate.Location = new System.Drawing.Point(231, 18);
			this.lblDate.Name = "lblDate";
			this.lblDate.Size = new System.Drawing.Size(198, 21);
			this.lblDate.TabIndex = 2;
			// 
			// lblDrive
			// 
			this.lblDrive.AutoSize = true;
			this.lblDrive.BackColor = System.Drawing.Color.Transparent;
			this.lblDrive.Font = new System.Drawing.Font(this.Font.FontFamily, 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblDrive.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblDrive.Location = new System.Drawing.Point(58, 14);
			this.lblDrive.Name = "lblDrive";
			this.lblDrive.Size = new System.Drawing.Size(121, 25);
			this.lblDrive.TabIndex = 1;
			// 
			// ucMCBrowser
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ucMCFileViewer);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.Name = "ucMCBrowser";
			this.Size = new System.Drawing.Size(943, 499);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picLoading)).EndInit();
			this.ResumeLayout(false);
		}

		private ucMCFileViewer ucMCFileViewer;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblAlreadyImported;
		private System.Windows.Forms.Label lblFilesCnt;
		private System.Windows.Forms.Label lblDrive;
		private System.Windows.Forms.Label lblDate;
		private System.Windows.Forms.CheckBox chbSowAllImages;
		private System.Windows.Forms.CheckBox chkSplitEvents;
		private System.Windows.Forms.TextBox tbxEventName;
		private System.Windows.Forms.PictureBox picLoading;
		private System.Windows.Forms.Label lblSearching;
		private ButtonIOS btnImportSelected;
		private ButtonIOS btnImport;
		private System.Windows.Forms.Panel panelCDIco;
	}
}
