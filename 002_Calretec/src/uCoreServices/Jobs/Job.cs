using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System;

namespace uCoreServices.Jobs;

/// <summary>
/// Represents a unit of work that can be executed by a <see cref="JobManager"/>.
/// A Job has a lifecycle (Idle → Running → Completed/Error/Cancelled) and exposes
/// progress reporting for external monitors (UI, analytics, etc.).
/// </summary>
public abstract class Job : IJobStatus
{
    #region Fields

    private readonly ManualResetEventSlim mGate =
        new(false);

    private readonly object mpLock = new();

    private readonly ManualResetEventSlim mHoldGate =
        new(true);

    private readonly HashSet<object> mHolders =
        [];

    private volatile bool mbHeld;

    private bool mpHoldsHeld;

    private readonly CancellationTokenSource mCts = new();

    protected string msName;

    private int mStatus;
    private int mWorkers;
    private int mParkedWorkers;
    private int mStopMode;
    private Exception mError;
    private int mSize;
    private int mProgress;
    private volatile bool mbAlive;
    private readonly object mpAdvanceLock = new();
    private object mState;
    internal JobManager manager;
    internal long rankValue;
    protected volatile bool mbIsRunning;

    public bool Visible;

    protected Job()
    {
        this.Visible = true;
    }

    /// <summary>
    /// The class name used in analytics reports.
    /// </summary>
    public abstract string ClassName();

    /// <summary>
    /// Analytics classification label. Defaults to <see cref="ClassName"/>.
    /// </summary>
    public virtual string AnalyticsView()
    {
        return ClassName();
    }

    #endregion

    /// <summary>
    /// Scheduling level.
    /// </summary>
    public virtual JobLevel Level => JobLevel.Exclusive;

    /// <summary>
    /// Indicates whether this job can be paused and resumed.
    /// </summary>
    public virtual bool CanPause => false;

    /// <summary>
    /// True while the job gets ready to run; the manager then holds back every other job.
    /// </summary>
    public virtual bool IsPreparing => false;

    /// <summary>
    /// Whether the manager may choose this job to run now.
    /// </summary>
    public virtual bool IsStartAllowed() => true;

    internal string Describe()
    {
        string pHoldersText;
        bool pbHeld;
        lock (mpLock)
        {
            pHoldersText = mHolders.Count > 0
                ? " " + string.Join("," , mHolders)
                : string.Empty;
            pbHeld = mpHoldsHeld;
        }

        return $"{ClassName()}#{rankValue}|{Level}|{Status}{pHoldersText}{(pbHeld ? " HELD" : string.Empty)}|{JobSize}]";
    }

    private void LogDiag(string message)
    {
        uCoreServices.Logger.Logger.Append("GJM> " + Describe() + " - " + message);
    }

    internal void MarkRunning()
    {
        LogDiag("start signaled");
        mbIsRunning = true;
        // Only an Idle job moves to Running; a job already finished or errored keeps its status.
        if (mStatus == (int)JobStatus.Waiting)
            mStatus = (int)JobStatus.Running;
        mGate.Set();
    }

    /// <summary>
    /// Wait for the manager to signal this job it is the holder.
    /// Returns false when the job has been cancelled — callers should exit.
    /// </summary>
    /// <param name="name">
    /// Optional name assigned to this job while it is waiting.
    /// </param>
    protected bool WaitForTurn(
        string name = null)
    {
        if (name != null)
            msName = name;

        UpdateJobProgress();

        // Blocks until MarkRunning or RequestStop sets the gate; the gate is never reset, so later
        // calls return at once.
        mGate.Wait();

        // A stop request also opens the gate, so waking alone does not mean the job may run.
        return !ShouldStop();
    }

    private void RecalculateHoldState()
    {
        bool pbHeld;
        // The job stays held while either the manager's own hold or any caller hold is active;
        // both must be gone before the gate opens.
        if (mpHoldsHeld || mHolders.Count > 0)
            pbHeld = true;
        else
            pbHeld = false;

        mbHeld = pbHeld;

        // mbHeld is written before the gate changes so a worker woken by Set sees the hold already
        // cleared when it re-checks the loop.
        if (mbHeld)
            mHoldGate.Reset();
        else
            mHoldGate.Set();
    }

    /// <summary>
    /// Registers N additional workers for this job.
    /// Pair each worker with a call to EndWorker().
    /// </summary>
    /// <param name="count">Number of workers to register</param>
    protected void BeginWorkers(
        int count)
    {
        lock (mpLock)
            mWorkers += count;
    }

