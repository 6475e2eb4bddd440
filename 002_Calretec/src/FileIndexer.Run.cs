using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Calretec.BusinessLogic;
using Calretec.BusinessLogic.Commands;
using GraphicProcessor;
using uCoreServices.FAL;
using uStorage;
using uStorage.Command;
using uStorage.Data;
using static uStorage.DB;

/// <summary>
/// The indexing step of Job_Import: each collected file is read (metadata, thumbnail) and added
/// to the library, offered to the interaction, counted and put into its folder's event.
/// </summary>
internal sealed partial class FileIndexer
{
	private int processedCount;
	private int existingFilesCount;
	private long filesLimit;
	private string localStorePath;
	private bool copyFromNetwork;

	/// <summary>
	/// False when the pool has no worker thread to give; otherwise the job is switched to its
	/// importing phase with the number of files, and the import cap of the library is read.
	/// </summary>
	public bool Initialize(List<FileInfoExt> files)
	{
		ThreadPool.GetAvailableThreads(out int workers, out _);
		if (workers < 1)
		{
			return false;
		}

		// An unregistered library keeps its small cap (DistanceService.ReadStoredSize): the import
		// stops 89 files before it, as the background importer does.
		filesLimit = DistanceService.ReadStoredSize();
		using (new DBSessionRead(DBInstance))
		{
			existingFilesCount = DBInstance.Executor.GetFilesCount();
		}
		localStorePath = uCoreServices.Settings.ProjectSettings.DB.LocalPhotoStorePath ?? string.Empty;
		copyFromNetwork = uCoreServices.Settings.ProjectSettings.DB.Import_DoNotCopyFromNetworkShares != uCoreServices.Import_DoNotCopyFromNetworkShares.Skip;
		jobState.totalCount = files.Count;
		jobState.Job.StartImporting(files.Count);
		return true;
	}

	/// <summary>
	/// At most eight files are read at once. A stop or cancel of the job ends the loop before the
	/// next file; files already imported stay for the job to keep or roll back.
	/// </summary>
	public void Run(List<FileInfoExt> files, CancellationToken cancellationToken)
	{
		try
		{
			Parallel.ForEach(files, new ParallelOptions { MaxDegreeOfParallelism = 8, CancellationToken = cancellationToken }, (file, loop) =>
			{
				if (jobState.Job.HasStopRequested())
				{
					loop.Stop();
					return;
				}
				scanThrottle.Wait(cancellationToken);
				try
				{
					IndexFile(file);
				}
				finally
				{
					scanThrottle.Release();
				}
			});
		}
		catch (OperationCanceledException)
		{
		}
		jobState.Result.ImportedCount = jobState.importedFiles.Count;
		DBInstance.Executor.ResetCache();
	}

	private void IndexFile(FileInfoExt file)
	{
		if (existingFilesCount + Interlocked.Increment(ref processedCount) > filesLimit - 89L)
		{
			Interlocked.Increment(ref jobState.skippedCount);
			jobState.Result.SkippedFiles.Add(file);
			return;
		}

		if (file.StorageType == FALStorage.WPD)
		{
			IndexDeviceFile(file);
			return;
		}
		IndexReadableFile(file, file);
	}

	/// <summary>
	/// Indexes file, read by its path; original is the file the import was given (the device
	/// file that file was copied from, else file itself): skipped lists and events name it.
	/// </summary>
	private void IndexReadableFile(FileInfoExt file, FileInfoExt original)
	{
		PictureFile existing;
		using (new DBSessionRead(DBInstance))
		{
			existing = DBInstance.Executor.sCheckFileBeforeAdd(file);
		}

		PictureFile pic;
		bool existed = existing != null;
		try
		{
			pic = existing ?? DBInstance.Executor.sAddFile(file, DBToBusinessLogic.RecreateThumbnailAndMetadata(file), out existed);
		}
		catch (System.IO.IOException ex)
		{
			uCoreServices.Logger.Logger.Append(ex.ToString());
			pic = null;
		}

		if (pic == null)
		{
			Interlocked.Increment(ref jobState.failedCount);
			jobState.Result.SkippedFiles.Add(original);
			return;
		}

		// A file the interaction refuses loses its place in the library again.
		if (!jobState.Interaction.ShouldImportFile(pic, false))
		{
			Interlocked.Increment(ref jobState.skippedCount);
			jobState.Result.SkippedFiles.Add(original);
			if (!existed)
			{
				using (new DBSessionWrite(DBInstance))
				{
					DBInstance.Executor.sDeleteFileConstraint(pic);
				}
			}
			return;
		}

		if (existed && jobState.knownPictures.Contains(pic))
		{
			Interlocked.Increment(ref jobState.duplicateCount);
		}
		else
		{
			// A file the library held in its trash comes back from it.
			if (existed)
			{
				DBInstance.ExecCommand(new Trash_UndeleteFile(pic));
			}
			jobState.importedFiles.Add(pic);
			Interlocked.Increment(ref jobState.newCount);
			// A photo on a memory card, a disc or (unless the settings say no) a network share is
			// copied into the local photo store, and the library keeps the copy; so is a device file's copy.
			if (!existed && (file != original || uCoreServices.FileImporter.CheckIfNeedCopyExportedFileLocaly(file, localStorePath, copyFromNetwork, true)) && !KeepLocalCopy(pic, file))
			{
				Interlocked.Increment(ref jobState.failedCount);
				return;
			}
			if (jobState.Request.StoreEventInDB)
			{
				jobState.AddToEvent(pic, !existed, original);
			}
		}

		int done = Interlocked.Increment(ref jobState.importedCount);
		jobState.Job.ReportPictureProgress(done, pic);
	}

