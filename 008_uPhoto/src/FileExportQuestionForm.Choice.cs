partial class FileExportQuestionForm
{
	/// <summary>
	/// What to do with a file that already exists at the export target, one value per button of
	/// the dialog.
	/// </summary>
	public enum FileExportChoice
	{
		Replace,
		Skip,
		KeepBoth,
		Cancel
	}
}
