/*
 * Input and output settings for one import run: the root folder, its listed entries, an optional
 * removable drive, event name, split option and flags. The result lists start empty so readers
 * need no null check, and StoreEventInDB defaults to true.
 */
using System.Collections.Generic;
using uCoreServices.FAL;

namespace uCoreServices
{
	public class ImportParams
	{
		public string RootImportFolderPath;

		public List<FileSystemInfoExt> ElementsInDirectory;
        public DriveInfoExt RemovableDrive;

		/// <summary>
		/// Returned by ImportController
		/// </summary>
		public List<object> OUT_ImportedEvents = new List<object>();
		public List<FileInfoExt> OUT_SkippedFiles = new List<FileInfoExt>();

		public string EventName;

		public ImportProperty.SplitImportProperty Split;

		public bool HasNoUI;

        public bool StoreEventInDB = true;
	}
}