    /// <summary>
    /// Call when a worker finishes its work.
    /// Returns immediately (non-blocking).
    /// </summary>
    protected void EndWorker()
    {
        bool pbAllParked;

        lock (mpLock)
        {
            // A worker leaving during a pause can make the remaining workers the full set, so the
            // all-parked test must run here too or the requeue would never fire.
            mWorkers--;
            pbAllParked = AreAllWorkersParked();
        }

        if (pbAllParked)
            this.manager?.RequeueJob(this);
    }

    /// <summary>
    /// Called inside Execute() loops to report this thread is parked
    /// and then block until the manager signals resume.
    /// Only does work when pause has been requested.
    /// </summary>
    protected void Checkpoint()
    {
        // Re-checked on every wake because Release, Resume or RequestStop can open the hold gate;
        // the loop exits once no hold remains or a stop is requested, so a worker never stays
        // parked after cancellation.
        while (mbHeld
               && !ShouldStop())
        {
            bool pbAllParked;

            lock (mpLock)
            {
                // The hold may have been lifted between the unlocked check and taking the lock;
                // counting this worker as parked then would leave mParkedWorkers ahead of mWorkers
                // with nobody to wait it off.
                if (!mbHeld)
                    break;

                mParkedWorkers++;
                pbAllParked = AreAllWorkersParked();
            }

            // The manager is told only by the last worker to park, so a job with several workers
            // is requeued once per pause, not once per worker.
            if (pbAllParked)
                this.manager?.RequeueJob(this);

            // Waited outside the lock so Release and Resume can take mpLock and open the gate
            // while workers block here.
            mHoldGate.Wait();

            // Undone after waking so IsAllParked stops reporting Paused as soon as any worker
            // resumes.
            lock (mpLock)
                mParkedWorkers--;
        }
    }

    /// <summary>
    /// Returns true when a pause is in progress and every worker is parked.
    /// </summary>
    private bool AreAllWorkersParked()
    {
        // With no registered workers nothing can be parked, so a job that never calls BeginWorkers
        // never reports Paused and is never requeued from a checkpoint.
        if (!mbHeld || mWorkers <= 0)
            return false;

        return mParkedWorkers == mWorkers;
    }

    /// <summary>
    /// Returns true when a pause is in progress and every worker is parked.
    /// </summary>
    internal bool IsAllParked()
    {
        lock (mpLock)
            return AreAllWorkersParked();
    }

    /// <summary>
    /// Returns true if the job is running, alive and not fully parked.
    /// </summary>
    internal bool IsWorking()
    {
        if (mbIsRunning && this.IsAlive)
            return !IsAllParked();
        return false;
    }

    /// <summary>
    /// Mark this job as being held (blocked) by a higher-priority job.
    /// </summary>
    internal void Pause()
    {
        lock (mpLock)
        {
            // Repeated Pause calls are ignored so one Resume always clears the manager hold.
            if (mpHoldsHeld) return;

            mpHoldsHeld = true;

            RecalculateHoldState();
        }

        LogDiag("owner hold requested");
    }

    /// <summary>
    /// Release the hold when the blocking job finishes.
    /// </summary>
    internal bool Resume()
    {
        lock (mpLock)
        {
            // Returns false when there was no manager hold, telling the caller nothing changed.
            if (!mpHoldsHeld) return false;

            mpHoldsHeld = false;

            RecalculateHoldState();
        }

        LogDiag("owner hold removed");
        return true;
    }

    /// <summary>
    /// Acquire an explicit hold. While any hold is owned the job remains parked
    /// at its checkpoints.
    /// </summary>
    /// <param name="owner">
    /// Identifies the caller that is claiming this hold.
    /// </param>
    public void Hold(object owner)
    {
        bool pbAdded;
        lock (mpLock)
        {
            // Holders are a set, so holding twice with the same owner needs only one Release.
            pbAdded = mHolders.Add(owner);
            if (pbAdded)
                RecalculateHoldState();
        }

        if (pbAdded)
        {
            LogDiag($"hold added by {owner}");
        }
    }

    /// <summary>
    /// Releases a hold previously claimed by <see cref="Hold"/>.
    /// </summary>
    /// <param name="owner">Must be the same value passed to <see cref="Hold(object)"/>, or the call is a no-op.</param>
    public void Release(object owner)
    {
        bool pbRemoved;
        lock (mpLock)
        {
            pbRemoved = mHolders.Remove(owner);
            if (pbRemoved)
                RecalculateHoldState();
        }

        if (pbRemoved)
            LogDiag($"hold removed by {owner}");
    }

