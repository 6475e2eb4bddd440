using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Channels;
using System;
using Emgu.CV;
using Emgu.CV.Dnn;
using Microsoft.Data.Sqlite;
using uCoreServices;
using uCoreServices.Jobs;
using uPhoto;
using uStorage;
using uStorage.Data;
using ValueType = System.ValueType;

#pragma warning disable CS8625,CS8618

namespace Calretec.BusinessLogic.FaceEngine;

/// <summary>
/// Соблюдение lock-а в этом классе жизненно важно, оттого что три потока одни и те же объекты трогают:
/// * основной
/// * Job
/// * subscription on Messages bus
/// </summary>
public class FacesEngine
{
    public static FaceRecognizerSF Recognizer;
    
    /// <summary>
    /// Текущий запущенный джоб
    /// </summary>
    private Job_Faces _faceJob;
    /// <summary>
    /// Установлено пользователем
    /// </summary>
    private bool _stopped;
    /// <summary>
    /// Установлено извне
    /// </summary>
    private bool _paused;
    /// <summary>
    /// Установлено извне
    /// </summary>
    private bool _suspendedForUi;

    // ReSharper disable once UnusedMember.Global
    public bool Paused
    {
        get { lock (_gate) { return _paused; } }
    }

    public bool Processing
    {
        get { lock (_gate) { return _faceJob != null; } }
    }

    /// <summary>
    /// Пользователь хочет, чтобы по этим файлам запас информацию
    /// </summary>
    private readonly List<PictureFile> _queue = [];

    private readonly object _gate = new();
    /// <summary>
    /// The constructor builds the shared recognizer from the ONNX model next to the executable and
    /// disposes it right away, so the static field holds a disposed instance after construction.
    /// </summary>
    public FacesEngine()
    {
        Recognizer = new FaceRecognizerSF(Path.Combine(System.Windows.Forms.Application.StartupPath,"face_recognition_sface_2021dec.onnx"), string.Empty, Backend.OpenCV, Emgu.CV.Dnn.Target.Cpu);
        Recognizer.Dispose();
    }
    public void ClearQueue()
    {
        lock(_gate) _queue.Clear();
    }
    /// <summary>
    /// Добавить в очередь. Не трогает то что уже идёт в джобе; только пропускает эти объекты на повтор.
    /// </summary>
    /// <param name="files"></param>
    public void Enqueue(List<PictureFile> files)
    {
        // The queue and the running job's items are both checked under the lock, so a file already
        // waiting or being processed is never queued twice; duplicates within the incoming list
        // itself are not filtered.
        lock (_gate)
        {
            var fileIdsInProcess = new HashSet<int>(_queue.Select(it => it.ObjID));
            if (_faceJob != null)
                fileIdsInProcess.UnionWith(_faceJob.Items.Select(it => it.ObjID));

            _queue.AddRange(files.Where(it => !fileIdsInProcess.Contains(it.ObjID)));
        }
        Launch();
    }

    private static readonly object ObjectFinishingReason = "FacesEngine.Finishing";
    private static readonly object UiFinishingReason = "FacesEngine.SuspendForUi";
    /// <summary>
    /// Only one job runs at a time: launching is skipped while stopped, paused, suspended for the
    /// UI, already running, or with an empty queue.
    /// </summary>
    private void Launch()
    {
        Job_Faces job;
        lock (_gate)
        {
            if(_stopped || _paused || _suspendedForUi || _faceJob != null || _queue.Count == 0)
                return;
            // The queue is copied into the job and cleared under the same lock, so a concurrent
            // Enqueue sees either the queue or the job's items, never neither.
            job = new Job_Faces(this, _queue.ToList());
            _queue.Clear();
            _faceJob = job;
        }

        // Starting happens outside the lock; if it throws, the slot is released so a later Launch
        // can try again.
        try
        {
            JobManager.Instance.Start(job);
        }
        catch
        {
            lock(_gate)
                _faceJob = null;
            throw;
        }
    }
    /// <summary>
    /// The job is cleared only if it is still the current one, so a late callback from an older job
    /// cannot drop a newer job's slot.
    /// </summary>
    internal void OnJobFinished(Job_Faces job)
    {
        lock (_gate)
        {
            if (ReferenceEquals(_faceJob, job))
                _faceJob = null;
        }
        Messages.Instance.Publish<FacesRecognitionCompleted>(new FacesRecognitionCompleted());
        // Relaunching here drains anything queued while the job ran.
        Launch();
    }

    /// <summary>
    /// Pause and UI suspension use different hold reasons, so resuming one does not release a hold
    /// set by the other.
    /// </summary>
    public void Pause()
    {
        Job_Faces job;
        lock (_gate)
        {
            _paused = true;
            job = _faceJob;
        }
        job?.Hold(ObjectFinishingReason);
    }
    public void Resume()
    {
        Job_Faces job;
        lock (_gate)
        {
            _paused = false;
            // Resume also clears a user stop, so it restarts the engine after Stop as well.
            _stopped = false;
            job = _faceJob;
        }
        job?.Release(ObjectFinishingReason);
        Launch();
    }
    /// <summary>
    /// Снято с запуска с AI на уровне основного UI. Т.к. на то же самое имеет право юзер для полного отключения. 
    /// </summary>
    public void SuspendForUi()
    {
        Job_Faces job;
        lock (_gate)
        {
            _suspendedForUi = true;
            job = _faceJob;
        }
        job?.Hold(UiFinishingReason);
    }
    /// <summary>
    /// Снято с запуска с AI на уровне основного UI. Т.к. на то же самое имеет право юзер для полного отключения. 
    /// </summary>
    public void ResumeAfterUi()
    {
        Job_Faces job;
        lock (_gate)
        {
            _suspendedForUi = false;
            job = _faceJob;
        }
        job?.Release(UiFinishingReason);
        Launch();
    }
    /// <summary>
    /// Stop empties the queue; with wait, it blocks for up to 10 seconds for the job to end.
    /// </summary>
    public void Stop(bool wait = default)
    {
        Job_Faces job;
        lock (_gate)
        {
            _stopped = true;
            _queue.Clear();
            job = _faceJob;
        }
        if (job == null) return;
        JobManager.Instance.Stop(job);
        if (wait)
            JobManager.Instance.WaitForJob(job, TimeSpan.FromSeconds(10));
    }
    public void Start()
    {
        lock(_gate)
            _stopped = false;
        Launch();
    }
}
