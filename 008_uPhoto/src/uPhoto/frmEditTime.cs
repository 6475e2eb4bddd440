/*
 * Runs a dialog that changes the time of a set of photos, either by giving them all one date and
 * time or by shifting each photo by the same offset. Init must be called before the dialog is
 * shown: it works out the earliest and latest photo dates, starts both pickers at the earliest
 * date and fills the range labels. Moving the range picker recomputes the new start and end from
 * the original range. After the dialog closes with OK, the caller reads the chosen mode, times and
 * file option through the public properties.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Calretec.UI;
using uStorage.Data;

namespace uPhoto;

public class frmEditTime : FormTR, ITranslate
{
	private List<PictureFile> files;

	private DateTime baseStartDateTime;

	private DateTime baseEndDateTime;

	private DateTime newStartDateTime;

	private DateTime newEndDateTime;

	private DateTime singleDateTime;

	private System.ComponentModel.IContainer components = null;

	private Label lblDateRange;

	private Label lblDateRangeValue;

	private Label lblNewEarliest;

	private Label lblNewDateRangeValue;

	private Label lblNewDateRange;

	private Button btnDone;

	private Button btnCancel;

	private DateTimePicker dateTimePicker_To;

	private CheckBox chkModifyOriginalFiles;

	private RadioButton rbSameDate;

	private GroupBox groupBox1;

	private DateTimePicker dateTimePicker_Single;

	private Label lblNewDateAndTime;

	private RadioButton rbRelativeChange;

	private GroupBox groupBox2;

	public override void Translate()
	{
		base.Text = TR.frmEditTime.Change_time_of_selected_photos;
		lblNewDateAndTime.Text = TR.frmEditTime.New_date_and_time;
		lblDateRange.Text = TR.frmEditTime.Date_range_of_photos;
		lblNewEarliest.Text = TR.frmEditTime.New_date_and_time_of_the_earliest;
		lblNewDateRange.Text = TR.frmEditTime.New_date_range_of_photos;
		btnCancel.Text = TR.Buttons.Cancel;
		btnDone.Text = TR.Editor.Done;
		chkModifyOriginalFiles.Text = TR.frmEditTime.Modify_original_files;
	}

	/// <summary>
	/// The new date and time for the earliest photo in offset mode.
	/// </summary>
	public DateTime SelectedTimeRange => dateTimePicker_To.Value;

	public DateTime SelectedTime_Single => dateTimePicker_Single.Value;

	public bool ModeSameDate => rbSameDate.Checked;

	public bool ModifyOriginalFiles => chkModifyOriginalFiles.Checked;

	public DateTime BaseStartDateTime => baseStartDateTime;

	/// <summary>
	/// Keeps its default value until the range picker raises its first ValueChanged event.
	/// </summary>
	public DateTime NewStartDateTime => newStartDateTime;

	/// <summary>
	/// Gets the earliest and latest dates of the given files and shows that range before the user
	/// edits anything.
	/// </summary>
	public void Init(List<PictureFile> files)
	{
		this.files = files;
		PictureFile.Calculate_Dates(files, out baseStartDateTime, out baseEndDateTime);
		// Clamps to MinDate, because a DateTimePicker throws when given a Value below its MinDate.
		dateTimePicker_To.Value = ((baseStartDateTime < dateTimePicker_To.MinDate) ? dateTimePicker_To.MinDate : baseStartDateTime);
		dateTimePicker_To.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + jx.byw(-1980270654) + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
		dateTimePicker_Single.Value = ((baseStartDateTime < dateTimePicker_Single.MinDate) ? dateTimePicker_To.MinDate : baseStartDateTime);
		dateTimePicker_Single.CustomFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + jx.byw(-1980270654) + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
		UpdateDateRangeLabels();
	}

	private void UpdateDateRangeLabels()
	{
		lblDateRangeValue.Text = string.Format(jx.byw(-1980256850), baseStartDateTime.ToString(jx.byw(-1980282342)), baseEndDateTime.ToString(jx.byw(-1980282342)));
		// Old and new ranges share one format so they can be compared side by side.
		lblNewDateRangeValue.Text = string.Format(jx.byw(-1980256850), newStartDateTime.ToString(jx.byw(-1980282342)), newEndDateTime.ToString(jx.byw(-1980282342)));
	}

	private void dateTimePicker_To_ValueChanged(object sender, EventArgs e)
	{
		// Example: originals 10:00 to 18:00 and the picker set to 12:30 gives an offset of 2:30,
		// so the new range is 12:30 to 20:30.
		TimeSpan timeSpan = dateTimePicker_To.Value - baseStartDateTime;
		newStartDateTime = baseStartDateTime.Add(timeSpan);
		newEndDateTime = baseEndDateTime.Add(timeSpan);
		UpdateDateRangeLabels();
	}

	private void btnCancel_Click(object sender, EventArgs e)
	{
		base.DialogResult = DialogResult.Cancel;
		Close();
	}

	private void btnDone_Click(object sender, EventArgs e)
	{
		// The caller reads the results only after this OK result.
		base.DialogResult = DialogResult.OK;
		Close();
	}

	private void rbRelativeChange_CheckedChanged(object sender, EventArgs e)
	{
		// The two radio buttons share one container, so checking either one raises this event, and
		// only the group for the chosen mode stays enabled.
		groupBox1.Enabled = rbSameDate.Checked;
		groupBox2.Enabled = rbRelativeChange.Checked;
	}

	public frmEditTime()
	{
		InitializeComponent();
	}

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
		lblDateRange = new System.Windows.Forms.Label();
		lblDateRangeValue = new System.Windows.Forms.Label();
		lblNewEarliest = new System.Windows.Forms.Label();
		lblNewDateRangeValue = new System.Windows.Forms.Label();
		lblNewDateRange = new System.Windows.Forms.Label();
		btnDone = new System.Windows.Forms.Button();
		btnCancel = new System.Windows.Forms.Button();
		dateTimePicker_To = new System.Windows.Forms.DateTimePicker();
		chkModifyOriginalFiles = new System.Windows.Forms.CheckBox();
		rbSameDate = new System.Windows.Forms.RadioButton();
		groupBox1 = new System.Windows.Forms.GroupBox();
		rbRelativeChange = new System.Windows.Forms.RadioButton();
		groupBox2 = new System.Windows.Forms.GroupBox();
		lblNewDateAndTime = new System.Windows.Forms.Label();
		dateTimePicker_Single = new System.Windows.Forms.DateTimePicker();
		groupBox1.SuspendLayout();
		groupBox2.SuspendLayout();
		SuspendLayout();
		lblDateRange.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		lblDateRange.Location = new Point(43, 28);
		lblDateRange.Name = "Date_range_of_photos";
		lblDateRange.Size = new System.Drawing.Size(206, 24);
		lblDateRange.TabIndex = 0;
		lblDateRange.Text = "Date range of selected photos:";
		lblDateRange.TextAlign = System.Drawing.ContentAlignment.TopRight;
		lblDateRangeValue.AutoSize = true;
		lblDateRangeValue.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		lblDateRangeValue.Location = new Point(258, 28);
		lblDateRangeValue.Name = "label2";
		lblDateRangeValue.Size = new System.Drawing.Size(223, 17);
		lblDateRangeValue.TabIndex = 1;
		lblDateRangeValue.Text = "label2";
		lblNewEarliest.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		lblNewEarliest.Location = new Point(19, 67);
		lblNewEarliest.Name = "New_date_and_time_of_the_earliest";
		lblNewEarliest.Size = new System.Drawing.Size(233, 42);
		lblNewEarliest.TabIndex = 4;
		lblNewEarliest.Text = "New date and time of the earliest photo:";
		lblNewEarliest.TextAlign = System.Drawing.ContentAlignment.TopRight;
		lblNewDateRangeValue.AutoSize = true;
		lblNewDateRangeValue.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		lblNewDateRangeValue.ForeColor = Color.RoyalBlue;
		lblNewDateRangeValue.Location = new Point(258, 127);
		lblNewDateRangeValue.Name = "label4";
		lblNewDateRangeValue.Size = new System.Drawing.Size(223, 17);
		lblNewDateRangeValue.TabIndex = 7;
		lblNewDateRangeValue.Text = "label2";
		lblNewDateRange.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		lblNewDateRange.Location = new Point(9, 127);
		lblNewDateRange.Name = "New_date_range_of_photos";
		lblNewDateRange.Size = new System.Drawing.Size(240, 42);
		lblNewDateRange.TabIndex = 6;
		lblNewDateRange.Text = "New date range of selected photos:";
		lblNewDateRange.TextAlign = System.Drawing.ContentAlignment.TopRight;
		btnDone.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		btnDone.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		btnDone.Location = new Point(313, 418);
		btnDone.Name = "button1";
		btnDone.Size = new System.Drawing.Size(120, 36);
		btnDone.TabIndex = 8;
		btnDone.Text = "Done";
		btnDone.UseVisualStyleBackColor = true;
		btnDone.Click += btnDone_Click;
		btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		btnCancel.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		btnCancel.Location = new Point(465, 418);
		btnCancel.Name = "button2";
		btnCancel.Size = new System.Drawing.Size(120, 36);
		btnCancel.TabIndex = 9;
		btnCancel.Text = "Cancel";
		btnCancel.UseVisualStyleBackColor = true;
		btnCancel.Click += btnCancel_Click;
		dateTimePicker_To.CustomFormat = "";
		dateTimePicker_To.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		dateTimePicker_To.Format = DateTimePickerFormat.Custom;
		dateTimePicker_To.Location = new Point(261, 67);
		dateTimePicker_To.Name = "dateTimePicker_To";
		dateTimePicker_To.Size = new System.Drawing.Size(175, 25);
		dateTimePicker_To.TabIndex = 10;
		dateTimePicker_To.ValueChanged += dateTimePicker_To_ValueChanged;
		chkModifyOriginalFiles.AutoSize = true;
		chkModifyOriginalFiles.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		chkModifyOriginalFiles.Location = new Point(28, 375);
		chkModifyOriginalFiles.Name = "Modify_original_files";
		chkModifyOriginalFiles.Size = new System.Drawing.Size(227, 21);
		chkModifyOriginalFiles.TabIndex = 11;
		chkModifyOriginalFiles.Text = "Modify the files on the file system";
		chkModifyOriginalFiles.UseVisualStyleBackColor = true;
		rbSameDate.AutoSize = true;
		rbSameDate.Checked = true;
		rbSameDate.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
		rbSameDate.Location = new Point(28, 28);
		rbSameDate.Name = "Apply_the_new_time_to_all_of_them";
		rbSameDate.Size = new System.Drawing.Size(247, 21);
		rbSameDate.TabIndex = 12;
		rbSameDate.TabStop = true;
		rbSameDate.Text = "Apply the new time to all of them:";
		rbSameDate.UseVisualStyleBackColor = true;
		groupBox1.Controls.Add(dateTimePicker_Single);
		groupBox1.Controls.Add(lblNewDateAndTime);
		groupBox1.Location = new Point(28, 50);
		groupBox1.Name = "groupBox1";
		groupBox1.Size = new System.Drawing.Size(557, 67);
		groupBox1.TabIndex = 13;
		groupBox1.TabStop = false;
		rbRelativeChange.AutoSize = true;
		rbRelativeChange.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
		rbRelativeChange.Location = new Point(28, 138);
		rbRelativeChange.Name = "apply_relative_change";
		rbRelativeChange.Size = new System.Drawing.Size(249, 21);
		rbRelativeChange.TabIndex = 14;
		rbRelativeChange.Text = "Move individual dates with same offset";
		rbRelativeChange.UseVisualStyleBackColor = true;
		rbRelativeChange.CheckedChanged += rbRelativeChange_CheckedChanged;
		groupBox2.Controls.Add(lblDateRange);
		groupBox2.Controls.Add(lblDateRangeValue);
		groupBox2.Controls.Add(lblNewEarliest);
		groupBox2.Controls.Add(lblNewDateRange);
		groupBox2.Controls.Add(lblNewDateRangeValue);
		groupBox2.Controls.Add(dateTimePicker_To);
		groupBox2.Enabled = false;
		groupBox2.Location = new Point(28, 160);
		groupBox2.Name = "groupBox2";
		groupBox2.Size = new System.Drawing.Size(557, 176);
		groupBox2.TabIndex = 15;
		groupBox2.TabStop = false;
		lblNewDateAndTime.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		lblNewDateAndTime.Location = new Point(6, 26);
		lblNewDateAndTime.Name = "New_date_and_time";
		lblNewDateAndTime.Size = new System.Drawing.Size(243, 20);
		lblNewDateAndTime.TabIndex = 5;
		lblNewDateAndTime.Text = "New date and time for all photos:";
		lblNewDateAndTime.TextAlign = System.Drawing.ContentAlignment.TopRight;
		dateTimePicker_Single.CustomFormat = "";
		dateTimePicker_Single.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		dateTimePicker_Single.Format = DateTimePickerFormat.Custom;
		dateTimePicker_Single.Location = new Point(261, 20);
		dateTimePicker_Single.Name = "dateTimePicker_Single";
		dateTimePicker_Single.Size = new System.Drawing.Size(175, 25);
		dateTimePicker_Single.TabIndex = 11;
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(610, 471);
		base.Controls.Add(groupBox2);
		base.Controls.Add(rbRelativeChange);
		base.Controls.Add(rbSameDate);
		base.Controls.Add(groupBox1);
		base.Controls.Add(chkModifyOriginalFiles);
		base.Controls.Add(btnCancel);
		base.Controls.Add(btnDone);
		base.FormBorderStyle = FormBorderStyle.FixedSingle;
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = "frmEditTime";
		base.StartPosition = FormStartPosition.CenterScreen;
		Text = "Edit time of photos";
		groupBox1.ResumeLayout(false);
		groupBox2.ResumeLayout(false);
		groupBox2.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}
}
