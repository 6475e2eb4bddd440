using System;
using System.Collections.Generic;

using System.Threading;
using System.Collections;

using uCoreServices.Logging;
using uStorage;
using uStorage.Data;
using uPhoto;
using Calretec.BusinessLogic.Notifications;

namespace Calretec.BusinessLogic.FileImporter
{
    /// <summary>
    /// a background file importer, where importing takes place
    /// </summary>
    public class ImportThread
    {
        /// <summary>
        /// thread for running
        /// </summary>
        private Thread _T;

        /// <summary>
        /// if set, ImportThread was canceled ...
        /// </summary>
        private bool InterruptFlag = false;

        #region Queue actions

        /// <summary>
        /// Queue of tasks to be processed ...
        /// </summary>
        private Queue<ImportTask> _Queue;

        /// <summary>
        /// List of completed tasks, that may be downloaded by caller from here ...
        /// </summary>
        private List<ImportTask> _Completed;
        
        /// <summary>
        /// lists tasks that was completed ...
        /// </summary>
        public IEnumerable<ImportTask> Completed
        {
            get {
                return _Completed;
            }
        }

        /// <summary>
        /// Remove given task from completed tasks ...
        /// </summary>
        /// <param name="task"></param>
        public void RemoveCompleted(ImportTask task)
        {
            _Completed.Remove(task);
        }
        
        /// <summary>
        /// stops import and cleaars the task list
        /// </summary>
        public void Stop()
        {
            lock (_Queue) {
                _Queue.Clear();
            }

            this.InterruptFlag = true;
        }

        /// <summary>
        /// enqueues action
        /// </summary>
        /// <param name="task"></param>
        public void Enqueue(ImportTask task)
        {
            task.State = ImportTaskState.WaitingToStart;

            lock (_Queue)
            {
                _Queue.Enqueue(task);
            }
        }

        #endregion

        /// <summary>
        /// inits ImportThread
        /// </summary>
        public ImportThread()
        {
            this._Queue = new Queue<ImportTask>();
            this._Completed = new List<ImportTask>();

            this._T = new Thread(this.Runningthread);
            this._T.IsBackground = true;
            this._T.Priority = ThreadPriority.Lowest;

            this._T.Start();
        }

        /// <summary>
        /// the background thread ...
        /// </summary>
        private void Runningthread()
        {
            // The flag is checked between tasks and between files, so Stop ends the current task
            // early rather than at once.
            while (!InterruptFlag) {

                ImportTask Task = null;

                // Queue access is locked because Enqueue and Stop run on other threads.
                lock (_Queue) {
                    if (_Queue.Count > 0) {
                        Task = _Queue.Dequeue();
                    }
                }

                if (Task != null) {
                    Task.State = ImportTaskState.Running;
                    this.DoTask(Task);

                    // The task is listed as completed and its handler is called while State is
                    // still Running; Completed is set only afterwards.
                    _Completed.Add(Task);

                    if (Task.CompletedHandler != null) // invoke handler, if it has any listener attached ...
                        Task.CompletedHandler(Task);

                    Task.State = ImportTaskState.Completed;
                }
                else {
                    // Polls every 100 ms while the queue is empty instead of blocking on a signal.
                    Thread.Sleep(100); // by 100ms, because there's no task ...
                    continue;
                }
            }
        }
        
        /// <summary>
        /// does import tas, that enters! 
        /// </summary>
        /// <param name="Task"></param>
        private void DoTask(ImportTask Task)
        {
            Task.Output_PictureFiles = new List<PictureFile>();

            ImportTaskProgress progress = new ImportTaskProgress();
            // A task with no input files gets a total of 0, and the loop below simply does
            // nothing.
            progress.TotalCount = Task.Input_Files.Count;
            progress.DoneCount = 0;
            progress.ProcessedObject = null;
            Task.Progress = progress;

            // send import started notification
            Guid notificationID = Guid.Empty;
            // Parsed from the job target and written into the notification as its OperationRequestID.
            int OperationRequestID = 0;
            OperationRequestID = int.Parse(BasicConstant.JobTarget);

            // The notification is written through AccessDbFromOtherThread, which this import
            // thread uses for all its database work.
            uCoreServices.Gigant.Instance.AccessDbFromOtherThread(
                "Send notification",
                // delegate
                delegate(object param)
                {
                    uStorage.Data.Notifications ns = new uStorage.Data.Notifications();

                    // add info about starting background process
                    Notification Info = new Notification();
                    Info.Title = "Processing action 'import photos'";
                    Info.Body = "Photos are being imported ...";
                    Info.State = NotificationState.Processing;
                    Info.StartTime = DateTime.Now;
                    Info.OperationRequestID = OperationRequestID;
                    Info.PreView = new NotificationPreView();
                    // With 25 files this reads "... 0 of 25 (0%) done"; the percentage is
                    // formatted from a fraction, so 0.5 would show as 50%.
                    Info.PreView.Text = string.Format(Info.Body + " {0} of {1} ({2:0.##%}) done", 0, Task.Input_Files.Count, 0.0f);

                    ns.Add(Info);
                    ns.SaveChanges();

                    // save guid as output ...
                    notificationID = Info.UID;
                }
            );

            // Counts files attempted, including those whose import returned null, so it matches
            // the position in Input_Files.
            int i = 0;
            foreach (string Url in Task.Input_Files) {

                // An interrupted task is still added to Completed with a partial output list.
                if (InterruptFlag)
                    break;

                uCoreServices.Gigant.Instance.AccessDbFromOtherThread(
                    "ImportPhoto",
                    // delegate
                    delegate(object param)
                    {
                        // import actual file ...
                        ImportedPictureFile pf = ImportedPictureFile.ImportPhoto(Url, uStorage.Context.Instance.ActiveUser);
                        // A file that yields null is counted as done but adds nothing to the
                        // output.
                        if (pf != null)
                        {
                            // can save ..
                            Task.Output_PictureFiles.Add(pf);
                        }

                        // Progress is reported only every 10 files; for 25 files DoneCount reaches
                        // 20, and the last 5 files are never reported.
                        i++;

                        // send info about actual state of progress ...
                        if (i % 10 == 0) {
                            // Uses i - 1 because i has just been incremented; at i = 10 this is
                            // the tenth file, index 9.
                            Task.Progress.ProcessedObject = Task.Input_Files[i - 1];
                            Task.Progress.DoneCount += 10;

                            if (Task.ProgressHandler != null) {
                                Task.ProgressHandler(Task);
                            }
                        }
                    }
                );
            }
        }

    }
}
