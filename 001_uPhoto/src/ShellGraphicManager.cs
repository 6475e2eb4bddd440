/*
 * Answers FAL file and folder listing requests by wrapping each in a shell-read graphic command,
 * passing it to GraficCmdManager.PutUICMD and returning the command's output list; Program
 * installs an instance as FAL.GraphicManager at startup.
 */
using System;
using System.Collections.Generic;
using GraphicProcessor;
using uCoreServices;
using uCoreServices.FAL;
using uCoreServices.IO;

public sealed class ShellGraphicManager : uCoreServices.FAL.IGraphicManager
{
	public List<uCoreServices.FAL.FileInfoExt> Run(uCoreServices.FAL.DirectoryInfoExt directory, string mask, uCoreServices.IO.FilesEnumerationProgress progress)
	{
		GraphicCmd_ReadShellItems cmd = new GraphicCmd_ReadShellItems();
		cmd.Input = new GraphicCmd_ReadShellItems.InputParams()
		{
			Directory = directory,
			Mask = mask,
			Progress = progress
		};

		GraficCmdManager.PutUICMD(cmd);

		// Output is read as soon as PutUICMD returns, so this relies on that call having filled it
		// by then.
		return cmd.Output.List;
	}

	public List<uCoreServices.FAL.DirectoryInfoExt> DirectoryGetSubdirectories(uCoreServices.FAL.DirectoryInfoExt directory)
	{
		GraphicCmd_ReadShellFolders cmd = new GraphicCmd_ReadShellFolders();
		cmd.Input = new GraphicCmd_ReadShellFolders.InputParams()
		{
			Directory = directory,
		};

		GraficCmdManager.PutUICMD(cmd);

		return cmd.Output.List;
	}
}
