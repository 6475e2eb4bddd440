using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace uCoreServices.Jobs
{
  /// <summary>
  /// Owns every <see cref="Job"/> for the lifetime of the app: starts threads,
  /// decides what runs and what waits, and announces state changes.
  /// </summary>
  public class JobManager
  {
    private long fNextId;
    private volatile bool fShutdown;
    private readonly List<Job> fJobs = new List<Job>();
    private readonly object fSync = new object();

    /// <summary>Process-wide job queue.</summary>
    public static JobManager Instance = new JobManager();

    /// <summary>
    /// Queues a job and immediately tries to start it.
    /// </summary>
    public void Start(Job job)
    {
      lock(fSync)
      {
        // A job belongs to one manager only; a second start on any manager throws before the job
        // is queued twice.
        if(job.manager != null)
          throw new ArgumentException("The job is already managed by another instance of a JobManager");
        job.manager = this;
        // Ranks grow by one per start, so a lower rank always means an earlier start.
        job.rankValue = ++fNextId;
        fJobs.Add(job);
      }

      job.IsAlive = true;
      // A job started during shutdown is asked to stop right away.
      if(fShutdown && job.Level != JobLevel.System)
        job.RequestStop(StopMode.Stop);

      // Analytics is optional: a failure there is logged and must not keep the job's thread from
      // starting.
      try
      {
        Calretec.BusinessLogic.AnalyticsService.Instance?.JobStart(job.ClassName(), job.AnalyticsView());
      }
      catch(Exception ex)
      {
        uCoreServices.Logger.Logger.Append("Analytics failed to record the start of a job: " + ex.Message);
      }

      // Each job gets its own background thread, so a job that never returns does not keep the
      // process alive.
      var thread = new Thread(job.RunSafely);
      thread.IsBackground = true;
      thread.Name = job.ClassName();
      thread.Start();

      Calretec.BusinessLogic.Messages.Instance.Publish(new Calretec.BusinessLogic.OnJobIsStarted(job));

      LogQueue("Job is started. " + job.Describe());

      // Scheduling runs after the thread has started, so a job that may not run yet gets paused or
      // held back once it is live.
      ScheduleJobs();
    }

    private void LogQueue(string action)
    {
      Logger.Logger.Append(action + " The queue: " + string.Join("; ", GetJobs().Select(j => "'" + j.Describe() + "'")));
    }

    /// <summary>
    /// Requests that a queued or running job stop.
    /// </summary>
    public void Stop(Job job)
    {
      RequestStop(job, StopMode.Stop);
    }

    /// <summary>
    /// Asks a queued or running job to cancel.
    /// </summary>
    public void Cancel(Job job)
    {
      RequestStop(job, StopMode.Cancel);
    }

    private void RequestStop(Job job, StopMode mode)
    {
      lock(fSync)
      {
        // Only jobs still in the queue are asked to stop; a job that has already completed is left
        // alone.
        if(!fJobs.Contains(job))
          return;
      }
      job.RequestStop(mode);
    }

    /// <summary>Stops every queued or running job.</summary>
    public void StopJobs()
    {
      foreach(var job in GetJobs())
        job.RequestStop(StopMode.Stop);
    }

    /// <summary>Begins the single, non-reversible transition into shutdown:
    /// marks the queue as shutting down, arms the <see cref="ShutdownWatchdog"/>
    /// and asks every job to stop.</summary>
    public void BeginShutdown()
    {
      // Shutdown happens once; later calls return early, so the watchdog and the stop requests are
      // not repeated.
      if (fShutdown) return;

      fShutdown = true;
      ShutdownWatchdog.Arm();
      StopJobs();
    }

    /// <summary>
    /// True if any non-<see cref="JobLevel.System"/> job is still in the queue.
    /// </summary>
    public bool HasForegroundJobs()
    {
      lock(fSync)
        return fJobs.Any(j => j.Level != JobLevel.System);
    }

    /// <summary>
    /// Blocks until the given job has left the queue, or <paramref name="timeout"/>
    /// elapses.
    /// </summary>
    /// <returns>True when the job has gone, false on timeout.</returns>
    public bool WaitForJob(Job job, TimeSpan timeout)
    {
      // The deadline is fixed once, so a wake-up that finds the job still queued waits only for
      // the time left. For example, a 10 s timeout woken after 4 s waits 6 s more.
      var deadline = DateTime.UtcNow + timeout;
      lock(fSync)
      {
        while(fJobs.Contains(job))
        {
          var left = deadline - DateTime.UtcNow;
          if(left <= TimeSpan.Zero)
            return false;
          // Monitor.Wait releases the lock while waiting, and the PulseAll calls in CompleteJob
          // and AbandonOthers wake it to recheck.
          Monitor.Wait(fSync, left);
        }
      }
      return true;
    }

    /// <summary>
    /// Blocks until every job except <paramref name="except"/> has left the
    /// queue, or <paramref name="timeout"/> elapses.
    /// </summary>
    /// <returns>True when alone, false on timeout.</returns>
    public bool WaitForOthers(Job except, TimeSpan timeout)
    {
      var deadline = DateTime.UtcNow + timeout;
      lock(fSync)
      {
        while(fJobs.Any(j => j != except))
        {
          var left = deadline - DateTime.UtcNow;
          if(left <= TimeSpan.Zero)
            return false;
          Monitor.Wait(fSync, left);
        }
      }
      return true;
    }

    /// <summary>Removes, without running, every job except
    /// <paramref name="except"/>, and returns what it removed.</summary>
    /// <remarks>
    /// Does not wait; callers that need the jobs gone afterwards call
    /// <see cref="WaitForOthers"/> with a timeout.
    /// </remarks>
    /// <returns>The removed jobs, in queue order.</returns>
    public List<Job> AbandonOthers(Job except)
    {
      List<Job> removed;
      lock(fSync)
      {
        removed = fJobs.Where(j => j != except).ToList();
        // Jobs are removed under the lock, but TimeOut is called outside it, so a job's own
        // handling cannot deadlock against the queue.
        fJobs.RemoveAll(j => removed.Contains(j));
        Monitor.PulseAll(fSync);
      }
      foreach(var job in removed)
        job.TimeOut();
      return removed;
    }

    /// <summary>
    /// Gets a job out of the queue once its work has finished.
    /// </summary>
    internal void CompleteJob(Job job)
    {
      bool removed;
      var unpaused = new List<Job>();
      lock(fSync)
      {
        removed = fJobs.Remove(job);
        if(removed)
        {
          // This job has made room, so the next jobs may start.
          unpaused = StartReadyJobs();
          // Wakes whoever is waiting for the queue to change.
          Monitor.PulseAll(fSync);
        }
      }

      // A job that was already removed, for example by AbandonOthers, gets no second finish
      // notice.
      if(!removed)
        return;

      job.RefreshStatus();
      LogQueue("Job is finished. " + job.Describe());

      // During shutdown the completion and state messages are suppressed; only the log entry is
      // written.
      if(fShutdown)
        return;

      Calretec.BusinessLogic.Messages.Instance.Publish(new Calretec.BusinessLogic.OnJobIsCompleted(job));

      foreach(var paused in unpaused)
        PublishStateChange(paused, null);

      QueueChanged();
    }

    /// <summary>
    /// Announces the job's state and lets the queue reconsider what runs.
    /// </summary>
    internal void RequeueJob(Job job)
    {
      PublishStateChange(job, null);
      ScheduleJobs();
    }

    private void ScheduleJobs()
    {
      List<Job> resumed;
      lock(fSync)
        resumed = StartReadyJobs();

      foreach(var job in resumed)
        PublishStateChange(job, null);

      QueueChanged();
    }

    /// <summary>
    /// Tells the UI the queue changed, unless the process is shutting down.
    /// </summary>
    private void QueueChanged()
    {
      if(fShutdown)
        return;
      Calretec.BusinessLogic.Messages.Instance.Publish(new Calretec.BusinessLogic.JobQueueChanged());
    }

    /// <summary>
    /// Starts whichever queued jobs are allowed to run now, and pauses the
    /// interruptible jobs that are in the way. Called with the queue locked.
    /// </summary>
    /// <returns>The jobs that were resumed.</returns>
    private List<Job> StartReadyJobs()
    {
      var readyJobs = new List<Job>();
      // While any job is preparing, every non-System job is asked to stop and nothing is resumed;
      // System jobs still run.
      if(fJobs.Any(j => j.IsPreparing))
      {
        foreach(var job in fJobs)
        {
          if(job.Level != JobLevel.System)
            job.RequestStop(StopMode.Stop);
          else if (!job.IsRunning)
            job.MarkRunning();
        }
        return readyJobs;
      }

      var who = ComputeWhoIsWho();
      var shouldWait = false;
      foreach(var job in fJobs)
      {
        if (who.Contains(job))
          continue;

        // A job that is not chosen is paused only if it can pause. One that cannot pause, and is
        // still working, blocks the start of the chosen jobs.
        if(job.IsRunning && job.CanPause)
          job.Pause();
        if(job.IsWorking())
          shouldWait = true;
      }

      // The chosen jobs start only once nothing else is working, so an exclusive job never
      // overlaps with another job.
      if(shouldWait)
        return readyJobs;

      foreach(var job in who)
      {
        if(!job.IsRunning)
          job.MarkRunning();
        else if(job.Resume())
          readyJobs.Add(job);
      }
      return readyJobs;
    }

    private List<Job> ComputeWhoIsWho()
    {
      // An exclusive job beats a shared job, and within a level the job queued
      // first goes first.
      var levels = new[] { JobLevel.Exclusive, JobLevel.Shared };
      foreach(var level in levels)
      {
        // At most one job per level is chosen, and it is the allowed job with the lowest
        // Rank.
        var next = fJobs.Where(j => j.Level == level && j.IsStartAllowed()).OrderBy(j => j.Rank).FirstOrDefault();
        if(next != null)
          return new List<Job> { next };
      }

      // With no exclusive or shared job allowed to start, every job except Exclusive ones may run.
      // This can include System jobs and jobs whose start is not allowed.
      return fJobs.Where(j => j.Level != JobLevel.Exclusive).ToList();
    }

    /// <summary>
    /// True once shutdown has begun.
    /// </summary>
    public bool IsShuttingDown { get { return fShutdown; } }

    internal void PublishStateChange(Job job, object stateobject)
    {
      if(fShutdown)
        return;
      Calretec.BusinessLogic.Messages.Instance.Publish(new Calretec.BusinessLogic.OnJobStateIsChanged(job, stateobject));
    }

    /// <summary>Returns a snapshot of every job currently in the queue.</summary>
    public List<Job> GetJobs()
    {
      lock(fSync)
        return fJobs.ToList();
    }
  }
}
