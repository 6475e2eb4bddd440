/*
 * Holds one import job's input paths, results, counters and callbacks, plus the states
 * ImportScopeMini moves it through.
 */
using System;
using System.Collections.Generic;
using uStorage.Data;

namespace Calretec.BusinessLogic.FileImporter;

public enum ImportTaskState
{
	WaitingToStart,
	Running,
	Completed
}



public class ImportTaskMini
{
	public List<String> Input_Files;
	
	public List<string> Output_FailedFiles = new List<string>();
	
	/// <summary>
	/// Null until _doImport assigns a new list.
	/// </summary>
	public List<PictureFile> Output_PictureFiles;
	
	
	public ImportTaskState State;
	
	public Action<ImportTaskMini> CompletedHandler;
	
	public Action<ImportTaskMiniProgress> ProgressHandler;
	
	public ImportScopeMini Scope;
	
	public Object Tag;
	
	public HashSet<int> TargetParent;
	
	public Int32 TotalCount;
	
	/// <summary>
	/// DoneCount counts every file tried, failed ones included; TotalCount is set from Input_Files.
	/// </summary>
	public Int32 DoneCount;
}
