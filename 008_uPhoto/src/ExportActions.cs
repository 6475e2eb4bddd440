sealed partial class ExportActions
{
	internal static void Action_ExportToDisc()
	{
		// Delegates to ExportFiles with the flag set to false.
		ExportFiles(false);
	}
}
