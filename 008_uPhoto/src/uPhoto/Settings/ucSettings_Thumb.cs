/*
 * Lets the user pick which details appear under thumbnails and shows a preview thumbnail that
 * grows or shrinks to match. Init copies five flags from the view settings into the check boxes
 * and sets which preview panels are visible. Each check box handler shows or hides its panel and
 * re-applies the stacking order. Finit writes the check box states back to the same settings
 * object. Translate only sets the label texts.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using uPhoto;
using Calretec.Models;
using uCoreServices;
using uStorage;
using Calretec;
using CommunityToolkit.Mvvm.Messaging;

namespace uPhoto.Settings
{
	public class ucSettings_Thumb : ucSettings_Base
	{
		public override void Translate()
		{
			checkBoxDate.Text = TR.Settings.Capture_Date;
			checkBoxRating.Text = TR.General.Rating;
			checkBoxKeywords.Text = TR.General.keywords;
			checkBoxCaption.Text = TR.Settings.Caption;
			checkBoxFilename.Text = TR.General.Filename;
			label1.Text = TR.Settings.Adjust_the_thumbnail;
		}


		#region init

		internal ucSettings_Thumb() : base()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Init must run before Finit, because Finit writes through moSettings, which is assigned
		/// here.
		/// </summary>
		public override void Init(ProjectSettings settings, ProjectSettings settings2, ApplicationModel model)
		{
			moSettings = settings;
			moSettings2 = settings2;

			// Setting Checked raises CheckedChanged only when the value actually changes, so the
			// panel visibility below is set directly rather than left to the handlers.
			checkBoxCaption.Checked = settings.ViewAndSorting.Description;
			checkBoxDate.Checked = settings.ViewAndSorting.Timestamp;
			checkBoxKeywords.Checked = settings.ViewAndSorting.Keywords;
			checkBoxRating.Checked = settings.ViewAndSorting.Ratings;
			checkBoxFilename.Checked = settings.ViewAndSorting.Title;

			panelFilename.Visible = settings.ViewAndSorting.Title;
			panelCaption.Visible = settings.ViewAndSorting.Description;
			panelKeywords.Visible = settings.ViewAndSorting.Keywords;
			panelRating.Visible = settings.ViewAndSorting.Ratings;
			panelDate.Visible = settings.ViewAndSorting.Timestamp;

			setPanelOrder();
		}


		/// <summary>
		/// Settings change only here; toggling a check box on its own affects just the preview.
		/// </summary>
		public override void Finit()
		{
			//--> save the settings

			moSettings.ViewAndSorting.Description = checkBoxCaption.Checked;
			moSettings.ViewAndSorting.Timestamp = checkBoxDate.Checked;
			moSettings.ViewAndSorting.Keywords = checkBoxKeywords.Checked;
			moSettings.ViewAndSorting.Ratings = checkBoxRating.Checked;
			moSettings.ViewAndSorting.Title = checkBoxFilename.Checked;
		}
		#endregion


		#region private functions

		/// <summary>
		/// Top-docked panels are laid out from the highest child index down. panelBase (6) takes
		/// the top edge, then Filename, Caption, Keywords, Rating and Date stack beneath it, and
		/// panel6 (0, docked Fill) takes whatever height remains. With all panels shown that is
		/// 145+25+25+32+20+20 = 267, leaving 11 of the 278-pixel inner height; hiding Keywords
		/// frees 32, so panel6 grows to 43.
		/// </summary>
		private void setPanelOrder()
		{
			//--> order of the panels

			panelMain.Controls.SetChildIndex(panelBase, 6);
			panelMain.Controls.SetChildIndex(panelFilename, 5);
			panelMain.Controls.SetChildIndex(panelCaption, 4);
			panelMain.Controls.SetChildIndex(panelKeywords, 3);
			panelMain.Controls.SetChildIndex(panelRating, 2);
			panelMain.Controls.SetChildIndex(panelDate, 1);
			panelMain.Controls.SetChildIndex(panel6, 0);
		}

		#endregion


		#region event handler

		/// <summary>
		/// Hiding a panel removes its height from the stack, so the panels below it move up and
		/// panel6 stretches to fill the gap.
		/// </summary>
		private void checkBoxFilename_CheckedChanged(object oSender, EventArgs oE)
		{
			panelFilename.Visible = checkBoxFilename.Checked;
			setPanelOrder();
		}


		/// <summary>
		/// Caption not visible, so hide the panel
		/// </summary>
		/// <param name="oSender"></param>
		/// <param name="oE"></param>
		private void checkBoxCaption_CheckedChanged(object oSender, EventArgs oE)
		{
			panelCaption.Visible = checkBoxCaption.Checked;
			setPanelOrder();
		}


		/// <summary>
		/// Keywords not visible, so hide the panel
		/// </summary>
		/// <param name="oSender"></param>
		/// <param name="oE"></param>
		private void checkBoxKeywords_CheckedChanged(object oSender, EventArgs oE)
		{
			panelKeywords.Visible = checkBoxKeywords.Checked;
			setPanelOrder();
		}

		/// <summary>
		/// Rating not visible, so hide the panel
		/// </summary>
		/// <param name="oSender"></param>
		/// <param name="oE"></param>
		private void checkBoxRating_CheckedChanged(object oSender, EventArgs oE)
		{
			panelRating.Visible = checkBoxRating.Checked;
			setPanelOrder();
		}

		/// <summary>
		/// Date not visible, so hide the panel
		/// </summary>
		/// <param name="oSender"></param>
		/// <param name="oE"></param>
		private void checkBoxDate_CheckedChanged(object oSender, EventArgs oE)
		{
			panelDate.Visible = checkBoxDate.Checked;
			setPanelOrder();
		}
		#endregion

		/// <inheritdoc/>
		protected override void Dispose(bool disposing)
		{
			// components is never assigned in InitializeComponent, so the null check stops Dispose
			// from throwing.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			checkBoxDate = new CheckBox();
			checkBoxRating = new CheckBox();
			checkBoxKeywords = new CheckBox();
			checkBoxCaption = new CheckBox();
			checkBoxFilename = new CheckBox();
			label1 = new Label();
			panelMain = new Panel();
			panel6 = new Panel();
			panelDate = new Panel();
			panelRating = new Panel();
			panelKeywords = new Panel();
			panelCaption = new Panel();
			panelFilename = new Panel();
			panelBase = new Panel();
			panelMain.SuspendLayout();
			SuspendLayout();
			// 
			// checkBoxDate
			// 
			checkBoxDate.AutoSize = true;
			checkBoxDate.Font = new Font(global::jx.byw(-1980278630), 9.75F, FontStyle.Regular, GraphicsUnit.Point, 204);
			checkBoxDate.Location = new Point(482, 297);
			checkBoxDate.Name = global::jx.byw(-1980255756);
			checkBoxDate.Size = new Size(104, 21);
			checkBoxDate.TabIndex = 38;
			checkBoxDate.Text = global::jx.byw(-1980246818);
			checkBoxDate.UseVisualStyleBackColor = true;
			checkBoxDate.CheckedChanged += checkBoxDate_CheckedChanged;
			// 
			// checkBoxRating
			// 
			checkBoxRating.AutoSize = true;
			checkBoxRating.Font = new Font(global::jx.byw(-1980278630), 9.75F, FontStyle.Regular, GraphicsUnit.Point, 204);
			checkBoxRating.Location = new Point(482, 239);
			checkBoxRating.Name = global::jx.byw(-1980255865);
			checkBoxRating.Size = new Size(64, 21);
			checkBoxRating.TabIndex = 37;
			checkBoxRating.Text = global::jx.byw(-1980276951);
			checkBoxRating.UseVisualStyleBackColor = true;
			checkBoxRating.CheckedChanged += checkBoxRating_CheckedChanged;
			// 
			// checkBoxKeywords
			// 
			checkBoxKeywords.AutoSize = true;
			checkBoxKeywords.Font = new Font(global::jx.byw(-1980278630), 9.75F, FontStyle.Regular, GraphicsUnit.Point, 204);
			checkBoxKeywords.Location = new Point(482, 181);
			checkBoxKeywords.Name = global::jx.byw(-1980252809);
			checkBoxKeywords.Size = new Size(84, 21);
			checkBoxKeywords.TabIndex = 36;
			checkBoxKeywords.Text = global::jx.byw(-1980275996);
			checkBoxKeywords.UseVisualStyleBackColor = true;
			checkBoxKeywords.CheckedChanged += checkBoxKeywords_CheckedChanged;
			// 
			// checkBoxCaption
			// 
			checkBoxCaption.AutoSize = true;
			checkBoxCaption.Font = new Font(global::jx.byw(-1980278630), 9.75F, FontStyle.Regular, GraphicsUnit.Point, 204);
			checkBoxCaption.Location = new Point(482, 123);
			checkBoxCaption.Name = global::jx.byw(-1980255856);
			checkBoxCaption.Size = new Size(72, 21);
			checkBoxCaption.TabIndex = 35;
			checkBoxCaption.Text = global::jx.byw(-1980255840);
			checkBoxCaption.UseVisualStyleBackColor = true;
			checkBoxCaption.CheckedChanged += checkBoxCaption_CheckedChanged;
			// 
			// checkBoxFilename
			// 
			checkBoxFilename.AutoSize = true;
			checkBoxFilename.Font = new Font(global::jx.byw(-1980278630), 9.75F, FontStyle.Regular, GraphicsUnit.Point, 204);
			checkBoxFilename.Location = new Point(482, 65);
			checkBoxFilename.Name = global::jx.byw(-1980255822);
			checkBoxFilename.Size = new Size(78, 21);
			checkBoxFilename.TabIndex = 34;
			checkBoxFilename.Text = global::jx.byw(-1980256191);
			checkBoxFilename.UseVisualStyleBackColor = true;
			checkBoxFilename.CheckedChanged += checkBoxFilename_CheckedChanged;
			// 
			// label1
			// 
			label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			label1.Font = new Font(global::jx.byw(-1980278877), 9.75F, FontStyle.Bold, GraphicsUnit.Point, 204);
			label1.Location = new Point(25, 0);
			label1.Name = global::jx.byw(-1980252678);
			label1.Size = new Size(799, 39);
			label1.TabIndex = 14;
			label1.Text = global::jx.byw(-1980256174);
			label1.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// panelMain
			// 
			panelMain.BorderStyle = BorderStyle.FixedSingle;
			panelMain.Controls.Add(panel6);
			panelMain.Controls.Add(panelDate);
			panelMain.Controls.Add(panelRating);
			panelMain.Controls.Add(panelKeywords);
			panelMain.Controls.Add(panelCaption);
			panelMain.Controls.Add(panelFilename);
			panelMain.Controls.Add(panelBase);
			panelMain.Location = new Point(147, 51);
			panelMain.Name = global::jx.byw(-1980273746);
			panelMain.Size = new Size(233, 280);
			panelMain.TabIndex = 0;
			// 
			// panel6
			// 
			panel6.BackgroundImage = global::md.ctq();
			panel6.BackgroundImageLayout = ImageLayout.Stretch;
			panel6.Dock = DockStyle.Fill;
			panel6.Location = new Point(0, 267);
			panel6.Name = global::jx.byw(-1980252766);
			panel6.Size = new Size(231, 11);
			panel6.TabIndex = 39;
			// 
			// panelDate
			// 
			panelDate.BackgroundImage = global::md.ctw();
			panelDate.BackgroundImageLayout = ImageLayout.Stretch;
			panelDate.Dock = DockStyle.Top;
			panelDate.Location = new Point(0, 247);
			panelDate.Name = global::jx.byw(-1980256241);
			panelDate.Size = new Size(231, 20);
			panelDate.TabIndex = 40;
			// 
			// panelRating
			// 
			panelRating.BackgroundImage = global::md.ctv();
			panelRating.BackgroundImageLayout = ImageLayout.Stretch;
			panelRating.Dock = DockStyle.Top;
			panelRating.Location = new Point(0, 227);
			panelRating.Name = global::jx.byw(-1980256231);
			panelRating.Size = new Size(231, 20);
			panelRating.TabIndex = 4;
			// 
			// panelKeywords
			// 
			panelKeywords.BackgroundImage = global::md.ctu();
			panelKeywords.BackgroundImageLayout = ImageLayout.Stretch;
			panelKeywords.Dock = DockStyle.Top;
			panelKeywords.Location = new Point(0, 195);
			panelKeywords.Name = global::jx.byw(-1980253058);
			panelKeywords.Size = new Size(231, 32);
			panelKeywords.TabIndex = 3;
			// 
			// panelCaption
			// 
			panelCaption.BackgroundImage = global::md.ctr();
			panelCaption.BackgroundImageLayout = ImageLayout.Stretch;
			panelCaption.Dock = DockStyle.Top;
			panelCaption.Location = new Point(0, 170);
			panelCaption.Name = global::jx.byw(-1980245389);
			panelCaption.Size = new Size(231, 25);
			panelCaption.TabIndex = 2;
			// 
			// panelFilename
			// 
			panelFilename.BackgroundImage = global::md.cts();
			panelFilename.BackgroundImageLayout = ImageLayout.Stretch;
			panelFilename.Dock = DockStyle.Top;
			panelFilename.Location = new Point(0, 145);
			panelFilename.Name = global::jx.byw(-1980256215);
			panelFilename.Size = new Size(231, 25);
			panelFilename.TabIndex = 1;
			// 
			// panelBase
			// 
			panelBase.BackgroundImage = global::md.ctt();
			panelBase.BackgroundImageLayout = ImageLayout.Stretch;
			panelBase.Dock = DockStyle.Top;
			panelBase.Location = new Point(0, 0);
			panelBase.Name = global::jx.byw(-1980256193);
			panelBase.Size = new Size(231, 145);
			panelBase.TabIndex = 0;
			// 
			// ucSettings_Thumb
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.FromArgb(236, 236, 236);
			Controls.Add(checkBoxDate);
			Controls.Add(checkBoxRating);
			Controls.Add(checkBoxKeywords);
			Controls.Add(checkBoxCaption);
			Controls.Add(checkBoxFilename);
			Controls.Add(label1);
			Controls.Add(panelMain);
			Name = global::jx.byw(-1980256056);
			Size = new Size(850, 364);
			panelMain.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion


		#region members

		private System.ComponentModel.IContainer components;
		private Panel panelMain;
		private Panel panel6;
		private Panel panelDate;
		private Panel panelRating;
		private Panel panelKeywords;
		private Panel panelCaption;
		private Panel panelFilename;
		private Label label1;
		private CheckBox checkBoxFilename;
		private CheckBox checkBoxCaption;
		private CheckBox checkBoxKeywords;
		private CheckBox checkBoxRating;
		private CheckBox checkBoxDate;
		private Panel panelBase;
		#endregion
	}
}
