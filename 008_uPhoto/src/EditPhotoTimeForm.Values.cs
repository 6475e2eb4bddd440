using System;
using System.Collections.Generic;
using System.Windows.Forms;
using uStorage.Data;

// The half of EditPhotoTimeForm that Action_EditTime (ActionHandlers) calls: the photos come in,
// the shift or the new date goes out. The form has no time-zone control, so it sets no zone.
partial class EditPhotoTimeForm
{
	/// <summary>The photos whose date is edited; both pickers start at the earliest of them.</summary>
	public void SetSource(List<PictureFile> files)
	{
		pictures = files;
		PictureFile.Calculate_Dates(files, out earliestDate, out latestDate);
		labelCurrentRange.Text = string.Format(jx.byw(-1980256850), earliestDate.ToString(jx.byw(-1980282342)), latestDate.ToString(jx.byw(-1980282342)));
		// A photo with no usable date lies below the pickers' MinDate, which a picker refuses.
		pickerEarliest.Value = earliestDate < pickerEarliest.MinDate ? pickerEarliest.MinDate : earliestDate;
		pickerNewDate.Value = pickerEarliest.Value;
		radioShift.Checked = true;
		buttonDone.DialogResult = DialogResult.OK;
	}

	/// <summary>True when the photos are shifted (keeping their gaps), false when all get one date.</summary>
	public bool IsRelative() => radioShift.Checked;

	/// <summary>The shift of the earliest photo, or the new date counted from DateTime.MinValue.</summary>
	public TimeSpan GetTimeSpan() => IsRelative() ? pickerEarliest.Value - earliestDate : pickerNewDate.Value - DateTime.MinValue;

	public TimeSpan GetTimeZoneOffset() => TimeSpan.Zero;

	public bool GetSetTimeZone() => false;

	public bool GetSetOriginalFileDate() => checkModifyOriginals.Checked;
}
