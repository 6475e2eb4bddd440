/*
 * Every 20 seconds, and whenever a completed job's class name is "Job_CatalogLoad", asks the
 * database for pictures whose faces are not yet processed and hands them to the FacesEngine. Both
 * triggers go through Check, which lets only one background Worker run at a time and drops
 * triggers that arrive while one is running. Worker does nothing while any Exclusive-level job is
 * registered with the JobManager, and reports through Checked whether it stood aside (true) or
 * scanned (false).
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System;
using uStorage.Data;
using FluentScheduler;
using System.Reactive.Linq;
using uCoreServices;
using uCoreServices.Jobs;
using uStorage;
using Logger = uCoreServices.Logger;

namespace Calretec.BusinessLogic.FaceEngine;


public class FacesScheduler : IDisposable
{
    private static readonly TimeSpan ScanInterval = TimeSpan.FromSeconds(20);
    
    private readonly FacesEngine _faceEngine;
    private readonly System.Timers.Timer _timer;
    
    private IDisposable? _subscr;
    /// <summary>
    /// 0 when idle and 1 while a Worker task runs; Check sets it and Worker's finally clears it.
    /// </summary>
    private int _checkInFlight;
    
    public event Action<bool>? Checked;

    public FacesScheduler(FacesEngine engine)
    {
        _faceEngine = engine;
        _timer = new System.Timers.Timer(ScanInterval.TotalMilliseconds) { AutoReset = true };
        _timer.Elapsed += OnTimer;
    }

    public void Start()
    {
        // Subscribes only once, so repeated Start calls do not stack handlers.
        if (_subscr is null)
            _subscr = Messages.Instance.Observe<OnJobIsCompleted>().Where(it => it.CompletedJob.ClassName() == "Job_CatalogLoad").Subscribe(OnJobCompleted);
        
        _timer.Start();
    }

    public void Stop()
    {
        _timer.Stop();
        _subscr?.Dispose();
        _subscr = null;
    }

    public void Check()
    {
        if(Interlocked.CompareExchange(ref _checkInFlight, 1, 0) != 0) return;
        Task.Run(Worker);
    }

    private void OnTimer(object? sender, System.Timers.ElapsedEventArgs e) => Check();
    private void OnJobCompleted(OnJobIsCompleted it) => Check();

    private void Worker()
    {
        try
        {
            if (JobManager.Instance.GetJobs().Any(it=>it.Level == JobLevel.Exclusive))
                Checked?.Invoke(true);
            else
            {
                Launch();
                Checked?.Invoke(false);
            }
        }
        catch (Exception ex)
        {
            Logger.Logger.Append($"There has been an exception when trying to scan for images to process on background: {ex}");
        }
        finally
        {
            // Cleared even after an exception; otherwise every later Check would return at once.
            Volatile.Write(ref _checkInFlight, default);
        }
    }
    private void Launch()
    {
        List<PictureFile> toCalculate;
        using (var session = new DBSessionRead(DB.DBInstance))
            toCalculate = DB.DBInstance.Executor.Faces_GetAllNotProcessedFiles();
        
        // Enqueue drops pictures already queued or held by the running job, so finding the same
        // files on every tick adds nothing twice.
        if(toCalculate.Count > 0)
            _faceEngine.Enqueue(toCalculate);
    }

    public void Dispose()
    {
        Stop();
        _timer.Dispose();
    }
}
