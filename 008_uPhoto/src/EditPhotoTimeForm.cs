/*
 * Dialog for changing the date and time of a list of PictureFile items. It holds their current
 * earliest and latest dates, a new range and a selected date, with a shift group, a set-date group
 * and a checkbox for modifying original files. The constructor builds the controls through
 * InitializeComponent. Translate fills the caption, labels, buttons and checkbox from
 * TR.frmEditTime, TR.Buttons and TR.Editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Calretec.UI;
using uPhoto;
using uStorage.Data;

internal sealed partial class EditPhotoTimeForm : FormTR, ITranslate
{
	private List<PictureFile> pictures;
	private DateTime earliestDate;
	private DateTime latestDate;
	private DateTime newEarliestDate;
	private DateTime newLatestDate;
	private DateTime selectedDate;
	private IContainer components;
	private Label labelDateRange;
	private Label labelCurrentRange;
	private Label labelNewEarliest;
	private Label labelNewRange;
	private Label labelNewDateRange;
	private Button buttonDone;
	private Button buttonCancel;
	private DateTimePicker pickerEarliest;
	private CheckBox checkModifyOriginals;
	private RadioButton radioShift;
	private GroupBox groupShift;
	private DateTimePicker pickerNewDate;
	private Label labelNewDate;
	private RadioButton radioSetDate;
	private GroupBox groupSetDate;

	public EditPhotoTimeForm()
	{
		InitializeComponent();
	}

	public override void Translate()
	{
		this.Text = TR.frmEditTime.Change_time_of_selected_photos;
		this.labelNewDate.Text = TR.frmEditTime.New_date_and_time;
		this.labelDateRange.Text = TR.frmEditTime.Date_range_of_photos;
		this.labelNewEarliest.Text = TR.frmEditTime.New_date_and_time_of_the_earliest;
		this.labelNewDateRange.Text = TR.frmEditTime.New_date_range_of_photos;
		this.buttonCancel.Text = TR.Buttons.Cancel;
		this.buttonDone.Text = TR.Editor.Done;
		this.checkModifyOriginals.Text = TR.frmEditTime.Modify_original_files;
	}

	/// <summary>
	/// The designer container is released only on explicit disposal and only if it was created; the
	/// base form is disposed in either case.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}
}
