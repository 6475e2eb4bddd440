/*
 * Lets the user choose which of six sections the Info Panel shows, with a live preview. Init
 * copies six InfoPanel flags from the first settings object into six check boxes and shows the
 * matching preview panels. Each box's handler then toggles its panel and calls UpdatePanel to
 * restack the preview. Finit writes the box states back to the same object, so Init must run
 * first. Translate swaps the designer texts for localized ones.
 */
using Calretec.Models;
using System;
using System.Windows.Forms;
using uCoreServices;
using uStorage;

namespace uPhoto.Settings
{
	public class ucSettings_Info : ucSettings_Base
	{
		internal ucSettings_Info()
		{
			InitializeComponent();
		}
		public override void Translate()
		{
			cbMetadata.Text = TR.Settings.EXIF_metadata;
			cbKeywords.Text = TR.Settings.Keywords_box;
			cbFaces.Text = TR.Settings.Faces_box;

			cbBasic.Text = TR.Settings.Basic_metadata;
			cbLCD.Text = TR.Settings.LCD_display;

			label2.Text = TR.Settings.Adjust_the_appearance_of_Info_Panel;
			label3.Text = TR.Settings.Select_one_or_more;
			cbAppearsIn.Text = TR.Settings.Appears_in_box;
		}
		/// <summary>
		/// Setting Checked raises CheckedChanged only when the value changes, so the panels are
		/// also shown or hidden directly for boxes that keep their designer default.
		/// </summary>
		public override void Init(ProjectSettings settings, ProjectSettings settings2, ApplicationModel model)
		{
			// Finit writes through this reference, so it is null until Init has run.
			moSettings = settings;
			moSettings2 = settings2;

			cbBasic.Checked = settings.InfoPanel.Basic;
			cbMetadata.Checked = settings.InfoPanel.Metadata;
			cbFaces.Checked = settings.InfoPanel.Faces;
			cbKeywords.Checked = settings.InfoPanel.Keywords;
			cbLCD.Checked = settings.InfoPanel.LCD;
			cbAppearsIn.Checked = settings.InfoPanel.AppearsIn;

			pBasic.Visible = settings.InfoPanel.Basic;
			pFaces.Visible = settings.InfoPanel.Faces;
			pKeywords.Visible = settings.InfoPanel.Keywords;
			pLCD.Visible = settings.InfoPanel.LCD;
			pMetadata.Visible = settings.InfoPanel.Metadata;
			pAppears.Visible = settings.InfoPanel.AppearsIn;

			UpdatePanel();
		}
		/// <summary>
		/// Writes only to the first settings object given to Init, leaving the second one
		/// untouched.
		/// </summary>
		public override void Finit()
		{
			moSettings.InfoPanel.Basic = cbBasic.Checked;
			moSettings.InfoPanel.Metadata = cbMetadata.Checked;
			moSettings.InfoPanel.Faces = cbFaces.Checked;
			moSettings.InfoPanel.Keywords = cbKeywords.Checked;
			moSettings.InfoPanel.LCD = cbLCD.Checked;
			moSettings.InfoPanel.AppearsIn = cbAppearsIn.Checked;
		}

		private void UpdatePanel()
		{
			// The hint panel with the "Select one or more" label appears only when all six boxes
			// are clear, so the preview is never just an empty frame.
			pPlus.Visible =
				(cbBasic.Checked == false && cbMetadata.Checked == false && cbFaces.Checked == false &&
				 cbKeywords.Checked == false && cbLCD.Checked == false && cbAppearsIn.Checked == false);

			// The preview panels dock to the top, and WinForms docks the highest child index
			// first. Top to bottom they stack as LCD, Basic, Faces, Appears, Keywords, Metadata.
			// Hidden panels take no space, so the visible ones close up.
			mainPanel.Controls.SetChildIndex(pLCD, 5);
			mainPanel.Controls.SetChildIndex(pBasic, 4);
			mainPanel.Controls.SetChildIndex(pFaces, 3);
			mainPanel.Controls.SetChildIndex(pAppears, 2);
			mainPanel.Controls.SetChildIndex(pKeywords, 1);
			mainPanel.Controls.SetChildIndex(pMetadata, 0);
		}