    /// <summary>
    /// Overridable name shown to the user while this job waits for a worker.
    /// Return null to leave the current name unchanged.
    /// </summary>
    protected virtual string WaitingName => null;

    /// <summary>
    /// Override this to implement the actual work.
    /// Call WaitForTurn() to block until the manager gives this job its slot.
    /// Check ShouldStop() periodically and exit cleanly when true.
    /// </summary>
    protected virtual void Execute()
    {
        throw new NotSupportedException(
                                        this.ClassName() +
                                        " does not implement Execute() and has no delegate to run.");
    }

    /// <summary>
    /// Called after <see cref="Execute"/> returns and the job's final status has been set.
    /// Override to release per-job resources. Exceptions thrown here are logged and never
    /// affect the already-determined job status.
    /// </summary>
    protected virtual void OnFinished()
    {
    }

    /// <summary>
    /// Waits for this job's turn, runs Execute() and records the final status.
    /// Override Execute() instead.
    /// </summary>
    public virtual void Start()
    {
        try
        {
            if (!WaitForTurn(WaitingName))
            {
                // Cancelled before Execute, so no work was done; IsAlive is still cleared in
                // finally so the manager is notified.
                mStatus = (int)JobStatus.Canceled;
                return;
            }

            Execute();

            // A job that returns from Execute after a stop request counts as Canceled even if it
            // finished its loop.
            mStatus = ShouldStop() ? (int)JobStatus.Canceled : (int)JobStatus.Completed;
        }
        catch (OperationCanceledException)
        {
            mStatus = (int)JobStatus.Canceled;
        }
        catch (Exception ex)
        {
            SetError(ex);
        }
        finally
        {
            // Clearing IsAlive reports completion to the manager, so the final status must be set
            // before this point.
            this.IsAlive = false;
        }

        // Runs after the job is reported complete; its exceptions are only logged and cannot
        // change the status.
        try
        {
            OnFinished();
        }
        catch (Exception ex)
        {
            uCoreServices.Logger.Logger.Append(
                $"{ClassName()} OnFinished threw: {ex}");
        }
    }

    internal void RunSafely()
    {
        Exception pError = null;
        try
        {
            Start();
        }
        catch (Exception ex)
        {
            pError = ex;
        }

        // Reached only if Start itself threw outside its own handlers, for example from
        // OnFinished's logging or an override of Start; the job is then forced to Error and
        // reported complete.
        if (pError != null)
        {
            SetError(pError);
            this.IsAlive = false;
        }
    }

    private void SetError(
        Exception ex)
    {
        StoreError(ex);
        mStatus = (int)JobStatus.Failed;

        string message = $"{ClassName()} failed with error: {ex}";
        uCoreServices.Logger.Logger.Append(message);
    }

    internal void TimeOut()
    {
        StoreError(new TimeoutException(ClassName() + " exceeded max allowed execution time."));
        mStatus = (int)JobStatus.Failed;
        RequestStop(StopMode.Stop);
        this.IsAlive = false;
    }

    internal void RefreshStatus()
    {
        int pStatus;
        // Only a job still Idle or Running is settled here; Error, Canceled and Completed are left
        // as they are.
        switch (mStatus)
        {
            case (int)JobStatus.Waiting:
            case (int)JobStatus.Running:
                if (ShouldStop())
                    pStatus = (int)JobStatus.Canceled;
                else
                    pStatus = (int)JobStatus.Completed;
                mStatus = pStatus;
                break;
        }
    }

    /// <summary>
    /// Current execution status. A running job whose workers are all parked
    /// reports Paused.
    /// </summary>
    public JobStatus Status
    {
        get
        {
            JobStatus raw = (JobStatus)Volatile.Read(in mStatus);
            // Paused is never stored; it is derived while the stored status is Running and every
            // worker is parked.
            if (raw == JobStatus.Running && IsAllParked())
                return JobStatus.Paused;
            return raw;
        }
    }

    public Exception Error => mError;

    private void StoreError(
        Exception error)
    {
        mError = error;
    }

    /// <summary>
    /// Cancellation token signalled when a stop request is made.
    /// </summary>
    protected CancellationToken CancellationToken => mCts.Token;

    /// <summary>
    /// Returns true when the job should exit as soon as possible.
    /// Check this at regular intervals inside Execute().
    /// </summary>
    protected bool ShouldStop()
    {
        return mCts.IsCancellationRequested;
    }

