using uCoreServices;
using uStorage;

namespace Calretec.UI
{
	public class LibraryBackupModel
	{
		internal Settings_LibraryBackup Settings;

		/// <summary>
		/// This is the path of the library database that the backup applies to.
		/// </summary>
		internal string DatabaseFile;

		/// <summary>
		/// The folder the backup is written to, as chosen in the view.
		/// </summary>
		internal string Path;
	}
}
