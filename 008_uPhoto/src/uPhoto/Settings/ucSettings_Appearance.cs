/*
 * Appearance settings page. Init copies values from a ProjectSettings object into checkboxes and
 * track bars, and Finit writes the control states back into that same object. Between the two,
 * moving the background-intensity or left-pane font track bar, or toggling matte, raises an event
 * so the owner can apply the change at once. The initialized flag keeps these events quiet while
 * Init is loading values. Init must run before Finit, because Finit writes through the moSettings
 * reference that Init assigns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using uCoreServices;
using uStorage;
using Calretec.Models;
using Calretec.UI;

namespace uPhoto.Settings;

public class ucSettings_Appearance : ucSettings_Base, ITranslate
{
    /// <summary>
    /// Init fills this with small, medium and large title-size objects, in that order.
    /// </summary>
    private List<TitleSize_Base> titleSizes;

    /// <summary>
    /// Stays false until Init ends, so the change handlers ignore the ValueChanged and
    /// CheckedChanged events that Init's own assignments trigger.
    /// </summary>
    private bool initialized;

    private IContainer components;

    private CheckBox chkDropShadow;

    private CheckBox chkOutline;

    private Label lblPhotoBorder;

    private Label lblTitleText;

    private Label lblBackgroundMax;

    private Label lblBackgroundMin;

    private Label lblPhotoBackground;

    private TrackBar trackBackgroundIntensity;

    private TrackBar trackTitleSize;

    private Label lblTitleSizeSmall;

    private Label lblTitleSizeLarge;

    private Label lblLeftPaneMenuText;

    private TrackBar trackUIFontSize;

    private Label lblUIFontLarge;

    private Label lblUIFontSmall;

    private Label lblBadges;

    private CheckBox chkShowBadges;

    private CheckBox chkMatte;

    private Label lblPeople;

    private CheckBox chkFullPeopleNames;

    internal event frmSettings.BackgroundIntensityChanged BackgroundIntensityChanged;

    internal event frmSettings.UITextSizeChanged UITextSizeChanged;

    internal event EventHandler<bool> TreeMatteChanged;

    internal ucSettings_Appearance()
    {
        InitializeComponent();
    }

    public override void Translate()
    {
        lblPhotoBackground.Text = TR.Settings.Photo_background;
        lblPhotoBorder.Text = TR.Settings.Photo_Border;
        lblTitleText.Text = TR.Settings.Title_text;
        chkOutline.Text = TR.Settings.Outline;
        chkDropShadow.Text = TR.Settings.Drop_shadow;
        chkMatte.Text = TR.Settings.Matte;
        lblLeftPaneMenuText.Text = TR.Settings.Left_pane_menu_text;
        // The same localized "small" and "large" words label the ends of both the title-size and
        // UI-font track bars.
        string small = TR.Settings.Small;
        lblUIFontSmall.Text = small;
        lblTitleSizeSmall.Text = small;
        string large = TR.Settings.Large;
        lblUIFontLarge.Text = large;
        lblTitleSizeLarge.Text = large;
        lblBadges.Text = TR.Settings.HDR_and_Portrait_badges;
        chkShowBadges.Text = TR.Settings.Show_badges_over_thumbnails;
        // Concatenating with an empty string turns a null translation into an empty string instead
        // of null.
        lblPeople.Text = TR.Tree.People + "";
        chkFullPeopleNames.Text = TR.Faces.FullPeopleNames;
    }

    public override void Init(ProjectSettings settings, ProjectSettings settings2, ApplicationModel model)
    {
        moSettings = settings;
        titleSizes = new List<TitleSize_Base>();
        chkOutline.Checked = moSettings.ThumbViewer.Photo_Outline;
        chkDropShadow.Checked = moSettings.ThumbViewer.Photo_Shadow;
        chkMatte.Checked = moSettings.ThumbViewer.Photo_Matte;
        chkShowBadges.Checked = moSettings.ThumbViewer.Thumbnails_ShowBadges;
        chkFullPeopleNames.Checked = moSettings.ViewAndSorting.FullPeopleNames;
        // The track bar runs from 0 to 255. Assigning a value outside that range makes TrackBar
        // throw ArgumentOutOfRangeException.
        trackBackgroundIntensity.Value = moSettings.ThumbViewer.PhotoBackgroundIntensity;
        titleSizes = new List<TitleSize_Base>();
        titleSizes.Add(new TitleSize_Small());
        titleSizes.Add(new TitleSize_Medium());
        titleSizes.Add(new TitleSize_Large());
        // Maps the enum to track positions 0 to 5. For example, Large gives position 2. A value
        // matching no case leaves the designer default of 2. Finit stores the position back with a
        // plain cast, so the round trip depends on the enum's numeric values matching these
        // positions.
        switch (moSettings.ThumbViewer.TitleTextSize)
        {
            case TitleTextSize.Small:
                trackTitleSize.Value = 0;
                break;
            case TitleTextSize.Medium:
                trackTitleSize.Value = 1;
                break;
            case TitleTextSize.Large:
                trackTitleSize.Value = 2;
                break;
            case TitleTextSize.XL:
                trackTitleSize.Value = 3;
                break;
            case TitleTextSize.XXL:
                trackTitleSize.Value = 4;
                break;
            case TitleTextSize.XXXL:
                trackTitleSize.Value = 5;
                break;
        }
        // Must lie within the track's 0 to 3 range, or TrackBar throws.
        trackUIFontSize.Value = moSettings.TreePanel.UIFontSize;
        // Set last so that the assignments above do not raise preview events.
        initialized = true;
    }

    public override void Finit()
    {
        moSettings.ThumbViewer.Photo_Outline = chkOutline.Checked;
        moSettings.ThumbViewer.Photo_Shadow = chkDropShadow.Checked;
        moSettings.ThumbViewer.Photo_Matte = chkMatte.Checked;
        moSettings.ThumbViewer.Thumbnails_ShowBadges = chkShowBadges.Checked;
        moSettings.ViewAndSorting.FullPeopleNames = chkFullPeopleNames.Checked;
        // Convert.ToByte cannot overflow here, because the track bar is limited to 0 to 255.
        moSettings.ThumbViewer.PhotoBackgroundIntensity = Convert.ToByte(trackBackgroundIntensity.Value);
        // This cast is the reverse of the switch in Init. For example, position 3 is stored as the
        // enum value 3.
        moSettings.ThumbViewer.TitleTextSize = (TitleTextSize)trackTitleSize.Value;
        moSettings.TreePanel.UIFontSize = trackUIFontSize.Value;
    }

    /// <summary>
    /// Forwards the new intensity as a byte to any subscriber. For example, sliding to 128 calls
    /// BackgroundIntensityChanged(128).
    /// </summary>
    private void trackBackgroundIntensity_ValueChanged(object sender, EventArgs e)
    {
        if (initialized)
        {
            if (BackgroundIntensityChanged != null)
            {
                BackgroundIntensityChanged(Convert.ToByte(trackBackgroundIntensity.Value));
            }
        }
    }

    private void trackTitleSize_ValueChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Passes the raw track position (0 to 3) to any subscriber once Init has finished.
    /// </summary>
    private void trackUIFontSize_ValueChanged(object sender, EventArgs e)
    {
        if (initialized)
        {
            if (UITextSizeChanged != null)
            {
                UITextSizeChanged(trackUIFontSize.Value);
            }
        }
    }

    /// <summary>
    /// Raises TreeMatteChanged with this control as sender and the new checked state, once Init has
    /// finished.
    /// </summary>
    private void chkMatte_CheckedChanged(object sender, EventArgs e)
    {
        if (initialized && TreeMatteChanged != null)
        {
            TreeMatteChanged(this, chkMatte.Checked);
        }
    }

    private void ucSettings_Appearance_Load(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        lblTitleText = new Label();
        chkDropShadow = new CheckBox();
        chkOutline = new CheckBox();
        lblPhotoBorder = new Label();
        lblBackgroundMax = new Label();
        lblBackgroundMin = new Label();
        lblPhotoBackground = new Label();
        trackBackgroundIntensity = new TrackBar();
        trackTitleSize = new TrackBar();
        lblTitleSizeSmall = new Label();
        lblTitleSizeLarge = new Label();
        lblLeftPaneMenuText = new Label();
        trackUIFontSize = new TrackBar();
        lblUIFontLarge = new Label();
        lblUIFontSmall = new Label();
        lblBadges = new Label();
        chkShowBadges = new CheckBox();
        chkMatte = new CheckBox();
        lblPeople = new Label();
        chkFullPeopleNames = new CheckBox();
        ((global::System.ComponentModel.ISupportInitialize)trackBackgroundIntensity).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)trackTitleSize).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)trackUIFontSize).BeginInit();
        SuspendLayout();
        lblTitleText.Anchor = AnchorStyles.Top;
        lblTitleText.Font = new Font("", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
        lblTitleText.Location = new Point(6, 163);
        lblTitleText.Name = "";
        lblTitleText.Size = new Size(226, 36);
        lblTitleText.TabIndex = 17;
        lblTitleText.Text = "";
        lblTitleText.TextAlign = ContentAlignment.TopRight;
        chkDropShadow.Anchor = AnchorStyles.Top;
        chkDropShadow.AutoSize = true;
        chkDropShadow.Font = new Font("", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
        chkDropShadow.Location = new Point(265, 66);
        chkDropShadow.Name = "";
        chkDropShadow.Size = new Size(106, 21);
        chkDropShadow.TabIndex = 11;
        chkDropShadow.Text = "";
        chkDropShadow.UseVisualStyleBackColor = true;
        chkOutline.Anchor = AnchorStyles.Top;
        chkOutline.AutoSize = true;
        chkOutline.Font = new Font("", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
        chkOutline.Location = new Point(265, 8);
        chkOutline.Name = "";
        chkOutline.Size = new Size(68, 21);
        chkOutline.TabIndex = 8;
        chkOutline.Text = "";
        chkOutline.UseVisualStyleBackColor = true;
        lblPhotoBorder.Anchor = AnchorStyles.Top;
        lblPhotoBorder.Font = new Font("", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
        lblPhotoBorder.Location = new Point(3, 8);
        lblPhotoBorder.Name = "";
        lblPhotoBorder.Size = new Size(229, 44);
        lblPhotoBorder.TabIndex = 7;
        lblPhotoBorder.Text = "";
        lblPhotoBorder.TextAlign = ContentAlignment.TopRight;
        lblBackgroundMax.Anchor = AnchorStyles.Top;
        lblBackgroundMax.Font = new Font("", 6.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
        lblBackgroundMax.Location = new Point(395, 128);
        lblBackgroundMax.Name = "";
        lblBackgroundMax.Size = new Size(49, 15);
        lblBackgroundMax.TabIndex = 22;
        lblBackgroundMax.Text = "";
        lblBackgroundMax.TextAlign = ContentAlignment.MiddleRight;
        lblBackgroundMin.Anchor = AnchorStyles.Top;
        lblBackgroundMin.Font = new Font("", 6.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
        lblBackgroundMin.Location = new Point(263, 129);
        lblBackgroundMin.Name = "";
        lblBackgroundMin.Size = new Size(36, 16);
        lblBackgroundMin.TabIndex = 21;
        lblBackgroundMin.Text = "";
        lblPhotoBackground.Anchor = AnchorStyles.Top;
        lblPhotoBackground.Font = new Font("", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
        lblPhotoBackground.Location = new Point(3, 105);
        lblPhotoBackground.Name = "";
        lblPhotoBackground.Size = new Size(229, 38);
        lblPhotoBackground.TabIndex = 19;
        lblPhotoBackground.Text = "";
        lblPhotoBackground.TextAlign = ContentAlignment.TopRight;
        trackBackgroundIntensity.Anchor = AnchorStyles.Top;
        trackBackgroundIntensity.AutoSize = false;
        trackBackgroundIntensity.Location = new Point(257, 105);
        trackBackgroundIntensity.Maximum = 255;
        trackBackgroundIntensity.Name = "";
        trackBackgroundIntensity.Size = new Size(192, 31);
        trackBackgroundIntensity.TabIndex = 20;
        trackBackgroundIntensity.TickFrequency = 0;
        trackBackgroundIntensity.Value = 50;
        trackBackgroundIntensity.ValueChanged += trackBackgroundIntensity_ValueChanged;
        trackTitleSize.Anchor = AnchorStyles.Top;
        trackTitleSize.AutoSize = false;
        trackTitleSize.Location = new Point(257, 168);
        trackTitleSize.Maximum = 5;
        trackTitleSize.Name = "";
        trackTitleSize.Size = new Size(192, 31);
        trackTitleSize.TabIndex = 23;
        trackTitleSize.Value = 2;
        trackTitleSize.ValueChanged += trackTitleSize_ValueChanged;
        lblTitleSizeSmall.Anchor = AnchorStyles.Top;
        lblTitleSizeSmall.Font = new Font("", 6.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
        lblTitleSizeSmall.Location = new Point(263, 189);
        lblTitleSizeSmall.Name = "";
        lblTitleSizeSmall.Size = new Size(49, 16);
        lblTitleSizeSmall.TabIndex = 24;
        lblTitleSizeSmall.Text = "";
        lblTitleSizeLarge.Anchor = AnchorStyles.Top;
        lblTitleSizeLarge.Font = new Font("", 6.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
        lblTitleSizeLarge.Location = new Point(407, 189);
        lblTitleSizeLarge.Name = "";
        lblTitleSizeLarge.Size = new Size(49, 19);
        lblTitleSizeLarge.TabIndex = 25;
        lblTitleSizeLarge.Text = "";
        lblLeftPaneMenuText.Anchor = AnchorStyles.Top;
        lblLeftPaneMenuText.Font = new Font("", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
        lblLeftPaneMenuText.Location = new Point(6, 225);
        lblLeftPaneMenuText.Name = "";
        lblLeftPaneMenuText.Size = new Size(226, 43);
        lblLeftPaneMenuText.TabIndex = 27;
        lblLeftPaneMenuText.Text = "";
        lblLeftPaneMenuText.TextAlign = ContentAlignment.TopRight;
        trackUIFontSize.Anchor = AnchorStyles.Top;
        trackUIFontSize.AutoSize = false;
        trackUIFontSize.Location = new Point(257, 225);
        trackUIFontSize.Maximum = 3;
        trackUIFontSize.Name = "";
        trackUIFontSize.Size = new Size(192, 31);
        trackUIFontSize.TabIndex = 28;
        trackUIFontSize.ValueChanged += trackUIFontSize_ValueChanged;
        lblUIFontLarge.Anchor = AnchorStyles.Top;
        lblUIFontLarge.Font = new Font("", 6.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
        lblUIFontLarge.Location = new Point(407, 249);
        lblUIFontLarge.Name = "";
        lblUIFontLarge.Size = new Size(49, 19);
        lblUIFontLarge.TabIndex = 30;
        lblUIFontLarge.Text = "";
        lblUIFontSmall.Anchor = AnchorStyles.Top;
        lblUIFontSmall.Font = new Font("", 6.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
        lblUIFontSmall.Location = new Point(263, 249);
        lblUIFontSmall.Name = "";
        lblUIFontSmall.Size = new Size(49, 16);
        lblUIFontSmall.TabIndex = 29;
        lblUIFontSmall.Text = "";
        lblBadges.Anchor = AnchorStyles.Top;
        lblBadges.Font = new Font("", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
        lblBadges.Location = new Point(3, 285);
        lblBadges.Name = "";
        lblBadges.Size = new Size(229, 21);
        lblBadges.TabIndex = 31;
        lblBadges.Text = "";
        lblBadges.TextAlign = ContentAlignment.TopRight;
        chkShowBadges.Anchor = AnchorStyles.Top;
        chkShowBadges.AutoSize = true;
        chkShowBadges.Font = new Font("", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
        chkShowBadges.Location = new Point(265, 285);
        chkShowBadges.Name = "";
        chkShowBadges.Size = new Size(203, 21);
        chkShowBadges.TabIndex = 32;
        chkShowBadges.Text = "";
        chkShowBadges.UseVisualStyleBackColor = true;
        chkMatte.Anchor = AnchorStyles.Top;
        chkMatte.AutoSize = true;
        chkMatte.Font = new Font("", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
        chkMatte.Location = new Point(265, 37);
        chkMatte.Name = "";
        chkMatte.Size = new Size(151, 21);
        chkMatte.TabIndex = 33;
        chkMatte.Text = "";
        chkMatte.UseVisualStyleBackColor = true;
        chkMatte.CheckedChanged += chkMatte_CheckedChanged;
        lblPeople.Anchor = AnchorStyles.Top;
        lblPeople.Font = new Font("", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
        lblPeople.Location = new Point(3, 335);
        lblPeople.Name = "";
        lblPeople.Size = new Size(229, 21);
        lblPeople.TabIndex = 34;
        lblPeople.Text = "";
        lblPeople.TextAlign = ContentAlignment.TopRight;
        chkFullPeopleNames.Anchor = AnchorStyles.Top;
        chkFullPeopleNames.AutoSize = true;
        chkFullPeopleNames.Font = new Font("", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
        chkFullPeopleNames.Location = new Point(265, 335);
        chkFullPeopleNames.Name = "";
        chkFullPeopleNames.Size = new Size(203, 21);
        chkFullPeopleNames.TabIndex = 35;
        chkFullPeopleNames.Text = "";
        chkFullPeopleNames.UseVisualStyleBackColor = true;
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        BackColor = Color.FromArgb(236, 236, 236);
        base.Controls.Add(chkFullPeopleNames);
        base.Controls.Add(lblPeople);
        base.Controls.Add(chkMatte);
        base.Controls.Add(chkShowBadges);
        base.Controls.Add(lblBadges);
        base.Controls.Add(lblUIFontLarge);
        base.Controls.Add(lblUIFontSmall);
        base.Controls.Add(trackUIFontSize);
        base.Controls.Add(lblLeftPaneMenuText);
        base.Controls.Add(lblTitleSizeLarge);
        base.Controls.Add(lblTitleSizeSmall);
        base.Controls.Add(trackTitleSize);
        base.Controls.Add(lblBackgroundMax);
        base.Controls.Add(lblBackgroundMin);
        base.Controls.Add(lblPhotoBackground);
        base.Controls.Add(trackBackgroundIntensity);
        base.Controls.Add(lblTitleText);
        base.Controls.Add(chkDropShadow);
        base.Controls.Add(chkOutline);
        base.Controls.Add(lblPhotoBorder);
        base.Name = "";
        base.Size = new Size(550, 395);
        base.Load += ucSettings_Appearance_Load;
        ((global::System.ComponentModel.ISupportInitialize)trackBackgroundIntensity).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)trackTitleSize).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)trackUIFontSize).EndInit();
        ResumeLayout(performLayout: false);
        PerformLayout();
    }
}
