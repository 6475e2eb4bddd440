using System.Collections.Generic;
using uCoreServices.FAL;
using uCoreServices.IO;

namespace Calretec.BusinessLogic
{
	public class GraphicManager : IGraphicManager
	{
		/// <summary>
		/// Runs the folder scan synchronously on the calling thread and returns only the files it
		/// collected; the mask is handed to the scan as its path filter.
		/// </summary>
		public List<FileInfoExt> Run( DirectoryInfoExt directory, string mask, FilesEnumerationProgress progress )
		{
			var task = new FolderScanTask();
			task.Initialize( new FolderScanTask.FolderScanState
				{
					Directory = directory,
					Path      = mask,
					Progress  = progress,
				} );

			return ((FolderScanTask)AsyncOperationBase.RunSync( task ))
				.GetOutput()
				.Files;
		}

		/// <summary>
		/// Returns the immediate result of a synchronous directory scan of the given folder.
		/// </summary>
		public List<DirectoryInfoExt> DirectoryGetSubdirectories( DirectoryInfoExt directory )
		{
			var task = new DirectoryScanTask();
			task.Initialize( new DirectoryScanTask.DirectoryHolder
			{
				Directory = directory,
			} );

			return ((DirectoryScanTask)AsyncOperationBase.RunSync( task ))
				.GetOutput()
				.Directories;
		}
	}
}
