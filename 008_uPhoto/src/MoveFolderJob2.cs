/*
 * Background job that moves one folder on disk into another, then records the move in the
 * database. It holds a filesystem write lock while it resolves both paths from the tree nodes. It
 * stops quietly if either folder is missing, and on a failed move it logs, beeps and shows a
 * message without touching the database. Only after success does it mark the pair linked and raise
 * Changed.
 */
using System;
using System.IO;
using System.Media;
using System.Windows;
using System.Windows.Forms;
using uCoreServices;
using uCoreServices.FAL;
using uCoreServices.IO;
using uCoreServices.Jobs;
using uCoreServices.Logger;
using uPhoto;
using uStorage;
using uStorage.Command;
using static uStorage.DB;
using uStorage.Data;

internal sealed class MoveFolderJob2 : Job
{
	internal FolderPairState sourceNode;

	public override string ClassName()
	{
		return StringLookup.ect(1614617803);
	}

	protected override string WaitingName
	{
		get
		{
			return TR.Jobs.MoveFolder;
		}
	}

	protected override void Execute()
	{
		DirectoryInfoExt source;
		base.JobSize = 1;
		FilesystemWrite writeLock = new FilesystemWrite(StringLookup.ect(1614617820));
		try
		{
			source = new DirectoryInfoExt((((TreeNodeDB)sourceNode.SourceFolder).Object as FirstPath).Path);
			DirectoryInfoExt target = new DirectoryInfoExt((((TreeNodeDB)sourceNode.TargetFolder).Object as FirstPath).Path);
			if (!source.Exists)
			{
				return;
			}
			if (!target.Exists)
			{
				return;
			}
			try
			{
				// The destination is the target folder plus the source folder's own name, so
				// moving C:\A\Trip into C:\B gives C:\B\Trip.
				FileSystem.DirectoryMove(source.FullName, FileSystem.PathCombine(target.FullName, source.Name));
			}
			catch (Exception ex)
			{
				Logger.Append(StringLookup.ect(1614617826) + ex.ToString());
				SystemSounds.Beep.Play();
				System.Windows.MessageBox.Show(string.Format(TR.Jobs.FailedToMove, source.FullName, target.FullName), BasicConstant.ProductName, MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return;
			}
			DBInstance.ExecCommand(new VirtualFolderNode_MoveFolder(sourceNode.SourceFolder, sourceNode.TargetFolder));
		}
		finally
		{
			((IDisposable)writeLock)?.Dispose();
		}
		sourceNode.IsLinked = true;
		sourceNode.Changed.Invoke(this, sourceNode);
	}
}