	/// <summary>
	/// A file on a portable device (a camera or phone read through the shell) has no path to read:
	/// it is copied off the device (CommandCopyShellItem) under its own name into a folder of its
	/// own in the temporary folder, the copy is indexed (the library keeps its copy in the local
	/// photo store under that name) and the temporary folder is removed. A failed copy counts as
	/// failed; error 0x80070141 (the iPhone's) stops the import.
	/// </summary>
	private void IndexDeviceFile(FileInfoExt file)
	{
		string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString());
		try
		{
			System.IO.Directory.CreateDirectory(folder);
			var cmd = (CommandCopyShellItem)ShellCommandBase.RunCommand(new CommandCopyShellItem
			{
				Input = new CommandCopyShellItem.InputParams { Folder = folder, Filename = file.Name, ShellItem = file.ShellItem },
			});
			if (cmd.Output.Succedeed)
			{
				IndexReadableFile(new FileInfoExt(System.IO.Path.Combine(folder, file.Name)), file);
				return;
			}
			uCoreServices.Logger.Logger.Append(file.FullName + " " + cmd.Output.Message);
			Interlocked.Increment(ref jobState.failedCount);
			jobState.Result.SkippedFiles.Add(file);
			if (cmd.Output.Error_0x80070141)
			{
				uCoreServices.FileImporter.ShowIPhoneError?.Invoke(this, EventArgs.Empty);
				jobState.Job.RequestStop();
			}
		}
		finally
		{
			try
			{
				System.IO.Directory.Delete(folder, true);
			}
			catch (Exception ex) when (ex is System.IO.IOException || ex is UnauthorizedAccessException)
			{
				uCoreServices.Logger.Logger.Append(ex.ToString());
			}
		}
	}

	/// <summary>
	/// Copies the file into the local store (FileImporter.CopyFileToLocalStore) and points the
	/// library at the copy; a file from a removable drive is remembered as a memory-card file so
	/// that the card's next import knows it. False when the copy failed.
	/// </summary>
	private bool KeepLocalCopy(PictureFile pic, FileInfoExt file)
	{
		FileInfoExt copy = uCoreServices.FileImporter.CopyFileToLocalStore(pic, file, file.Name);
		if (copy == null)
		{
			return false;
		}
		jobState.copiedFiles.Add(copy);
		using (new DBSessionWrite(DBInstance))
		{
			string oldPath = DBInstance.Executor.Pic_FullFilePath(pic).ToLower();
			FirstPath firstPath = DBInstance.Executor.EnsureFirstPath(copy.DirectoryName);
			pic.SetFromFile(copy, firstPath);
			DBInstance.Executor.ChangeConstraint(oldPath, pic);
		}

		if (file.DriveType == System.IO.DriveType.Removable)
		{
			var removable = new RemovableFile
			{
				LastWriteTime = file.LastWriteTime,
				Name = file.Name,
				PictureFileId = pic.ObjID,
				Size = file.Length,
				VolumeSerialString = file.DiskName != null && jobState.drives.TryGetValue(file.DiskName, out var drive) ? drive.Serial : file.DiskName,
			};
			jobState.removableFiles.Add(removable);
			DBInstance.ExecCommand(new AddMemoryCardFileCommand(removable));
		}
		return true;
	}
}
