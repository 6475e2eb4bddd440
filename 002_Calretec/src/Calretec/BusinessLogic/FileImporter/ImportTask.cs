using System;
using System.Collections.Generic;
using uStorage.Data;

namespace Calretec.BusinessLogic.FileImporter
{
    /// <summary>
    /// what priority is assigned to an import task
    /// </summary>
    public enum ImportTaskPriority
    {
        Default = 0,
        High = 1,
        Low = 2
    }

    /// <summary>
    /// a single import of a set of files
    /// </summary>
    public class ImportTask
    {
        /// <summary>
        /// Read by DoTask for the total count and the per-file paths; must be non-null before the
        /// task is dequeued.
        /// </summary>
        public List<string> Input_Files;
        /// <summary>
        /// Replaced with a fresh list each time the task runs, so any list set beforehand is
        /// discarded.
        /// </summary>
        public List<PictureFile> Output_PictureFiles;

        /// <summary>
        /// Set to WaitingToStart by Enqueue, then Running and Completed by the import thread.
        /// </summary>
        public ImportTaskState State;

        public ImportTaskPriority Priority;
        public ImportConditions Conditions;

        /// <summary>
        /// Invoked on the import thread, so handlers that touch UI controls must marshal
        /// themselves.
        /// </summary>
        public CompletedDelegate CompletedHandler;
        public ProgressDelegate ProgressHandler;

        public object Importer;
        public object Tag;
       
        /// <summary>
        /// Created anew by DoTask; null until the task starts running.
        /// </summary>
        public ImportTaskProgress Progress;
    }

    /// <summary>
    /// called after import task is completed / can't be expected to run in UI thread
    /// </summary>
    /// <param name="task"></param>
    public delegate void CompletedDelegate(ImportTask task);

    /// <summary>
    /// called upon progress change
    /// </summary>
    /// <param name="task"></param>
    public delegate void ProgressDelegate(ImportTask task);
    
    /// <summary>
    /// a class that provides a progress info in import task
    /// </summary>
    public class ImportTaskProgress
    {
        /// <summary>
        /// what's been just processed?
        /// </summary>        
        public object ProcessedObject;

        /// <summary>
        /// how many records has to be processed in total?
        /// </summary>
        public int TotalCount;

        /// <summary>
        /// how many records has been already processed?
        /// </summary>
        public int DoneCount;
    }
}
