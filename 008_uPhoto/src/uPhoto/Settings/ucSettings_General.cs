/*
 * Loads one ProjectSettings object into checkboxes, a date-format drop-down and a face-proposal
 * track bar, then writes the control states back into that same object. Init must run before
 * Finit, because Finit writes into the object Init stored in moSettings and reads the drop-down
 * selection Init sets up. Translate replaces the control captions with strings from TR. Moving the
 * track bar raises OnFaceProposalChange with the new level right away, separately from the save
 * that Finit does.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using uCoreServices;
using uPhoto;
using Calretec.Models;
using Calretec.UI.Keywords;
using Calretec.UI;
using uStorage;

namespace uPhoto.Settings
{
    public class ucSettings_General : ucSettings_Base, ITranslate
    {

        #region Events

        /// <summary>
        /// Raised with the track bar's new value, which the designer limits to the range -4 to 4.
        /// </summary>
        public event EventHandler<int> OnFaceProposalChange;

        #endregion

        #region Fields

        private List<LastMonths_Base> mLast;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label_Sources;
        private System.Windows.Forms.CheckBox checkBox_ShowDuplicate;
        private System.Windows.Forms.CheckBox checkBox_ShowAmount;
        /// <summary>
        /// Despite the name, this is a Panel drawn as a 604 by 1 pixel dim gray separator line
        /// above the auto-update checkbox.
        /// </summary>
        private System.Windows.Forms.Panel label12;
        private System.Windows.Forms.CheckBox checkBox_AutoUpdate;
        private System.Windows.Forms.Label label_KeywordSuggestion;
        private System.Windows.Forms.CheckBox checkBox_Suggestions;
        private System.Windows.Forms.CheckBox checkBox_WEBFolderEnabled;
        private System.Windows.Forms.Label label_FaceSettings;
        private System.Windows.Forms.CheckBox checkBox_FACE;
        private System.Windows.Forms.CheckBox checkBox_ShowMediaTypes;
        private System.Windows.Forms.Label labelTakenFormat;
        private System.Windows.Forms.ComboBox comboBar_TakenFormat;
        private System.Windows.Forms.CheckBox checkBoxWritePersonName;
        private System.Windows.Forms.Label labelMoreAccuracy;
        private System.Windows.Forms.Label labelMoreProposals;
        private System.Windows.Forms.TrackBar trackBarPropLevel;
        private System.Windows.Forms.Label label_PROPOSALS;
        private System.Windows.Forms.CheckBox checkBoxTimeline;

        #endregion

        #region Constructor

        internal ucSettings_General()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent, since the track bar only exists once that has
            // run.
            this.trackBarPropLevel.ValueChanged += TrackBar_PROPLEVEL_ValueChanged;
        }

        #endregion

        #region ITranslate

        /// <summary>
        /// Only sets captions, so it can be called again whenever the language changes without
        /// touching any checked state.
        /// </summary>
        public override void Translate()
        {
            this.label_Sources.Text = TR.Settings.Sources;
            this.checkBox_ShowDuplicate.Text = TR.Settings.Show_duplicates_if_exists;
            this.checkBox_ShowAmount.Text = TR.Settings.Show_item_counts;
            this.checkBox_AutoUpdate.Text = TR.Settings.Check_for_Calretec_updates_automatically;
            this.checkBox_WEBFolderEnabled.Text = TR.Settings.Show_WEB_section;
            this.checkBox_Suggestions.Text = TR.Settings.Show_Suggestions;
            this.label_KeywordSuggestion.Text = TR.Settings.Keywords__;
            this.checkBox_FACE.Text = TR.Settings.Start_facial;
            this.label_FaceSettings.Text = TR.Settings.Faces;
            this.checkBox_ShowMediaTypes.Text = TR.Tree.Show_Media_Types;
            this.labelTakenFormat.Text = TR.InfoPanel.Date_Taken_Format;
            this.checkBoxWritePersonName.Text = TR.Settings.Write_a_person_name;
            this.labelMoreProposals.Text = TR.Settings.More_Proposals;
            this.labelMoreAccuracy.Text = TR.Settings.More_Accuracy;
            this.label_PROPOSALS.Text = TR.Settings.Face_Recognition_Proposals;
            this.checkBoxTimeline.Text = TR.Tree.Show_Timeline;
        }

        #endregion

        #region Init

        public override void Init(ProjectSettings settings, ProjectSettings settings2,
            ApplicationModel model)
        {
            // Finit writes back into this same object, so changes stay in memory until the caller
            // persists them.
            moSettings = settings;

            //Compute the last 1 month, 3 months, 6 months, and 12 months:
            this.mLast = new List<LastMonths_Base>
            {
                new LastMonths_1(),
                new LastMonths_3(),
                new LastMonths_6(),
                new LastMonths_12()
            };

            this.checkBox_ShowDuplicate.Checked = moSettings.TreePanel.ShowNode_Duplicates;
            this.checkBox_ShowAmount.Checked = moSettings.TreePanel.Show_Numbers;
            this.checkBox_WEBFolderEnabled.Checked =
                moSettings.TreePanel.ShowNode_WEB;
            this.checkBox_AutoUpdate.Checked = moSettings.DB.AutomaticUpdates;
            // The stored flag is negative, so a true DontAutoStartFacial shows as an unchecked
            // box; Finit inverts it back.
            this.checkBox_FACE.Checked = !moSettings.ImageProcessing.DontAutoStartFacial;
            this.checkBox_ShowMediaTypes.Checked = moSettings.TreePanel.ShowMediaTypes;
            this.checkBoxTimeline.Checked = moSettings.TreePanel.ShowTimeline;
            this.checkBoxWritePersonName.Checked = moSettings.ImageProcessing.AddPersonNameToKeywords;
            checkBoxWritePersonName_CheckedChanged(null, null);
            this.checkBox_Suggestions.Checked = !settings.Keywords.HideSuggestions;

            // Selection works by object reference, so the drop-down's selected item must be one of
            // these instances, not a new one with the same Format.
            List<DateFormatValue> source = new List<DateFormatValue>()
            {
                new DateFormatValue(){Format = "dd.MM.yyyy HH:mm"},
                new DateFormatValue(){Format = "dd.MM.yyyy"},
                new DateFormatValue(){Format = "MM/dd/yyyy hh:mm:ss tt"},
                new DateFormatValue(){Format = "MM/dd/yyyy"},
            };

            this.comboBar_TakenFormat.Items.Clear();
            this.comboBar_TakenFormat.Items.AddRange(source.ToArray());
            // Exact string match. A null or unknown stored format such as "yyyy-MM-dd" selects the
            // first entry, and Finit then saves "dd.MM.yyyy HH:mm" in its place.
            if (settings.InfoPanel.DateFormat == "dd.MM.yyyy HH:mm")
                this.comboBar_TakenFormat.SelectedItem = source[0];
            else if (settings.InfoPanel.DateFormat == "dd.MM.yyyy")
                this.comboBar_TakenFormat.SelectedItem = source[1];
            else if (settings.InfoPanel.DateFormat == "MM/dd/yyyy hh:mm:ss tt")
                this.comboBar_TakenFormat.SelectedItem = source[2];
            else if (settings.InfoPanel.DateFormat == "MM/dd/yyyy")
                this.comboBar_TakenFormat.SelectedItem = source[3];
            else
                this.comboBar_TakenFormat.SelectedItem = source[0];
            // TrackBar throws ArgumentOutOfRangeException for a stored level outside -4..4. If the
            // value differs from the current one, ValueChanged fires and OnFaceProposalChange is
            // raised during Init.
            this.trackBarPropLevel.Value = moSettings.ImageProcessing.ProposalsLevel;
        }

        #endregion

        #region Finit

        public override void Finit()
        {
            moSettings.TreePanel.Show_Numbers = checkBox_ShowAmount.Checked;
            moSettings.TreePanel.ShowNode_Duplicates = checkBox_ShowDuplicate.Checked;
            moSettings.TreePanel.ShowNode_WEB = checkBox_WEBFolderEnabled.Checked;
            moSettings.TreePanel.ShowMediaTypes = checkBox_ShowMediaTypes.Checked;
            moSettings.TreePanel.ShowTimeline = checkBoxTimeline.Checked;
            moSettings.DB.AutomaticUpdates = checkBox_AutoUpdate.Checked;
            // Inverted back to the stored negative flag: checked becomes false.
            moSettings.ImageProcessing.DontAutoStartFacial = !checkBox_FACE.Checked;
            moSettings.Keywords.HideSuggestions = !checkBox_Suggestions.Checked;
            // Init always selects an entry and the list is a DropDownList, so after Init this cast
            // gives a DateFormatValue.
            moSettings.InfoPanel.DateFormat = (comboBar_TakenFormat.SelectedItem as DateFormatValue).Format;
            moSettings.ImageProcessing.AddPersonNameToKeywords = checkBoxWritePersonName.Checked;
            moSettings.ImageProcessing.ProposalsLevel = trackBarPropLevel.Value;
        }

        #endregion

        private void checkBoxWritePersonName_CheckedChanged(object sender, EventArgs e)
        {

        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from a finalizer.
            if ((disposing) && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Designer Code

        /// <summary>
        /// BeginInit and EndInit around the track bar let its Minimum, Maximum and other properties
        /// be set in any order without range checks in between.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBox_Suggestions = new System.Windows.Forms.CheckBox();
            this.label_KeywordSuggestion = new System.Windows.Forms.Label();
            this.checkBox_AutoUpdate = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Panel();
            this.checkBox_ShowAmount = new System.Windows.Forms.CheckBox();
            this.checkBox_ShowDuplicate = new System.Windows.Forms.CheckBox();
            this.label_Sources = new System.Windows.Forms.Label();
            this.checkBox_WEBFolderEnabled = new System.Windows.Forms.CheckBox();
            this.label_FaceSettings = new System.Windows.Forms.Label();
            this.checkBox_FACE = new System.Windows.Forms.CheckBox();
            this.checkBox_ShowMediaTypes = new System.Windows.Forms.CheckBox();
            this.labelTakenFormat = new System.Windows.Forms.Label();
            this.comboBar_TakenFormat = new System.Windows.Forms.ComboBox();
            this.checkBoxWritePersonName = new System.Windows.Forms.CheckBox();
            this.labelMoreAccuracy = new System.Windows.Forms.Label();
            this.labelMoreProposals = new System.Windows.Forms.Label();
            this.trackBarPropLevel = new System.Windows.Forms.TrackBar();
            this.label_PROPOSALS = new System.Windows.Forms.Label();
            this.checkBoxTimeline = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPropLevel)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBox_Suggestions
            // 
            this.checkBox_Suggestions.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.checkBox_Suggestions.AutoSize = true;
            this.checkBox_Suggestions.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.checkBox_Suggestions.Location = new System.Drawing.Point(233, 223);
            this.checkBox_Suggestions.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.checkBox_Suggestions.Name = "checkBox_Suggestions";
            this.checkBox_Suggestions.Size = new System.Drawing.Size(128, 21);
            this.checkBox_Suggestions.TabIndex = 12;
            this.checkBox_Suggestions.Text = "Show Suggestions";
            this.checkBox_Suggestions.UseVisualStyleBackColor = true;
            // 
            // label_KeywordSuggestion
            // 
            this.label_KeywordSuggestion.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label_KeywordSuggestion.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.label_KeywordSuggestion.Location = new System.Drawing.Point(70, 222);
            this.label_KeywordSuggestion.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_KeywordSuggestion.Name = "label_KeywordSuggestion";
            this.label_KeywordSuggestion.Size = new System.Drawing.Size(142, 25);
            this.label_KeywordSuggestion.TabIndex = 11;
            this.label_KeywordSuggestion.Text = "Keywords:";
            this.label_KeywordSuggestion.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // checkBox_AutoUpdate
            // 
            this.checkBox_AutoUpdate.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.checkBox_AutoUpdate.AutoSize = true;
            this.checkBox_AutoUpdate.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.checkBox_AutoUpdate.Location = new System.Drawing.Point(22, 485);
            this.checkBox_AutoUpdate.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.checkBox_AutoUpdate.Name = "checkBox_AutoUpdate";
            this.checkBox_AutoUpdate.Size = new System.Drawing.Size(282, 21);
            this.checkBox_AutoUpdate.TabIndex = 10;
            this.checkBox_AutoUpdate.Text = "Check for Calretec updates automatically.";
            this.checkBox_AutoUpdate.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.label12.BackColor = System.Drawing.Color.DimGray;
            this.label12.Location = new System.Drawing.Point(22, 475);
            this.label12.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(604, 1);
            this.label12.TabIndex = 9;
            // 
            // checkBox_ShowAmount
            // 
            this.checkBox_ShowAmount.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.checkBox_ShowAmount.AutoSize = true;
            this.checkBox_ShowAmount.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.checkBox_ShowAmount.Location = new System.Drawing.Point(233, 8);
            this.checkBox_ShowAmount.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.checkBox_ShowAmount.Name = "checkBox_ShowAmount";
            this.checkBox_ShowAmount.Size = new System.Drawing.Size(129, 21);
            this.checkBox_ShowAmount.TabIndex = 6;
            this.checkBox_ShowAmount.Text = "Show item counts";
            this.checkBox_ShowAmount.UseVisualStyleBackColor = true;
            // 
            // checkBox_ShowDuplicate
            // 
            this.checkBox_ShowDuplicate.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.checkBox_ShowDuplicate.AutoSize = true;
            this.checkBox_ShowDuplicate.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.checkBox_ShowDuplicate.Location = new System.Drawing.Point(233, 39);
            this.checkBox_ShowDuplicate.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.checkBox_ShowDuplicate.Name = "checkBox_ShowDuplicate";
            this.checkBox_ShowDuplicate.Size = new System.Drawing.Size(122, 21);
            this.checkBox_ShowDuplicate.TabIndex = 5;
            this.checkBox_ShowDuplicate.Text = "Show Duplicates";
            this.checkBox_ShowDuplicate.UseVisualStyleBackColor = true;
            // 
            // label_Sources
            // 
            this.label_Sources.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label_Sources.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.label_Sources.Location = new System.Drawing.Point(70, 8);
            this.label_Sources.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_Sources.Name = "label_Sources";
            this.label_Sources.Size = new System.Drawing.Size(142, 51);
            this.label_Sources.TabIndex = 0;
            this.label_Sources.Text = "Sources:";
            this.label_Sources.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // checkBox_WEBFolderEnabled
            // 
            this.checkBox_WEBFolderEnabled.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.checkBox_WEBFolderEnabled.AutoSize = true;
            this.checkBox_WEBFolderEnabled.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.checkBox_WEBFolderEnabled.Location = new System.Drawing.Point(233, 101);
            this.checkBox_WEBFolderEnabled.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.checkBox_WEBFolderEnabled.Name = "checkBox_WEBFolderEnabled";
            this.checkBox_WEBFolderEnabled.Size = new System.Drawing.Size(88, 21);
            this.checkBox_WEBFolderEnabled.TabIndex = 13;
            this.checkBox_WEBFolderEnabled.Text = "Show WEB";
            this.checkBox_WEBFolderEnabled.UseVisualStyleBackColor = true;
            // 
            // label_FaceSettings
            // 
            this.label_FaceSettings.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label_FaceSettings.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.label_FaceSettings.Location = new System.Drawing.Point(70, 262);
            this.label_FaceSettings.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_FaceSettings.Name = "label_FaceSettings";
            this.label_FaceSettings.Size = new System.Drawing.Size(142, 25);
            this.label_FaceSettings.TabIndex = 14;
            this.label_FaceSettings.Text = "Faces:";
            this.label_FaceSettings.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // checkBox_FACE
            // 
            this.checkBox_FACE.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.checkBox_FACE.AutoSize = true;
            this.checkBox_FACE.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.checkBox_FACE.Location = new System.Drawing.Point(233, 263);
            this.checkBox_FACE.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.checkBox_FACE.Name = "checkBox_FACE";
            this.checkBox_FACE.Size = new System.Drawing.Size(297, 21);
            this.checkBox_FACE.TabIndex = 15;
            this.checkBox_FACE.Text = "Automatically start Facial Recognition procedure.";
            this.checkBox_FACE.UseVisualStyleBackColor = true;
            // 
            // checkBox_ShowMediaTypes
            // 
            this.checkBox_ShowMediaTypes.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.checkBox_ShowMediaTypes.AutoSize = true;
            this.checkBox_ShowMediaTypes.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.checkBox_ShowMediaTypes.Location = new System.Drawing.Point(233, 70);
            this.checkBox_ShowMediaTypes.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.checkBox_ShowMediaTypes.Name = "checkBox_ShowMediaTypes";
            this.checkBox_ShowMediaTypes.Size = new System.Drawing.Size(136, 21);
            this.checkBox_ShowMediaTypes.TabIndex = 17;
            this.checkBox_ShowMediaTypes.Text = "Show Media Types";
            this.checkBox_ShowMediaTypes.UseVisualStyleBackColor = true;
            // 
            // labelTakenFormat
            // 
            this.labelTakenFormat.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelTakenFormat.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.labelTakenFormat.Location = new System.Drawing.Point(7, 179);
            this.labelTakenFormat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelTakenFormat.Name = "labelTakenFormat";
            this.labelTakenFormat.Size = new System.Drawing.Size(205, 46);
            this.labelTakenFormat.TabIndex = 19;
            this.labelTakenFormat.Text = "Date “Taken Date” Format:";
            this.labelTakenFormat.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBar_TakenFormat
            // 
            this.comboBar_TakenFormat.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.comboBar_TakenFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBar_TakenFormat.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.comboBar_TakenFormat.FormattingEnabled = true;
            this.comboBar_TakenFormat.Location = new System.Drawing.Point(233, 176);
            this.comboBar_TakenFormat.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.comboBar_TakenFormat.Name = "comboBar_TakenFormat";
            this.comboBar_TakenFormat.Size = new System.Drawing.Size(262, 25);
            this.comboBar_TakenFormat.TabIndex = 41;
            // 
            // checkBoxWritePersonName
            // 
            this.checkBoxWritePersonName.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.checkBoxWritePersonName.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.checkBoxWritePersonName.Location = new System.Drawing.Point(233, 295);
            this.checkBoxWritePersonName.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.checkBoxWritePersonName.Name = "checkBoxWritePersonName";
            this.checkBoxWritePersonName.Size = new System.Drawing.Size(393, 68);
            this.checkBoxWritePersonName.TabIndex = 43;
            this.checkBoxWritePersonName.Text = "Write a person name to keywords if needed. When disabled person names only write " +
    "to PERSON metadata.";
            this.checkBoxWritePersonName.UseVisualStyleBackColor = true;
            // 
            // labelMoreAccuracy
            // 
            this.labelMoreAccuracy.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelMoreAccuracy.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.labelMoreAccuracy.Location = new System.Drawing.Point(407, 430);
            this.labelMoreAccuracy.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelMoreAccuracy.Name = "labelMoreAccuracy";
            this.labelMoreAccuracy.Size = new System.Drawing.Size(168, 17);
            this.labelMoreAccuracy.TabIndex = 46;
            this.labelMoreAccuracy.Text = "More Accurate Proposals";
            this.labelMoreAccuracy.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelMoreProposals
            // 
            this.labelMoreProposals.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelMoreProposals.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.labelMoreProposals.Location = new System.Drawing.Point(240, 430);
            this.labelMoreProposals.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelMoreProposals.Name = "labelMoreProposals";
            this.labelMoreProposals.Size = new System.Drawing.Size(170, 18);
            this.labelMoreProposals.TabIndex = 45;
            this.labelMoreProposals.Text = "More Proposals";
            // 
            // trackBarPropLevel
            // 
            this.trackBarPropLevel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.trackBarPropLevel.AutoSize = false;
            this.trackBarPropLevel.Location = new System.Drawing.Point(240, 391);
            this.trackBarPropLevel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.trackBarPropLevel.Maximum = 4;
            this.trackBarPropLevel.Minimum = -4;
            this.trackBarPropLevel.Name = "trackBarPropLevel";
            this.trackBarPropLevel.Size = new System.Drawing.Size(351, 36);
            this.trackBarPropLevel.TabIndex = 44;
            // 
            // label_PROPOSALS
            // 
            this.label_PROPOSALS.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label_PROPOSALS.AutoSize = true;
            this.label_PROPOSALS.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.label_PROPOSALS.Location = new System.Drawing.Point(233, 367);
            this.label_PROPOSALS.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_PROPOSALS.Name = "label_PROPOSALS";
            this.label_PROPOSALS.Size = new System.Drawing.Size(169, 17);
            this.label_PROPOSALS.TabIndex = 47;
            this.label_PROPOSALS.Text = "Face Recognition Proposals";
            // 
            // checkBoxTimeline
            // 
            this.checkBoxTimeline.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.checkBoxTimeline.AutoSize = true;
            this.checkBoxTimeline.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.checkBoxTimeline.Location = new System.Drawing.Point(233, 132);
            this.checkBoxTimeline.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.checkBoxTimeline.Name = "checkBoxTimeline";
            this.checkBoxTimeline.Size = new System.Drawing.Size(110, 21);
            this.checkBoxTimeline.TabIndex = 48;
            this.checkBoxTimeline.Text = "Show Timeline";
            this.checkBoxTimeline.UseVisualStyleBackColor = true;
            // 
            // ucSettings_General
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
            this.Controls.Add(this.checkBoxTimeline);
            this.Controls.Add(this.label_PROPOSALS);
            this.Controls.Add(this.labelMoreAccuracy);
            this.Controls.Add(this.labelMoreProposals);
            this.Controls.Add(this.trackBarPropLevel);
            this.Controls.Add(this.checkBoxWritePersonName);
            this.Controls.Add(this.comboBar_TakenFormat);
            this.Controls.Add(this.labelTakenFormat);
            this.Controls.Add(this.checkBox_ShowMediaTypes);
            this.Controls.Add(this.checkBox_FACE);
            this.Controls.Add(this.label_FaceSettings);
            this.Controls.Add(this.checkBox_WEBFolderEnabled);
            this.Controls.Add(this.checkBox_Suggestions);
            this.Controls.Add(this.label_KeywordSuggestion);
            this.Controls.Add(this.checkBox_AutoUpdate);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.checkBox_ShowAmount);
            this.Controls.Add(this.checkBox_ShowDuplicate);
            this.Controls.Add(this.label_Sources);
            this.Margin = new System.Windows.Forms.Padding(5, 3, 5, 3);
            this.Name = "ucSettings_General";
            this.Size = new System.Drawing.Size(642, 516);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPropLevel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Forwards the track bar's new value to listeners while the page is still open, before
        /// Finit saves it.
        /// </summary>
        private void TrackBar_PROPLEVEL_ValueChanged(object sender, EventArgs e)
        {
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot cause a null invocation.
            var h = OnFaceProposalChange;
            if (h == null)
                return;

            h(sender, trackBarPropLevel.Value);
        }
    }
}