    public StopMode StopMode => (StopMode)Volatile.Read(in mStopMode);

    /// <summary>
    /// True when the caller specifically requested a rollback (StopMode.Cancel).
    /// Use this to decide whether to undo partial work.
    /// </summary>
    protected bool ShouldRollback => StopMode == StopMode.Cancel;

    internal void RequestStop(
        StopMode mode)
    {
        int pCurrent;

        // Stop modes only escalate: a weaker request never lowers a stronger one already recorded.
        // Example: with Cancel recorded, a later request with a smaller mode value leaves Cancel
        // in place.
        do
        {
            pCurrent = Volatile.Read(in mStopMode);
            if (pCurrent >= (int)mode)
                break;
        } while (Interlocked.CompareExchange(
                                             ref mStopMode,
                                             (int)mode,
                                             pCurrent) != pCurrent);

        // Both gates are opened so a job blocked in WaitForTurn or parked at a Checkpoint wakes
        // and sees ShouldStop.
        mCts.Cancel();
        mGate.Set();
        mHoldGate.Set();
    }

    /// <summary>
    /// Job-owned progress unit count, set by the job's own logic.
    /// Setting it notifies the manager.
    /// </summary>
    public int JobSize
    {
        get => Volatile.Read(in mSize);
        set
        {
            Volatile.Write(ref mSize, value);
            // Raises a notification on every set; use SetJobSizeNoEvent inside tight loops.
            manager?.PublishStateChange(this, null);
        }
    }

    /// <summary>
    /// Sets the unit count without raising a progress change notification.
    /// For callers that update state in tight inner loops and notify separately
    /// via UpdateWithArgs or Advance.
    /// </summary>
    protected void SetJobSizeNoEvent(
        int size)
    {
        Volatile.Write(ref mSize, size);
    }

    /// <summary>
    /// Work completed toward <see cref="JobSize"/>, in the same units of work the job
    /// chooses.
    /// </summary>
    public int JobProgress => Volatile.Read(in mProgress);

    /// <summary>
    /// Updates JobProgress atomically and notifies the manager, passing <paramref name="args"/>
    /// through to the manager's progress callback.
    /// </summary>
    public void UpdateWithArgs(
        int progress,
        object args)
    {
        Volatile.Write(ref mProgress, progress);
        manager?.PublishStateChange(this, args);
    }

    /// <summary>
    /// Atomically advances JobProgress by one and notifies the manager. Notifications
    /// from concurrent worker threads are serialized. <paramref name="args"/> is passed
    /// through to the manager's progress callback unchanged.
    /// </summary>
    protected void Advance(
        object args = null)
    {
        // The lock keeps each increment and its notification together so callbacks see progress
        // values in order.
        lock (mpAdvanceLock)
        {
            Interlocked.Increment(ref mProgress);
            manager?.PublishStateChange(this, args);
        }
    }

    /// <summary>
    /// Notifies the manager that this job's state has changed.
    /// </summary>
    protected void UpdateJobProgress()
    {
        manager?.PublishStateChange(this, null);
    }

    /// <summary>
    /// Attach any data you need during Execute().
    /// </summary>
    public object State
    {
        get => mState;
        set => mState = value;
    }

    public string Name => msName;

    public bool IsAlive
    {
        get => mbAlive;
        set
        {
            mbAlive = value;
            // Setting false reports the job complete to the manager on every such set, so it
            // should happen once per run.
            if (!value)
                this.manager?.CompleteJob(this);
        }
    }

    /// <summary>
    /// The <see cref="JobManager"/> this job was added to, or null if it has not been
    /// added yet.
    /// </summary>
    protected JobManager Manager => manager;

    public bool IsRunning => mbIsRunning;

    /// <summary>
    /// Internal FIFO rank assigned by JobManager when the job is added.
    /// </summary>
    public long Rank => rankValue;

    /// <summary>
    /// Ascending order of rank: lower <see cref="rankValue"/> first (earlier).
    /// </summary>
    internal sealed class RankComparer : Comparer<IJobStatus>
    {
        public override int Compare(IJobStatus a, IJobStatus b)
        {
            // Both arguments must be Job instances; any other IJobStatus throws
            // InvalidCastException.
            if (((Job)a).rankValue < ((Job)b).rankValue) return -1;
            return ((Job)a).rankValue > ((Job)b).rankValue ? 1 : 0;
        }
    }
}
