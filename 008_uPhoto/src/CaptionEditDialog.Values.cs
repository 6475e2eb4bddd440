// The values CaptionEditDialog hands to Action_EditCaption (ActionHandlers): a field is written
// only when its box is checked; the caption box is the title.
partial class CaptionEditDialog
{
    public bool IsTitleChecked() => changeCaptionCheckBox.Checked;

    public bool IsDescriptionChecked() => changeDescriptionCheckBox.Checked;

    public string GetTitle() => captionTextBox.Text;

    public string GetDescription() => descriptionTextBox.Text;
}