		/// <summary>
		/// Each check box handler follows the same pattern: show or hide its own panel, then
		/// restack.
		/// </summary>
		private void cbLCD_CheckedChanged(object sender, EventArgs e)
		{
			pLCD.Visible = cbLCD.Checked;
			UpdatePanel();
		}

		private void cbBasic_CheckedChanged(object sender, EventArgs e)
		{
			pBasic.Visible = cbBasic.Checked;
			UpdatePanel();
		}

		private void cbFaces_CheckedChanged(object sender, EventArgs e)
		{
			pFaces.Visible = cbFaces.Checked;
			UpdatePanel();
		}

		private void cbKeywords_CheckedChanged(object sender, EventArgs e)
		{
			pKeywords.Visible = cbKeywords.Checked;
			UpdatePanel();
		}

		private void cbMetadata_CheckedChanged(object sender, EventArgs e)
		{
			pMetadata.Visible = cbMetadata.Checked;
			UpdatePanel();
		}

		private void cbAppearsIn_CheckedChanged(object sender, EventArgs e)
		{
			pAppears.Visible = cbAppearsIn.Checked;
			UpdatePanel();
		}

		/// <summary>
		/// The component container is disposed only on an explicit dispose, not from a finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbMetadata = new System.Windows.Forms.CheckBox();
			this.cbKeywords = new System.Windows.Forms.CheckBox();
			this.cbFaces = new System.Windows.Forms.CheckBox();
			this.cbBasic = new System.Windows.Forms.CheckBox();
			this.cbLCD = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.mainPanel = new System.Windows.Forms.Panel();
			this.pPlus = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			this.pMetadata = new System.Windows.Forms.Panel();
			this.pKeywords = new System.Windows.Forms.Panel();
			this.pFaces = new System.Windows.Forms.Panel();
			this.pAppears = new System.Windows.Forms.Panel();
			this.pBasic = new System.Windows.Forms.Panel();
			this.pLCD = new System.Windows.Forms.Panel();
			this.cbAppearsIn = new System.Windows.Forms.CheckBox();
			this.mainPanel.SuspendLayout();
			this.pPlus.SuspendLayout();
			this.SuspendLayout();
			// 
			// cbMetadata
			// 
			this.cbMetadata.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.cbMetadata.AutoSize = true;
			this.cbMetadata.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.cbMetadata.Location = new System.Drawing.Point(299, 334);
			this.cbMetadata.Name = "cbMetadata";
			this.cbMetadata.Size = new System.Drawing.Size(110, 21);
			this.cbMetadata.TabIndex = 38;
			this.cbMetadata.Text = "EXIF metadata";
			this.cbMetadata.UseVisualStyleBackColor = true;
			this.cbMetadata.CheckedChanged += new System.EventHandler(this.cbMetadata_CheckedChanged);
			// 
			// cbKeywords
			// 
			this.cbKeywords.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.cbKeywords.AutoSize = true;
			this.cbKeywords.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.cbKeywords.Location = new System.Drawing.Point(299, 276);
			this.cbKeywords.Name = "cbKeywords";
			this.cbKeywords.Size = new System.Drawing.Size(110, 21);
			this.cbKeywords.TabIndex = 37;
			this.cbKeywords.Text = "Keywords box";
			this.cbKeywords.UseVisualStyleBackColor = true;
			this.cbKeywords.CheckedChanged += new System.EventHandler(this.cbKeywords_CheckedChanged);
			// 
			// cbFaces
			// 
			this.cbFaces.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.cbFaces.AutoSize = true;
			this.cbFaces.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.cbFaces.Location = new System.Drawing.Point(299, 218);
			this.cbFaces.Name = "cbFaces";
			this.cbFaces.Size = new System.Drawing.Size(85, 21);
			this.cbFaces.TabIndex = 36;
			this.cbFaces.Text = "Faces box";
			this.cbFaces.UseVisualStyleBackColor = true;
			this.cbFaces.CheckedChanged += new System.EventHandler(this.cbFaces_CheckedChanged);
			// 
			// cbBasic
			// 
			this.cbBasic.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.cbBasic.AutoSize = true;
			this.cbBasic.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.cbBasic.Location = new System.Drawing.Point(299, 126);
			this.cbBasic.Name = "cbBasic";
			this.cbBasic.Size = new System.Drawing.Size(115, 21);
			this.cbBasic.TabIndex = 35;
			this.cbBasic.Text = "Basic metadata";
			this.cbBasic.UseVisualStyleBackColor = true;
			this.cbBasic.CheckedChanged += new System.EventHandler(this.cbBasic_CheckedChanged);
			// 
			// cbLCD
			// 
			this.cbLCD.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.cbLCD.AutoSize = true;
			this.cbLCD.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.cbLCD.Location = new System.Drawing.Point(299, 68);
			this.cbLCD.Name = "cbLCD";
			this.cbLCD.Size = new System.Drawing.Size(95, 21);
			this.cbLCD.TabIndex = 34;
			this.cbLCD.Text = "LCD display";
			this.cbLCD.UseVisualStyleBackColor = true;
			this.cbLCD.CheckedChanged += new System.EventHandler(this.cbLCD_CheckedChanged);
			// 
			// label2
			// 
			this.label2.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label2.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label2.Location = new System.Drawing.Point(25, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(499, 31);
			this.label2.TabIndex = 14;
			this.label2.Text = "Adjust the appearance of Info Panel";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// mainPanel
			// 
			this.mainPanel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.mainPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.mainPanel.Controls.Add(this.pPlus);
			this.mainPanel.Controls.Add(this.pMetadata);
			this.mainPanel.Controls.Add(this.pKeywords);
			this.mainPanel.Controls.Add(this.pFaces);
			this.mainPanel.Controls.Add(this.pAppears);
			this.mainPanel.Controls.Add(this.pBasic);
			this.mainPanel.Controls.Add(this.pLCD);
			this.mainPanel.Location = new System.Drawing.Point(17, 34);
			this.mainPanel.Name = "mainPanel";
			this.mainPanel.Size = new System.Drawing.Size(212, 498);
			this.mainPanel.TabIndex = 0;
			// 
			// pPlus
			// 
			this.pPlus.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.pPlus.Controls.Add(this.label3);
			this.pPlus.Location = new System.Drawing.Point(0, 377);
			this.pPlus.Name = "pPlus";
			this.pPlus.Size = new System.Drawing.Size(210, 100);
			this.pPlus.TabIndex = 39;
			this.pPlus.Visible = false;
			// 
			// label3
			// 
			this.label3.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.label3.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label3.Location = new System.Drawing.Point(3, 30);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(204, 51);
			this.label3.TabIndex = 0;
			this.label3.Text = "Select one or more";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pMetadata
			// 
			this.pMetadata.BackgroundImage = global::uPhoto.Properties.Resources.Settings_Info_SelectedPet;
			this.pMetadata.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pMetadata.Dock = System.Windows.Forms.DockStyle.Top;
			this.pMetadata.Location = new System.Drawing.Point(0, 370);
			this.pMetadata.Name = "pMetadata";
			this.pMetadata.Size = new System.Drawing.Size(210, 146);
			this.pMetadata.TabIndex = 4;
			// 
			// pKeywords
			// 
			this.pKeywords.BackgroundImage = global::uPhoto.Properties.Resources.Settings_Info_SelectedKeywords;
			this.pKeywords.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pKeywords.Dock = System.Windows.Forms.DockStyle.Top;
			this.pKeywords.Location = new System.Drawing.Point(0, 242);
			this.pKeywords.Name = "pKeywords";
			this.pKeywords.Size = new System.Drawing.Size(210, 128);
			this.pKeywords.TabIndex = 3;
			// 
			// pFaces
			// 
			this.pFaces.BackgroundImage = global::uPhoto.Properties.Resources.Settings_Info_SelectedFaces;
			this.pFaces.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pFaces.Dock = System.Windows.Forms.DockStyle.Top;
			this.pFaces.Location = new System.Drawing.Point(0, 190);
			this.pFaces.Name = "pFaces";
			this.pFaces.Size = new System.Drawing.Size(210, 52);
			this.pFaces.TabIndex = 2;
			// 
			// pAppears
			// 
			this.pAppears.BackgroundImage = global::uPhoto.Properties.Resources.Settings_Info_SelectedAppears;
			this.pAppears.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pAppears.Dock = System.Windows.Forms.DockStyle.Top;
			this.pAppears.Location = new System.Drawing.Point(0, 129);
			this.pAppears.Name = "pAppears";
			this.pAppears.Size = new System.Drawing.Size(210, 61);
			this.pAppears.TabIndex = 40;
			// 
			// pBasic
			// 
			this.pBasic.BackgroundImage = global::uPhoto.Properties.Resources.Settings_Info_SelectedBasic;
			this.pBasic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pBasic.Dock = System.Windows.Forms.DockStyle.Top;
			this.pBasic.Location = new System.Drawing.Point(0, 58);
			this.pBasic.Name = "pBasic";
			this.pBasic.Size = new System.Drawing.Size(210, 71);
			this.pBasic.TabIndex = 1;
			// 
			// pLCD
			// 
			this.pLCD.BackgroundImage = global::uPhoto.Properties.Resources.SelectedLCD;
			this.pLCD.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pLCD.Dock = System.Windows.Forms.DockStyle.Top;
			this.pLCD.Location = new System.Drawing.Point(0, 0);
			this.pLCD.Name = "pLCD";
			this.pLCD.Size = new System.Drawing.Size(210, 58);
			this.pLCD.TabIndex = 0;
			// 
			// cbAppearsIn
			// 
			this.cbAppearsIn.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.cbAppearsIn.AutoSize = true;
			this.cbAppearsIn.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.cbAppearsIn.Location = new System.Drawing.Point(299, 170);
			this.cbAppearsIn.Name = "cbAppearsIn";
			this.cbAppearsIn.Size = new System.Drawing.Size(122, 21);
			this.cbAppearsIn.TabIndex = 39;
			this.cbAppearsIn.Text = "Appears in box";
			this.cbAppearsIn.UseVisualStyleBackColor = true;
			this.cbAppearsIn.CheckedChanged += new System.EventHandler(this.cbAppearsIn_CheckedChanged);
			// 
			// ucSettings_Info
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
			this.Controls.Add(this.cbAppearsIn);
			this.Controls.Add(this.cbMetadata);
			this.Controls.Add(this.cbKeywords);
			this.Controls.Add(this.cbFaces);
			this.Controls.Add(this.cbBasic);
			this.Controls.Add(this.cbLCD);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.mainPanel);
			this.Name = "ucSettings_Info";
			this.Size = new System.Drawing.Size(550, 535);
			this.mainPanel.ResumeLayout(false);
			this.pPlus.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.ComponentModel.IContainer components;

		#endregion

		/// <summary>
		/// Bordered frame holding the six preview panels and the hint panel.
		/// </summary>
		private System.Windows.Forms.Panel mainPanel;
		private System.Windows.Forms.Panel pLCD;
		private System.Windows.Forms.Panel pBasic;
		private System.Windows.Forms.Panel pFaces;
		private System.Windows.Forms.Panel pKeywords;
		private System.Windows.Forms.Panel pMetadata;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox cbLCD;
		private System.Windows.Forms.CheckBox cbBasic;
		private System.Windows.Forms.CheckBox cbFaces;
		private System.Windows.Forms.CheckBox cbKeywords;
		private System.Windows.Forms.CheckBox cbMetadata;
		private System.Windows.Forms.Panel pPlus;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Panel pAppears;
		private System.Windows.Forms.CheckBox cbAppearsIn;
	}
}
