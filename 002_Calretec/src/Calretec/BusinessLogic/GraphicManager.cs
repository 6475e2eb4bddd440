/*
 * Wraps two shell commands behind IGraphicManager. Each method fills a command's Input, runs it
 * through ShellCommandBase.RunCommand and returns the List from the result's Output: one lists
 * files matching a mask, the other lists subdirectories.
 */
using System.Collections.Generic;
using Calretec.BusinessLogic.Commands;
using GraphicProcessor;
using uCoreServices.FAL;
using uCoreServices.IO;

namespace Calretec.BusinessLogic
{
	public class GraphicManager : IGraphicManager
	{
		public List<FileInfoExt> Run( DirectoryInfoExt directory, string mask, FilesEnumerationProgress progress )
		{
			var task = new CommandReadShellItems();
			task.Input = new CommandReadShellItems.InputParams
				{
					Directory = directory,
					Mask      = mask,
					Progress  = progress,
				};

			return ((CommandReadShellItems)ShellCommandBase.RunCommand( task ))
				.Output
				.List;
		}

		public List<DirectoryInfoExt> DirectoryGetSubdirectories( DirectoryInfoExt directory )
		{
			var task = new CommandReadShellFolders();
			task.Input = new CommandReadShellFolders.InputParams
			{
				Directory = directory,
			};

			return ((CommandReadShellFolders)ShellCommandBase.RunCommand( task ))
				.Output
				.List;
		}
	}
}
