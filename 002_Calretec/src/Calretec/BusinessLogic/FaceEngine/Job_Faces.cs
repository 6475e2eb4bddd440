/*
 * Background ItemsJob that runs face detection over a list of pictures given by FacesEngine, with
 * each worker thread holding its own FaceRecognizerHost. For each picture, Process_OneFile filters
 * out unsuitable files, gets detections, and assigns each one to a face through Matching. It then
 * either writes face chips or updates the picture's face metadata, the search index and the face
 * types, and marks the picture's face state. Matched face IDs collect in a concurrent queue and
 * are merged through Matching.MergeFaceClusters in batches of 50 by whichever worker crosses the
 * threshold, with the remainder flushed in OnFinishing. OnFinished reports back to the engine so
 * it can start the next queued batch.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System;
using Emgu.CV;
using GraphicProcessor;
using Sentry;
using uCoreServices;
using uCoreServices.Enumerations;
using uCoreServices.FAL;
using uCoreServices.Jobs;
using uPhoto;
using uStorage;
using uStorage.Data;
using uStorage.ViewModel;
using MetaData_Face = GraphicProcessor.MetaData_Face;
using PictureFile = uStorage.Data.PictureFile;
using ThreadPriority = System.Threading.ThreadPriority;
using Logger = uCoreServices.Logger;

namespace Calretec.BusinessLogic.FaceEngine;

public partial class Job_Faces : ItemsJob<PictureFile>
{
    private readonly FacesEngine _engine;
    /// <summary>
    /// One recognizer host per worker thread, created on first access; the ThreadLocal itself is
    /// disposed in OnFinishing.
    /// </summary>
    private readonly ThreadLocal<FaceRecognizerHost> _recognizer = new(() => new FaceRecognizerHost());
    /// <summary>
    /// ObjIDs of pictures currently inside Process_OneFile, guarded by locking the set itself; a
    /// worker that gets an ID already present returns without doing anything.
    /// </summary>
    private readonly HashSet<int> _towritePictureFileIds = new();
    /// <summary>
    /// Face ObjIDs waiting to be merged; the same ID can be queued many times, and FlushPersisted
    /// removes the repeats.
    /// </summary>
    private readonly ConcurrentQueue<int> _objIdsToWriteByWorker = new();
    private int _lastGcThreshold;

    internal Job_Faces(FacesEngine engine, List<PictureFile> files)
    {
        _engine = engine;
        Items = files;
        Parallelism = 4;
        Visible = false;
        msName = uPhoto.TR.Jobs.Face_recognition;
    }

    public override string ClassName() => nameof(Job_Faces);

    public override JobLevel Level => JobLevel.Background;
    
    [DllImport("kernel32.dll")] static extern IntPtr GetCurrentThread();
    [DllImport("kernel32.dll")] static extern bool SetThreadPriority(IntPtr hThread, int nPriority);
    
    protected override void OnWorkerStarted()
    {
        // Reading Value builds this worker's recognizer host now, so the first ProcessItem does
        // not pay for it.
        _ = _recognizer.Value;
        Thread.CurrentThread.Priority = ThreadPriority.Lowest;
        // FlushPersisted with elevatePriority passes 131072 before writing and this same value
        // afterwards, returning the worker to the state set here.
        SetThreadPriority(GetCurrentThread(), 65536);
    }

    protected override void OnFinishing() 
    {
        _recognizer.Dispose(); 
        // Runs without raising priority and writes whatever stayed below the 50-ID threshold; if
        // ShouldStop is true, FlushPersisted returns early and those IDs stay in the queue.
        FlushPersisted(false); 
    }
        
    // Time to write to the DB what we have found on the photos we scanned since the last update
    private void FlushPersisted(bool elevatePriority)
    {
        if (ShouldStop()) return;
        var batch = new List<int>(); // Objects to update in the Database
        while (_objIdsToWriteByWorker.TryDequeue(out var x)) batch.Add(x);
        if (batch.Count == 0) return;
        // Saved before any change so the finally block can put it back.
        var previousPriority = Thread.CurrentThread.Priority;
        // Apply elevated priority while the thread is writing the DB
        if (elevatePriority)
        {
            SetThreadPriority(GetCurrentThread(), 131072);
            Thread.CurrentThread.Priority = ThreadPriority.Normal;
        }
        try
        {
            var sw = System.Diagnostics.Stopwatch.StartNew();
            // Example: a batch of [7, 7, 9] is merged as [7, 9], while the log reports 3
            // requested; ShouldStop is passed on so the merge can stop early.
            var updated = Matching.MergeFaceClusters(batch.Distinct().ToList(), ShouldStop);
            Logger.Logger.Append($"Done writing face matches: {updated} pictures updated (unique of {batch.Count} requested), dur {sw.ElapsedMilliseconds}ms");

        }
        catch (Exception ex)
        {
            Logger.Logger.Append($"There has been an exception while writing face matches on persist-by-count . {ex}");
            // Logged and sent to Sentry but not rethrown, so the worker goes on; the IDs already
            // dequeued for this batch are not put back.
            SentrySdk.CaptureException(ex);
        }
        finally
        {
            if (elevatePriority)
            {
                // Restore thread priority back to what it was before
                Thread.CurrentThread.Priority = previousPriority;
                SetThreadPriority(GetCurrentThread(), 65536);
            }
        }
    }

    protected override void OnFinished()
    {
        // FacesEngine clears its job slot only if it still points at this job, publishes
        // FacesRecognitionCompleted and launches any pictures queued meanwhile.
        _engine.OnJobFinished(this);
    }
        protected override void ProcessItem(PictureFile picture)
        {
            var job = new PictureAnalysisJob(){ Picture = picture, JobId = Guid.NewGuid() };
            try
            {
                // Uses the calling worker thread's own recognizer host.
                Process_OneFile(_recognizer.Value, job);
            }
            catch (Exception ex)
            {
                Logger.Logger.Append($"There has been an exception on integrate face right after processed. {ex}, {DB.DBInstance.Executor.Pic_FullFilePath(picture)}");
                SentrySdk.CaptureException(ex);
		// Any exception from Process_OneFile lands here, and because Process_OneFile only handles
		// NonProcessed pictures, this picture is left alone on later runs.
		picture.FacesState = FaceRecognitionState.Skipped;  // Let's mark this picture as failed, not to process it again
            }
            // Runs after every picture, failed ones included.
            FlushPersistedIfNeeded();
            Thread.Yield();
            Messages.Instance.Publish(new FacesRecognitionFileProcessed(picture));
        }

        private void Process_OneFile(FaceRecognizerHost rec, PictureAnalysisJob job)
        {
            if (job.Picture.FacesState != FaceRecognitionState.NonProcessed)
                return;
            List<FaceRecord> output;
            lock (_towritePictureFileIds)
                if (!_towritePictureFileIds.Add(job.Picture.ObjID))
                    return;
            try
            {
                if (job.Picture.PictureFormat == BinaryFormat.Raw)
                {
                    job.Picture.FacesState = FaceRecognitionState.Processed;
                    job.Picture.FacesProcessingDate = DateTime.Now;
                    return;
                }

                // A picture deleted from the database since it was queued is left untouched.
                using (new DBSessionRead(DB.DBInstance))
                    if (DB.DBInstance.Executor.ObjectNullable(job.Picture.ObjID) == null)
                        return;

                // Example: 5000x4000 gives 60,000,000 and is processed, while 10000x10000 gives
                // 300,000,000 and is ignored; the long cast keeps very large sizes from
                // overflowing int. Anything under 200 pixels on either side is ignored as well.
                if (job.Picture.MetaDataArray.Width < 200 || job.Picture.MetaDataArray.Height < 200 || job.Picture.PictureFormat == BinaryFormat.djvu || job.Picture.PictureFormat == BinaryFormat.Pdf || (long)job.Picture.MetaDataArray.Width*job.Picture.MetaDataArray.Height*3 >= 268435456)
                {//Just ignore these
                    job.Picture.FacesProcessingDate = DateTime.Now;
                    job.Picture.FacesState = FaceRecognitionState.Processed;
                    return;
                }
                // A file missing on disk is marked Skipped rather than Processed.
                if (!new FileInfoExt(DB.DBInstance.Executor.Pic_FullFilePath(job.Picture)).Exists)
                {
                    job.Picture.FacesProcessingDate = DateTime.Now;
                    job.Picture.FacesState = FaceRecognitionState.Skipped;
                    return;
                }
    
                var sw = System.Diagnostics.Stopwatch.StartNew();
                var markProcessed = true;

                // The detections read below are taken from the job after this call.
                rec.CalculateEncodingsIfNeeded(job);

                output = new List<FaceRecord>();
                foreach (var record in job.Detections)
                {
                    // The match ID is queued for merging whenever there is a match, but only
                    // assigned records go into output, which drives the metadata and index updates
                    // further down.
                    var assigned = Matching.TryAssignFace(record.Region, record.Metadata, job.Picture, out var match);
                    record.Face = match;
                    if(match!=null)
                        _objIdsToWriteByWorker.Enqueue(match.ObjID);
                    if (assigned)
                        output.Add(record);
                    // Throwing aborts the whole picture, and ProcessItem marks it Skipped; IDs
                    // already queued for earlier detections stay queued.
                    if (match == null)
                        throw new Exception("Errore 1566131022");
                }

                if (job.Detections.Any())
                {
                    var allowWrite = false;
                    // The result is read back through job.IsProcessed: when it is false, face
                    // chips are written; when it is true, the metadata and index branch runs.
                    rec.CryptoDetectionForPicturefile(job);
                    if (!job.IsProcessed)
                    {
                        if(job.Detections.Any(it=>it.Metadata.isUnsure))
                            throw new Exception("Errore 1566131010");

                        var detectedFaces2 = job.Detections.Select(it => new uStorage.ViewModel.FileFaceChange()
                        {
                            Face = it.Face,
                            Metadata = it.Metadata
                        }).ToList();
                        // Execute a transaction to write to the Database with the latest detection
                        DB.DBInstance.Executor.Thumbnails_WriteFaceChips(job.Picture, detectedFaces2, job.Detections.ToDictionary(it=>it.Metadata, q=>q.ImageBytes), null);
                    }
                    else
                        allowWrite = true;

                    if (allowWrite)
                    {
                        // Assigned faces replace their existing metadata entries before their
                        // vectors go to the face index and their face types onto the matched faces.
                        var newFacesIds = new HashSet<MetaData_Face>(output.Select(it => it.Metadata));
                        // Removing before adding keeps one entry per metadata value, as judged by
                        // MetaData_Face equality.
                        job.Picture.MetaDataArray.Faces.RemoveAll(z => newFacesIds.Contains(z));
                        job.Picture.MetaDataArray.Faces.AddRange(output.Select(it => it.Metadata));
                        using (var session = new DBSessionWrite(DB.DBInstance))
                        {
                            // A face ObjID already in the search index keeps its stored vector;
                            // only new IDs are added.
                            output.ForEach(it => { using (DB.SearchIndexWrite()) if (!DB.DBInstance.SearchIndex.Contains((ulong)it.Face.ObjID)) DB.DBInstance.SearchIndex.Add((ulong)it.Face.ObjID, it.Region.ToArray()); });
                            output.ForEach(it => it.Face.FaceType = it.Metadata.FaceType);
                        }
                        markProcessed = true;
                    }
                }

                if (markProcessed)
                {
                    job.Picture.FacesProcessingDate = DateTime.Now;
                    job.Picture.FacesState = FaceRecognitionState.Processed;
                }
                else
                    job.Picture.FacesFailedToProcess = true;

                job.Thumbnail = null;
                sw.Stop();
            }
            finally
            {
                // Runs on every exit, including early returns and exceptions, so the picture's ID
                // never stays blocked.
                lock(_towritePictureFileIds)
                    _towritePictureFileIds.Remove(job.Picture.ObjID);
            }
        }

    /// <summary>
    /// Match IDs gathered before a worker writes them to the database mid-run (persist-by-count).
    /// </summary>
    private const int PersistByCount = 50;

    /// <summary>
    /// Called by a worker after each picture: once PersistByCount match IDs are queued, that worker
    /// writes them with raised priority; what is left at the end goes in OnFinishing's flush.
    /// Workers flushing at once each take their own IDs off the queue.
    /// </summary>
    private void FlushPersistedIfNeeded()
    {
        // Several workers can see the count at 50 or more at once; a later one may then find fewer
        // IDs, or none, and FlushPersisted returns when the batch is empty.
        if (_objIdsToWriteByWorker.Count >= PersistByCount)
            FlushPersisted(true);
    }
}
