/*
 * Runs file imports on one low-priority background thread that polls a locked queue every 10 ms.
 * Callers Enqueue tasks, and the thread takes them one at a time. For each task it imports every
 * input file, adds the task to the completed list, invokes its completion callback, then marks it
 * Completed. Callbacks run on the worker thread, not on the caller's thread. Stop empties the
 * queue and raises the abort flag, which ends the loop and cuts short a running task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using uStorage.Data;
using static uCoreServices.FileImporter;

namespace uStorage.BackThreads.FileImporter
{
    public class ImportThread
    {
        private Boolean mbAbort;
        private Thread moThread;
        private Queue<ImportTask> moQueue;
        private List<ImportTask> moCompleted;
        /// <summary>
        /// Returns a copy taken under the lock, so callers can enumerate it while the worker adds
        /// tasks.
        /// </summary>
        public IEnumerable<ImportTask> Completed { get { lock (moCompleted) { return moCompleted.ToList(); } } }

        public ImportThread()
        {
            moQueue = new Queue<ImportTask>();
            moCompleted = new List<ImportTask>();

            moThread = new Thread(ThreadMethod);
            moThread.IsBackground = true;
            moThread.Priority = ThreadPriority.Lowest;
            moThread.Start();
        }
        public void Stop()
        {
            lock (moQueue)
            {
                moQueue.Clear();
            }
            // A task that is already running stops at its next file, but it is still added to the
            // completed list and its callback is still invoked.
            mbAbort = true;
        }
        public void Enqueue(ImportTask task)
        {
            task.State = ImportTaskState.WaitingToStart;
            lock (moQueue)
            {
                moQueue.Enqueue(task);
            }
        }
        public void RemoveCompleted(ImportTask task)
        {
            lock (moCompleted)
            {
                moCompleted.Remove(task);
            }
        }
        private void ThreadMethod()
        {
            while (mbAbort == false)
            {
                ImportTask task = null;
                lock (moQueue)
                {
                    if (moQueue.Count > 0)
                    {
                        // The lock is held only while the next task is taken from the queue.
                        task = moQueue.Dequeue();
                        task.State = ImportTaskState.Running;
                    }
                }
                if (task != null)
                {
                    ExecuteTask(task);
                    lock (moCompleted)
                    {
                        moCompleted.Add(task);
                    }
                    // The handler runs before State is set to Completed, so inside the handler the
                    // task still reads Running.
                    if (task.CompletedHandler != null)
                    {
                        task.CompletedHandler(task);
                    }
                    task.State = ImportTaskState.Completed;
                }
                Thread.Sleep(10);
            }
        }
        private void ExecuteTask(ImportTask task)
        {
            task.Output_PictureFiles = new List<PictureFile>();
            
            task.Progress = new ImportTaskProgress()
            {
                TotalCount = task.Input_Files.Count,
                DoneCount = 0,
                ProcessedObject = null
            };

            foreach (String inputFile in task.Input_Files)
            {
                if (mbAbort == true)
                {
                    break;
                }
                PictureFile pfile = uCoreServices.FileImporter.ImportOneFile_SilentNoChecks(inputFile);
                // Counts every attempted file, including failed ones. With three inputs where the
                // second returns null, DoneCount ends at 3, Output_PictureFiles holds 2 and
                // ProgressHandler fires twice.
                task.Progress.DoneCount++;
                if (pfile != null)
                {
                    task.Output_PictureFiles.Add(pfile);
                    task.Progress.ProcessedObject = pfile;
                    if (task.ProgressHandler != null)
                    {
                        task.ProgressHandler(task);
                    }
                }
            }
        }
    }
}
