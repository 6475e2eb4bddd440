/*
 * Runs import tasks one at a time through a dataflow pipeline. Enqueue posts a task into
 * InputBuffer, a single-threaded TransformBlock imports its files via _runTask and _doImport, and
 * an ActionBlock adds it to Completed and fires its handler. Stop clears the running flag, which
 * ends the current task's file loop early, and drains tasks still waiting in the buffer; Start
 * only sets the flag again. GlobalAbort is static, so setting it breaks the file loop in every
 * scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using uCoreServices;
using uStorage;
using Calretec.UI.Jobs;

namespace Calretec.BusinessLogic.FileImporter;


public class ImportScopeMini
{
	/// <summary>
	/// Volatile so that a value set on another thread is seen by the import loop running on the
	/// pipeline thread.
	/// </summary>
	public static volatile bool GlobalAbort = false;


	/// <summary>
	/// Grows by one for each finished task until RemoveCompleted takes that task out.
	/// </summary>
	public readonly List<ImportTaskMini> Completed = new List<ImportTaskMini>();
	public readonly BufferBlock<ImportTaskMini> InputBuffer = new BufferBlock<ImportTaskMini>();

	/// <summary>
	/// Not reset when a task ends, so after Stop every later task stops before its first file until
	/// Start is called.
	/// </summary>
	bool IsRunning = true;


	/// <summary>
	/// Set by _runTask and cleared by _onTaskCompleted.
	/// </summary>
	public ImportTaskMini RunningTask;



	public ImportScopeMini()
	{
		// A parallelism of one keeps imports sequential, so RunningTask names at most one task.
		// A capacity of one leaves waiting tasks in InputBuffer, where Stop can drain them.
		ExecutionDataflowBlockOptions opt1 = new ExecutionDataflowBlockOptions { MaxDegreeOfParallelism = 1, BoundedCapacity = 1 };
		var transformBlock = new TransformBlock<ImportTaskMini, ImportTaskMini>(x => _runTask(x), opt1);
		var actionBlock = new ActionBlock<ImportTaskMini>(x => _onTaskCompleted(x));

		var opt2 = new DataflowLinkOptions { PropagateCompletion = true };

		// With PropagateCompletion, completing InputBuffer carries completion through to the
		// ActionBlock.
		InputBuffer.LinkTo(transformBlock, opt2);
		transformBlock.LinkTo(actionBlock, opt2);
	}

	public void Stop()
	{
		IsRunning = false;

		// remove all messages from the buffer
		IList<ImportTaskMini> messages;

		// Drained tasks are neither run nor completed, so their State stays WaitingToStart and
		// their CompletedHandler never fires.
		InputBuffer.TryReceiveAll(out messages);
	}

	public void Start()
	{
		IsRunning = true;
	}

	public void Enqueue(ImportTaskMini task)
	{
		// State is set before Post, so the task cannot show WaitingToStart after the pipeline has
		// picked it up.
		task.State = ImportTaskState.WaitingToStart;
		InputBuffer.Post(task);
	}

	public void RemoveCompleted(ImportTaskMini task)
	{
		Completed.Remove(task);
	}


	private void _doImport(ImportTaskMini work)
	{
		Job_Diagnostic.Log($"####### _doImport  {work.Input_Files.Count}  ( {work.GetHashCode()}");
		work.Output_PictureFiles = new List<uStorage.Data.PictureFile>();

		work.TotalCount = work.Input_Files.Count;
		work.DoneCount = 0;

		Guid GlobalTaskID = Guid.Empty;
		Int32 InitalCount = 0;

		Int64 limit = DistanceService.ReadStoredSize();
		using (DBSessionRead db = new DBSessionRead(DB.DBInstance))
		{
			InitalCount = DB.DBInstance.Executor.GetFilesCount();
		}

		Int32 added = 0;

		foreach (String fname in work.Input_Files)
		{
			// Stops before a file once files already stored plus files tried here exceed the
			// stored size minus 89; with limit 1000 and 900 stored, the loop breaks when added
			// reaches 12.
			if (GlobalTaskID == Guid.Empty && InitalCount + added > limit - 89)
				break;

			if (IsRunning == false)
				break;

			if (GlobalAbort == true)
				break;

			var pic = uCoreServices.FileImporter.ImportOneFile_SilentNoChecks(fname);

			// Failed files count too, so they also use up the limit.
			work.DoneCount++;
			added++;
			// A null result stores the lowercased name in Output_FailedFiles; only files that
			// import reach ProgressHandler.
			if (pic != null)
			{
				work.Output_PictureFiles.Add(pic);

				work.ProgressHandler?.Invoke(new ImportTaskMiniProgress()
				{
					File = pic,
					DoneCount = work.DoneCount,
					TotalCount = work.TotalCount,
					Task = work
				});
			}
			else
				work.Output_FailedFiles.Add(fname.ToLower());
		}


		Job_Diagnostic.Log($"-----------------ImportTask FINISHED {work.GetHashCode()}");

		// Rebuilds the tree and publishes FoldersTreeRebuilt whenever the task had input, even if
		// the loop stopped early or no file imported.
		if (work.Input_Files.Count > 0)
		{
			// build tree
			DB.DBInstance.ExecCommand(new uStorage.Command.RebuildFoldersTree(false,
				Settings.ProjectSettings.TreePanel.LayoutNested
				));


			Messages.Instance.Publish<FoldersTreeRebuilt>(new FoldersTreeRebuilt());
		}

		// Runs for every task, including one with no input files.
		DB.DBInstance.Executor.ResetCache(null);
		Job_Diagnostic.Log($"_doImport  FINISHED  ( {work.GetHashCode()}");
	}


	private ImportTaskMini _runTask(ImportTaskMini work)
	{
		try
		{
			// The finally block restores Normal even when _doImport throws.
			Thread.CurrentThread.Priority = ThreadPriority.BelowNormal;

			work.State = ImportTaskState.Running;
			RunningTask = work;

			_doImport(work);

			return work;
		}
		finally
		{
			Thread.CurrentThread.Priority = ThreadPriority.Normal;
		}
	}

	private void _onTaskCompleted(ImportTaskMini work)
	{
		Completed.Add(work);
		RunningTask = null;

		// The handler runs before State becomes Completed, so it still sees Running.
		work.CompletedHandler?.Invoke(work);
		work.State = ImportTaskState.Completed;
	}
}
